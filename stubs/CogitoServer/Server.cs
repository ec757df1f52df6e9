// Stand-in for the Cogito REST server the Cogito app talks to: it lists the sentiments of its data file
// (sentiments.json), keeps the sessions it is sent, and trains a new model version from them (the mean
// band powers of each sentiment's waves). Every request must carry the ApiKey it was started with
// (appsettings.json or --ApiKey) in the X-Api-Key header. Kept in memory while it runs.
using System.Text.Json;

namespace CogitoServer;

public static class Server
{
	static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);

	/// <summary>Builds the server from its arguments (--urls, --ApiKey); Program runs it, tests start it.</summary>
	public static WebApplication Build(string[] args)
	{
		var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
		var app = builder.Build();
		var apiKey = app.Configuration["ApiKey"];
		var sentiments = JsonSerializer.Deserialize<List<SentimentInfo>>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "sentiments.json")), Json);
		var store = new Store();

		app.Use(async (context, next) =>
		{
			if (string.IsNullOrEmpty(apiKey) || context.Request.Headers["X-Api-Key"] != apiKey)
			{
				context.Response.StatusCode = StatusCodes.Status401Unauthorized;
				await context.Response.WriteAsync("wrong ApiKey");
				return;
			}
			await next();
		});
		app.MapGet("/api/sentiments", () => sentiments);
		app.MapGet("/api/models", store.Models);
		app.MapPost("/api/sessions", store.Add);
		app.MapPost("/api/train", store.Train);
		return app;
	}

	record SentimentInfo(string Sentiment);

	record Upload(int Id, string? Name, string? Tag, DateTime Date, string? Session);

	record Wave(int Delta, int Theta, int LowAlpha, int HighAlpha, int LowBeta, int HighBeta, int LowGamma, int MidGamma)
	{
		public int[] Bands => [Delta, Theta, LowAlpha, HighAlpha, LowBeta, HighBeta, LowGamma, MidGamma];
	}

	record Model(int Version, DateTime Date, int Sessions, List<string> Sentiments, Dictionary<string, double[]> MeanBands);

	sealed class Store
	{
		readonly Dictionary<int, (string Tag, List<Wave> Waves)> _sessions = new();
		readonly List<Model> _models = new();

		public List<Model> Models()
		{
			lock (this)
				return _models.ToList();
		}

		/// <summary>Keeps a session: its Session field is the Base64 of its waves' JSON.</summary>
		public IResult Add(Upload session)
		{
			List<Wave>? waves;
			try
			{
				waves = JsonSerializer.Deserialize<List<Wave>>(Convert.FromBase64String(session.Session ?? string.Empty), Json);
			}
			catch (Exception e) when (e is FormatException or JsonException)
			{
				return Results.BadRequest("Session is not the Base64 of JSON waves");
			}
			if (string.IsNullOrEmpty(session.Tag) || waves is null)
				return Results.BadRequest("A session needs a Tag (its sentiment) and waves");
			lock (this)
				_sessions[session.Id] = (session.Tag, waves);
			return Results.Ok(new { IsCompleted = true, Waves = waves.Count });
		}

		/// <summary>A new model version: for each sentiment, the mean of each band over its sessions' waves.</summary>
		public IResult Train()
		{
			lock (this)
			{
				var bySentiment = _sessions.Values.GroupBy(s => s.Tag).Where(g => g.Any(s => s.Waves.Count > 0))
					.ToDictionary(g => g.Key, g => g.SelectMany(s => s.Waves).ToList());
				if (bySentiment.Count == 0)
					return Results.BadRequest("No recorded waves to train from");
				var means = bySentiment.ToDictionary(p => p.Key, p => Enumerable.Range(0, 8).Select(b => p.Value.Average(w => w.Bands[b])).ToArray());
				var model = new Model(_models.Count + 1, DateTime.Now, _sessions.Count, means.Keys.ToList(), means);
				_models.Add(model);
				return Results.Ok(model);
			}
		}
	}
}
