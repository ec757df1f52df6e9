/*
 * Drives the whole Cogito app through AppHost with text commands, adding "answer" for alerts,
 * "select" for pickers and "wait" to let the simulated headset, scan and timers run. Data prepares
 * the database before the app starts, so the app reads its settings, last device and sessions at
 * launch. Tests that talk to the server start it through CogitoCoreRules.StartServer, and
 * FirstDevice finds the simulated devices on screen.
 */
using System.Text.RegularExpressions;
using CommunityToolkit.Mvvm.Messaging;
using Dravitra.Cogito.Lab.App.Core.Data;
using Dravitra.Cogito.Lab.App.Core.Event;
using Dravitra.Cogito.Lab.App.Core.Infrastructure;
using Dravitra.Cogito.Lab.App.Core.Service;
using Dravitra.Cogito.Lab.App.Core.ViewModel;
using Dravitra.Cogito.Lab.Data;

namespace Cogito.Tests;

/// <summary>The Cogito app's jobs, run through the app as MauiProgram joins it, in the platform stand-in.</summary>
public class CogitoJobs
{
	/// <summary>
	/// Icon buttons show on screen under these codes, so taps address them by these strings.
	/// </summary>
	const string Send = "U+F552", Delete = "U+F1C0", Info = "U+F5D6";

	/// <summary>A data folder holding the app's database, with the settings (and the last device) already saved.</summary>
	static async Task<string> Data(string? url, bool excludeGuid = false, BLEDevice? lastDevice = null, params StoredWorkSession[] sessions)
	{
		var folder = Directory.CreateTempSubdirectory("cogito").FullName;
		var data = new DatabaseService(Path.Combine(folder, "cogito.db3"));
		// With no URL nothing is saved, and the app then starts with the alert about the missing
		// server URL, which those tests answer first.
		if (url is not null)
			await data.SaveSettings(new CogitoSettings { Url = url, ApiKey = "test-key", ExcludeGuid = excludeGuid });
		if (lastDevice is not null)
			await data.SaveLastBLEDevice(lastDevice);
		foreach (var session in sessions)
			await data.SaveStoredWorkSessionAsync(session);
		return folder;
	}

	/// <summary>Lets time pass until the screen shows the text, at most ten seconds.</summary>
	static string WaitFor(AppHost app, string text)
	{
		var screen = app.Screen();
		// Twenty half-second waits make the ten seconds; the last screen is returned even without
		// the text, so the caller's assertion reports it.
		for (var i = 0; i < 20 && !screen.Contains(text); i++)
			screen = app.Run("wait 0.5");
		return screen;
	}

	static string FirstDevice(string screen) => Regex.Match(screen, @"\b(Tracker|Sensor|Beacon|SmartTag|Pulse)-\d{4}\b").Value;

	[Fact]
	public void StartsOnTheTrainingTabAndOpensEveryTab()
	{
		using var app = AppHost.Start("cogito", Directory.CreateTempSubdirectory("cogito").FullName);
		var start = app.Screen();
		Assert.Contains("[*Training*]", start);
		Assert.Contains("[Start Record Training]", start);
		Assert.Contains("The Cogito server's URL is not set: enter it in Settings.", start);
		app.Run("answer OK");
		Assert.Contains("Sentiment prediction", app.Run("tab Prediction"));
		Assert.Contains("Sessions", app.Run("tab Database"));
		Assert.Contains("[Scan]", app.Run("tab Connection"));
		var info = app.Run($"tap {Info}");
		Assert.Contains("Device: not connected", info);
		Assert.Contains("Bluetooth: on", info);
	}

