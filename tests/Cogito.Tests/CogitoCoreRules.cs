using Dravitra.Cogito.Lab.App.Core.Data;
using Dravitra.Cogito.Lab.App.Core.Infrastructure;
using Dravitra.Cogito.Lab.App.Core.Model;
using Dravitra.Cogito.Lab.App.Core.Service;
using Dravitra.Cogito.Lab.App.Core.Simulation;
using Dravitra.Cogito.Lab.Data;
using Microsoft.AspNetCore.Builder;

// The app and MAUI keep process-wide state (Application.Current, Essentials), so one app runs at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Cogito.Tests;

/// <summary>The rules the Cogito app's jobs rest on: the headset stream, the timer, the database and the server client.</summary>
public class CogitoCoreRules
{
	/// <summary>A frame as the headset sends it: all bands 1000, attention 20, meditation 30.</summary>
	static readonly byte[] Frame = Convert.FromHexString("AAAA24" + "0200" + "8318" + string.Concat(Enumerable.Repeat("0003E8", 8)) + "0414051E" + "00000000" + "CF");

	[Fact]
	public async Task HeadsetStreamDecodesToWaves()
	{
		var brain = new BrainService();
		var waves = new List<EEGWave>();
		var two = new TaskCompletionSource();
		// The PacketGenerator simulates the headset and hands each chunk to BuildWave; the
		// completion source ends the wait after two waves, within ten seconds.
		var generator = new PacketGenerator(chunk => brain.BuildWave(chunk, w =>
		{
			waves.Add(w);
			if (waves.Count == 2)
				two.SetResult();
			return Task.CompletedTask;
		}));
		generator.Start();
		await two.Task.WaitAsync(TimeSpan.FromSeconds(10));
		generator.Stop();
		Assert.All(waves, w =>
		{
			Assert.All(new[] { w.Delta, w.Theta, w.LowAlpha, w.HighAlpha, w.LowBeta, w.HighBeta, w.LowGamma, w.MidGamma }, b => Assert.InRange(b, 1000, 99999));
			Assert.InRange(w.Attention!.Value, 10, 49);
			// BuildChart gives one entry per band, eight in all, and BuildTimeChart carries the
			// wave's meditation.
			Assert.Equal(8, brain.BuildChart(w).Count());
			Assert.Equal(w.Meditation, brain.BuildTimeChart(w).Meditation);
		});
	}

	[Fact]
	public void SplitFramesAreJoinedAndABadChecksumIsDroppedUntilTheNextSync()
	{
		var brain = new BrainService();
		var waves = new List<EEGWave>();
		// The clone leaves Frame intact for the later concatenations; flipping one bit of byte 10
		// breaks the checksum.
		var corrupt = (byte[])Frame.Clone();
		corrupt[10] ^= 0x01;
		// Seven-byte chunks split frames across calls. Only the one full Frame yields a wave: the
		// leading bytes, the corrupt frame and the 20-byte cut give none, and the last 25 bytes
		// are held back.
		var stream = new byte[] { 0x13, 0xAA, 0x07 }.Concat(corrupt).Concat(Frame[..20]).Concat(Frame).Concat(Frame.Take(25)).ToArray();
		foreach (var chunk in stream.Chunk(7))
			brain.BuildWave(chunk, w => { waves.Add(w); return Task.CompletedTask; });
		var wave = Assert.Single(waves);
		Assert.Equal((1000, 1000, 20, 30), (wave.Delta, wave.MidGamma, wave.Attention, wave.Meditation));

		// The rest of the frame completes the held bytes into a second wave, so BrainService keeps
		// partial input between calls.
		brain.BuildWave(Frame[25..], w => { waves.Add(w); return Task.CompletedTask; });
		Assert.Equal(2, waves.Count);
		var noLevels = Convert.FromHexString("AAAA02" + "0200" + "FD");
		brain.BuildWave(noLevels, w => { waves.Add(w); return Task.CompletedTask; });
		// noLevels still gives a third wave, but BuildTimeChart returns null for it.
		Assert.Null(brain.BuildTimeChart(waves[2]));
	}

	[Fact]
	public async Task TimerCountsDownAndIsDoneOnlyAtZero()
	{
		var brain = new BrainService();
		var ticks = new List<string>();
		var done = new TaskCompletionSource<bool>();
		// Two seconds tick as 00:02, 00:01 and 00:00; the callback has not run after half a second
		// and then reports true.
		brain.StartTimer(2, ticks.Add, r => { done.TrySetResult(r); return Task.CompletedTask; });
		await Task.Delay(500);
		Assert.False(done.Task.IsCompleted);
		Assert.True(await done.Task.WaitAsync(TimeSpan.FromSeconds(5)));
		Assert.Equal(["00:02", "00:01", "00:00"], ticks);

		var stopped = new TaskCompletionSource<bool>();
		brain.StartTimer(2, _ => { }, r => { stopped.TrySetResult(r); return Task.CompletedTask; });
		// StopTimer before the end makes the callback report false.
		brain.StopTimer();
		Assert.False(await stopped.Task.WaitAsync(TimeSpan.FromSeconds(5)));
	}

