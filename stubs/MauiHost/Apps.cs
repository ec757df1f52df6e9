// The apps this platform stand-in can start, and the platform each was written for.
using Microsoft.Maui.Devices;

namespace MauiHost;

/// <summary>
/// Each app runs inside this host whatever Platform it names; Platform and Idiom only set what
/// DeviceInfo reports to the app.
/// </summary>
public sealed record AppProfile(
	string Name,
	string DisplayName,
	string PackageName,
	Version Version,
	DevicePlatform Platform,
	DeviceIdiom Idiom,
	string PackageDirectory,
	Func<MauiApp> Create,
	Action<AppHost>? Launch = null,
	Func<AppHost, string, string?>? Notifications = null,
	Action<string>? Prepare = null);

public static class Apps
{
	public static readonly string[] Names = ["calculator", "cogito", "prayer"];

	/// <summary>The app's packaged files (Resources/Raw), copied beside the host by the app's project.</summary>
	static string Package(string assembly) => Path.Combine(AppContext.BaseDirectory, assembly, "Raw");

	public static AppProfile Get(string name) => name switch
	{
		"calculator" => new("calculator", "Quick Fraction Calculator", "com.mauiapp2.quickfractioncalculator", new Version(1, 0),
			DevicePlatform.WinUI, DeviceIdiom.Desktop, Package("MauiApp2"), MauiApp2.MauiProgram.CreateMauiApp),
		"cogito" => new("cogito", "Cogito", "com.dravitra.cogito.lab.app", new Version(1, 0),
			DevicePlatform.Android, DeviceIdiom.Phone, Package("Dravitra.Cogito.Lab.App"), Dravitra.Cogito.Lab.App.MauiProgram.CreateMauiApp),
		"prayer" => new("prayer", "Prayer Journey", "com.example.prayerjourney", new Version(1, 3),
			DevicePlatform.Android, DeviceIdiom.Phone, Package("PrayerJourney"), PrayerJourney.MauiProgram.CreateMauiApp,
			Launch: AndroidPlatform.LaunchMainActivity, Notifications: AndroidPlatform.Notifications, Prepare: AndroidPlatform.Prepare),
		_ => throw new ArgumentException($"unknown app '{name}': use one of {string.Join(", ", Names)}"),
	};
}