	[Fact]
	public async Task SettingsAreSavedAndModelsTrainedWithOneSelected()
	{
		await using var server = await CogitoCoreRules.StartServer();
		var url = server.Urls.First();
		// A separate client stores one Trip session on the server from another folder, so the
		// app's training has data while the app's own folder starts without settings.
		var store = new CogitoService(new DatabaseService(Path.Combine(await Data(url), "cogito.db3")));
		await store.StoreAsync(new StoredWorkSession { Id = 1, Tag = "Trip", Session = "[{\"Delta\":5}]".ToBase64() });
		using var app = AppHost.Start("cogito", await Data(null));
		app.Run("answer OK");
		app.Run("tab Settings");
		app.Run("answer OK");
		// Save checks the URL first and then the key, each through an alert.
		Assert.Contains("Please enter a valid URL", app.Run("tap Save"));
		app.Run("answer OK");
		app.Run($"type UrlEntry {url}");
		Assert.Contains("Please enter a valid ApiKey", app.Run("tap Save"));
		app.Run("answer OK");
		app.Run("type ApiKeyEntry test-key");
		var saved = app.Run("tap Save");
		Assert.Contains("Setting saved successfully", saved);
		// The page stays busy until the success alert is answered.
		Assert.Contains("(busy)", saved);
		Assert.DoesNotContain("(busy)", app.Run("answer OK"));
		Assert.Contains("Culture", app.Run("tap Sentiments"));

		app.Run("tap Machine Learn.");
		Assert.Contains("Train run successfully", app.Run("tap Train"));
		app.Run("answer OK");
		app.Run("tap Train");
		var models = app.Run("answer OK");
		Assert.Contains("Version 1", models);
		Assert.Contains("Version 2", models);
		// Model selection is single: ticking #2 unticks #1, and App Settings Save writes the
		// selected version 2 into the app's database.
		app.Run("tap ModelSelected#1");
		var selected = app.Run("tap ModelSelected#2");
		Assert.Contains("[ ] ModelSelected #1", selected);
		Assert.Contains("[x] ModelSelected #2", selected);
		Assert.Contains("Selected version: 2", selected);
		app.Run("tap App Settings");
		app.Run("tap Save");
		Assert.Equal(2, (await new DatabaseService(Path.Combine(app.DataDirectory, "cogito.db3")).GetSettings()).Version);
	}

	[Fact]
	public void ScanListsTheSimulatedDevicesAndConnectsOneAtATime()
	{
		using var app = AppHost.Start("cogito", Directory.CreateTempSubdirectory("cogito").FullName);
		app.Run("answer OK");
		app.Run("tab Connection");
		var first = FirstDevice(app.Run("tap Scan"));
		Assert.Contains($"Do you want to connect to '{first}' service ?", app.Run($"tap {first}"));
		var connected = app.Run("answer Yes");
		Assert.Contains("connected", connected);
		Assert.Contains($"Connected to '{first}'", connected);
		Assert.Contains($"Device: '{first}' connected", app.Run($"tap {Info}"));
		app.Run("answer OK");

		// After 2.5 s more devices have been found; removing the first name lets FirstDevice pick
		// another.
		var second = FirstDevice(app.Run("wait 2.5").Replace(first, string.Empty));
		app.Run($"tap {second}");
		var switched = app.Run("answer Yes");
		// Connecting the second drops the first: both stay listed, only the second marked
		// connected, and tapping a connected device offers to disconnect it.
		Assert.Matches($@"{first}\s+{second}\s+connected", switched);
		Assert.Contains($"Connection lost with '{first}'", switched);
		Assert.Contains($"Do you want to disconnect to '{second}' service ?", app.Run($"tap {second}"));
		Assert.DoesNotMatch($@"{second}\s+connected", app.Run("answer Yes"));
		Assert.Contains("Device: not connected", app.Run($"tap {Info}"));
	}

	[Fact]
	public async Task DevicesNamedByAGuidAreHiddenWhileExcludeGuidIsOn()
	{
		await using var server = await CogitoCoreRules.StartServer();
		var id = Guid.NewGuid();
		// The last device is named by its own Guid; the app reconnects to it at start, yet the
		// Connection list hides it while ExcludeGuid is on and shows it once the switch is turned
		// off and saved.
		using var app = AppHost.Start("cogito", await Data(server.Urls.First(), excludeGuid: true, new BLEDevice { Id = id, Name = id.ToString() }));
		Assert.Contains($"Connected to '{id}'", app.Screen());
		Assert.DoesNotMatch($"(?m)^ +{id}$", app.Run("tab Connection"));
		app.Run("tab Settings");
		app.Run("tap ExcludeGuidSwitch");
		app.Run("tap Save");
		app.Run("answer OK");
		Assert.Matches($"(?m)^ +{id}$", app.Run("tab Connection"));
	}

	[Fact]
	public async Task RecordingNeedsADeviceASentimentAndAName()
	{
		await using var server = await CogitoCoreRules.StartServer();
		using var app = AppHost.Start("cogito", await Data(server.Urls.First()));
		Assert.Contains("Please connect to device before to start the recording", app.Run("tap Start Record Training"));
		app.Run("answer OK");
		app.Run("tab Connection");
		app.Run($"tap {FirstDevice(app.Run("tap Scan"))}");
		app.Run("answer Yes");
		app.Run("tab Training");
		Assert.Contains("Please select a sentiment or write a name", app.Run("tap Start Record Training"));
		app.Run("answer OK");
		app.Run("select SentimentPicker Trip");
		Assert.Contains("Please select a sentiment or write a name", app.Run("tap Start Record Training"));
		app.Run("answer OK");
		// A sentiment alone is refused; Generate fills the name with a word and four digits.
		Assert.Matches(@"NameEntry: ""\w+_\d{4}""", app.Run("tap Generate"));

		// A recording stopped by hand is not stored.
		app.Run("tap Start Record Training");
		Assert.Matches(@"Measurements: [1-9]", app.Run("wait 1.5"));
		Assert.Contains("[Start Record Training]", app.Run("tap Recording... Press to stop it !"));
		Assert.DoesNotContain("Trip", app.Run("tab Database"));
	}