	[Fact]
	public async Task SessionsSettingsAndTheLastDeviceAreKeptAcrossConnections()
	{
		var path = Path.Combine(Directory.CreateTempSubdirectory("cogito").FullName, "cogito.db3");
		var data = new DatabaseService(path);
		// An empty database still returns a settings object, with a null Url.
		Assert.Null((await data.GetSettings()).Url);
		var first = new StoredWorkSession { Name = "Ocean_1234", Tag = "Love", Session = "W10=" };
		var second = new StoredWorkSession { Name = "Sky_5678", Tag = "Trip", Session = "W10=" };
		await data.SaveStoredWorkSessionAsync(first);
		await data.SaveStoredWorkSessionAsync(second);
		// Each new session gets its own Id on save; saving second again updates it, as only two
		// sessions come back.
		Assert.NotEqual(first.Id, second.Id);
		second.IsSent = true;
		await data.SaveStoredWorkSessionAsync(second);
		await data.SaveSettings(new CogitoSettings { Url = "http://127.0.0.1:5080", ApiKey = "key", ExcludeGuid = true, Version = 3 });
		await data.SaveLastBLEDevice(new BLEDevice { Id = Guid.NewGuid(), Name = "Sensor-1234" });
		var device = new BLEDevice { Id = Guid.NewGuid(), Name = "Pulse-4321" };
		await data.SaveLastBLEDevice(device);

		var again = new DatabaseService(path);
		var sessions = (await again.GetAllStoredWorkSessionsAsync()).ToList();
		Assert.Equal(["Ocean_1234", "Sky_5678"], sessions.Select(s => s.Name));
		Assert.Equal([false, true], sessions.Select(s => s.IsSent));
		var settings = await again.GetSettings();
		Assert.Equal(("http://127.0.0.1:5080", "key", true, (int?)3), (settings.Url, settings.ApiKey, settings.ExcludeGuid, settings.Version));
		Assert.Equal((device.Id, device.Name), ((await again.GetLastBLEDevice()).Id, (await again.GetLastBLEDevice()).Name));
		// Delete returns the rows removed: 1, then 0 once the session is gone.
		Assert.Equal(1, await again.DeleteStoredWorkSession(first.Id));
		Assert.Equal(0, await again.DeleteStoredWorkSession(first.Id));
		Assert.Single(await again.GetAllStoredWorkSessionsAsync());
	}

	/// <summary>Starts the Cogito server stand-in on a free port of this machine.</summary>
	internal static async Task<WebApplication> StartServer(string apiKey = "test-key")
	{
		// Port 0 lets the system pick a free port, and server.Urls then gives the address actually
		// bound.
		var server = CogitoServer.Server.Build(["--urls", "http://127.0.0.1:0", "--ApiKey", apiKey]);
		await server.StartAsync();
		return server;
	}

	static async Task<CogitoService> Client(string url, string apiKey = "test-key")
	{
		var data = new DatabaseService(Path.Combine(Directory.CreateTempSubdirectory("cogito").FullName, "cogito.db3"));
		await data.SaveSettings(new CogitoSettings { Url = url, ApiKey = apiKey });
		return new CogitoService(data);
	}

	[Fact]
	public async Task ClientStoresSessionsAndTrainsModelsOnTheServer()
	{
		await using var server = await StartServer();
		var cogito = await Client(server.Urls.First());

		Assert.Equal(["Love", "FreeTime", "Business", "Trip", "Culture"], (await cogito.GetSentimentInfos()).Select(s => s.Sentiment));
		Assert.Empty(await cogito.GetMLModels());
		// Training with nothing stored fails on the server, and its message reaches the caller in
		// the HttpRequestException.
		Assert.Contains("No recorded waves to train from", (await Assert.ThrowsAsync<HttpRequestException>(cogito.TrainAsync)).Message);
		var waves = "[{\"Delta\":1000,\"Theta\":3000,\"LowAlpha\":0,\"HighAlpha\":0,\"LowBeta\":0,\"HighBeta\":0,\"LowGamma\":0,\"MidGamma\":0}]";
		Assert.True((await cogito.StoreAsync(new StoredWorkSession { Id = 1, Name = "Ocean_1234", Tag = "Love", Session = waves.ToBase64() })).IsCompleted);
		var model = await cogito.TrainAsync();
		// After one stored session the first training is version 1 from 1 session; each further
		// training raises the version.
		Assert.Equal((1, 1), (model.Version, model.Sessions));
		Assert.Equal(2, (await cogito.TrainAsync()).Version);
		Assert.Equal([1, 2], (await cogito.GetMLModels()).Select(m => m.Version));
	}

	[Fact]
	public async Task ClientErrorsSurfaceAsExceptions()
	{
		await using var server = await StartServer();
		var url = server.Urls.First();
		var wrongKey = await Client(url, "wrong");
		// A wrong key gives 401, and a session that is not base64 gives 400.
		Assert.Contains("401", (await Assert.ThrowsAsync<HttpRequestException>(wrongKey.GetSentimentInfos)).Message);
		var cogito = await Client(url);
		Assert.Contains("400", (await Assert.ThrowsAsync<HttpRequestException>(() => cogito.StoreAsync(new StoredWorkSession { Tag = "Love", Session = "not base64" }))).Message);
		cogito.UpdateUrl("");
		// An empty URL fails with InvalidOperationException, and a stopped server with
		// HttpRequestException.
		await Assert.ThrowsAsync<InvalidOperationException>(cogito.GetMLModels);
		await server.StopAsync();
		cogito.UpdateUrl(url);
		await Assert.ThrowsAsync<HttpRequestException>(cogito.GetMLModels);
	}
}
