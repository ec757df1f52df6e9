/*
 * Each call goes through Send. It reads the settings from the database each time, so a new key or
 * URL takes effect on the next request, then sends the body as JSON and reads the answer back into
 * T with Newtonsoft.Json.
 */
using System.Text;
using Dravitra.Cogito.Lab.App.Core.Data;
using Dravitra.Cogito.Lab.App.Core.Interface;
using Dravitra.Cogito.Lab.Data;
using Newtonsoft.Json;

namespace Dravitra.Cogito.Lab.App.Core.Service;

/// <summary>
/// The Cogito server's REST client: JSON over HTTP to the settings' Url, with their ApiKey in the
/// X-Api-Key header. An answer other than success is thrown with the server's message.
/// </summary>
public class CogitoService : ICogitoService
{
    /// <summary>
    /// A single client is shared by all requests.
    /// </summary>
    static readonly HttpClient Http = new();
    readonly IDatabaseService _data;
    /// <summary>
    /// Null until UpdateUrl is called, and the stored Url is used while it is null.
    /// </summary>
    string _url;

    public CogitoService(IDatabaseService data)
    {
        _data = data;
    }

    public void UpdateUrl(string url)
    {
        _url = url;
    }

    public Task<List<SentimentInfo>> GetSentimentInfos() => Send<List<SentimentInfo>>(HttpMethod.Get, "api/sentiments");

    public Task<List<MLModel>> GetMLModels() => Send<List<MLModel>>(HttpMethod.Get, "api/models");

    public Task<MLModel> TrainAsync() => Send<MLModel>(HttpMethod.Post, "api/train");

    public Task<StoreResult> StoreAsync(StoredWorkSession session) => Send<StoreResult>(HttpMethod.Post, "api/sessions", session);

    async Task<T> Send<T>(HttpMethod method, string path, object body = null)
    {
        var settings = await _data.GetSettings();
        var url = _url ?? settings.Url;
        if (string.IsNullOrWhiteSpace(url))
        {
            throw new InvalidOperationException("The Cogito server's URL is not set: enter it in Settings.");
        }

        using var request = new HttpRequestMessage(method, new Uri(new Uri(url.TrimEnd('/') + "/"), path));
        // A missing key is sent as an empty header.
        request.Headers.Add("X-Api-Key", settings.ApiKey ?? string.Empty);
        if (body != null)
        {
            request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
        }

        using var response = await Http.SendAsync(request);
        // The body is read before the status check, so an error carries the server's own text.
        var text = await response.Content.ReadAsStringAsync();
        if (!response.IsSuccessStatusCode)
        {
            throw new HttpRequestException($"The Cogito server answered {(int)response.StatusCode} {response.ReasonPhrase}: {text}");
        }
        return JsonConvert.DeserializeObject<T>(text);
    }
}