	[Fact]
	public async Task RecordingRunsSixtySecondsThenPlaysTheSoundAndSavesTheSession()
	{
		await using var server = await CogitoCoreRules.StartServer();
		// With a last device saved the app connects at start, so recording can begin without a
		// scan.
		using var app = AppHost.Start("cogito", await Data(server.Urls.First(), lastDevice: new BLEDevice { Id = Guid.NewGuid(), Name = "Pulse-1234" }));
		app.Run("select SentimentPicker Love");
		app.Run("type NameEntry Ocean_1234");
		app.Run("tap Start Record Training");
		var speaker = new StringWriter();
		var console = Console.Out;
		Console.SetOut(speaker);
		try
		{
			var recording = app.Run("wait 3");
			Assert.Contains("[Recording... Press to stop it !]", recording);
			// About three seconds into the 60-second recording, the time left reads 00:57 or
			// 00:58.
			Assert.Matches(@"Time left: 00:5[78]", recording);
			Assert.Matches(@"Delta: \d+", recording);
			Assert.Matches(@"\d\d:\d\d:\d\d attention \d+, meditation \d+", app.Run("tap Mind Focus"));
			app.Run("wait 57");
			// The 57 s wait reaches the end of the minute, and WaitFor allows up to ten seconds
			// more for the save.
			Assert.Contains("Work Session saved succefully", WaitFor(app, "Work Session saved succefully"));
		}
		finally
		{
			Console.SetOut(console);
		}
		Assert.Contains("[speaker] playing 0.50 s of sound", speaker.ToString());
		// About sixty seconds of recording leaves between 50 and 99 measurements.
		Assert.Matches(@"Measurements: [5-9]\d", app.Run("answer OK"));
		var listed = app.Run("tab Database");
		Assert.Contains("Ocean_1234", listed);
		Assert.Contains("Love", listed);
	}

	[Fact]
	public async Task SessionsAreSentOnceAndDeletedBySwipe()
	{
		await using var server = await CogitoCoreRules.StartServer();
		var waves = "[{\"Delta\":1000,\"Theta\":2000}]".ToBase64();
		var folder = await Data(server.Urls.First(), sessions: [new() { Name = "Sky_1111", Tag = "Trip", Session = waves }, new() { Name = "Sea_2222", Tag = "Love", Session = waves }]);
		using var app = AppHost.Start("cogito", folder);
		var listed = app.Run("tab Database");
		Assert.Contains("Sky_1111", listed);
		Assert.Contains("Sea_2222", listed);
		// Send#2 sends the second session, Sea_2222, as the database then marks only it sent; a
		// second tap is refused, and the server trains from one session.
		Assert.Contains("Work Session sent successffuly.", app.Run($"tap {Send}#2"));
		app.Run("answer OK");
		Assert.Contains("Work Session already sent.", app.Run($"tap {Send}#2"));
		app.Run("answer OK");
		Assert.Equal([false, true], (await new DatabaseService(Path.Combine(folder, "cogito.db3")).GetAllStoredWorkSessionsAsync()).Select(s => s.IsSent));
		Assert.Equal(1, (await new CogitoService(new DatabaseService(Path.Combine(folder, "cogito.db3"))).TrainAsync()).Sessions);

		// Delete#1 removes Sky_1111 at once; Sea_2222 is still listed after leaving the tab and
		// coming back.
		var left = app.Run($"tap {Delete}#1");
		Assert.DoesNotContain("Sky_1111", left);
		app.Run("tab Training");
		Assert.Contains("Sea_2222", app.Run("tab Database"));
	}

	[Fact]
	public void ASessionStoredBeforeTheDatabaseListLoadsIsLeftToTheLoad()
	{
		// A session message sent before the page first loads does not create the list, so Sessions
		// stays null for the load to fill.
		var database = new DatabasePageViewModel(null);
		WeakReferenceMessenger.Default.Send(new StoreWorkSessionEventArgs(new StoredWorkSession { Name = "Sun_3333", Tag = "Love" }));
		Assert.Null(database.Sessions);
	}
}
