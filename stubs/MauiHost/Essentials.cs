// Stand-ins for the device services MAUI's Essentials reach on a phone or desktop: preferences kept
// as JSON in the app's data folder, the app package's files, the device and app identity, and the
// launcher and e-mail composer, which print what the platform would open.
using System.Globalization;
using System.Reflection;
using System.Text.Json;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Storage;

namespace MauiHost;

sealed class HostPreferences : IPreferences
{
	readonly string _file;
	readonly Dictionary<string, Dictionary<string, string>> _stores;

	public HostPreferences(string dataDirectory)
	{
		_file = Path.Combine(dataDirectory, "preferences.json");
		_stores = File.Exists(_file)
			? JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, string>>>(File.ReadAllText(_file)) ?? new()
			: new();
	}

	Dictionary<string, string> Store(string? sharedName)
	{
		lock (_stores)
		{
			var name = sharedName ?? string.Empty;
			if (!_stores.TryGetValue(name, out var store))
				_stores[name] = store = new();
			return store;
		}
	}

	void Save()
	{
		lock (_stores)
			File.WriteAllText(_file, JsonSerializer.Serialize(_stores));
	}

	public bool ContainsKey(string key, string? sharedName = null) => Store(sharedName).ContainsKey(key);

	public void Remove(string key, string? sharedName = null)
	{
		Store(sharedName).Remove(key);
		Save();
	}

	public void Clear(string? sharedName = null)
	{
		Store(sharedName).Clear();
		Save();
	}

	public void Set<T>(string key, T value, string? sharedName = null)
	{
		var store = Store(sharedName);
		if (value is null)
			store.Remove(key);
		else
			store[key] = value switch
			{
				DateTime d => d.ToBinary().ToString(CultureInfo.InvariantCulture),
				DateTimeOffset o => o.ToString("O", CultureInfo.InvariantCulture),
				IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
				_ => value.ToString()!,
			};
		Save();
	}

	public T Get<T>(string key, T defaultValue, string? sharedName = null)
	{
		if (!Store(sharedName).TryGetValue(key, out var text))
			return defaultValue;
		object value = typeof(T) == typeof(DateTime) ? DateTime.FromBinary(long.Parse(text, CultureInfo.InvariantCulture))
			: typeof(T) == typeof(DateTimeOffset) ? DateTimeOffset.Parse(text, CultureInfo.InvariantCulture)
			: Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
		return (T)value;
	}
}

sealed class HostFileSystem(string dataDirectory, string packageDirectory) : IFileSystem
{
	public string CacheDirectory { get; } = Directory.CreateDirectory(Path.Combine(dataDirectory, "cache")).FullName;
	public string AppDataDirectory => dataDirectory;

	public Task<Stream> OpenAppPackageFileAsync(string filename) =>
		Task.FromResult<Stream>(File.OpenRead(Path.Combine(packageDirectory, filename)));

	public Task<bool> AppPackageFileExistsAsync(string filename) =>
		Task.FromResult(File.Exists(Path.Combine(packageDirectory, filename)));
}

sealed class HostDeviceInfo(DevicePlatform platform, DeviceIdiom idiom) : IDeviceInfo
{
	public string Model => "MauiHost";
	public string Manufacturer => "MauiHost";
	public string Name => Environment.MachineName;
	public string VersionString => Version.ToString();
	public Version Version => Environment.OSVersion.Version;
	public DevicePlatform Platform => platform;
	public DeviceIdiom Idiom => idiom;
	/// <summary>
	/// The device type is fixed as Virtual, and Model and Manufacturer are fixed text, where a
	/// device reports its own hardware.
	/// </summary>
	public DeviceType DeviceType => DeviceType.Virtual;
}

sealed class HostAppInfo(string name, string packageName, Version version, Action<string> report) : IAppInfo
{
	public string PackageName => packageName;
	public string Name => name;
	public string VersionString => $"{version.Major}.{version.Minor}.{Math.Max(0, version.Build)}";
	public Version Version => version;
	public string BuildString => Math.Max(0, version.Revision).ToString(CultureInfo.InvariantCulture);
	public void ShowSettingsUI() => report($"open settings of {name}");
	/// <summary>
	/// The theme is always Light; a device reports the system's current theme.
	/// </summary>
	public AppTheme RequestedTheme => AppTheme.Light;
	public AppPackagingModel PackagingModel => AppPackagingModel.Packaged;
	public LayoutDirection RequestedLayoutDirection => LayoutDirection.LeftToRight;
}

sealed class HostLauncher(Action<string> report) : ILauncher
{
	/// <summary>
	/// Every URI counts as openable, unlike a platform launcher, which answers whether some
	/// installed app handles it.
	/// </summary>
	public Task<bool> CanOpenAsync(Uri uri) => Task.FromResult(true);

	public Task<bool> OpenAsync(Uri uri)
	{
		report($"open {uri}");
		return Task.FromResult(true);
	}

	public Task<bool> OpenAsync(OpenFileRequest request)
	{
		report($"open file {request.File?.FullPath}");
		return Task.FromResult(true);
	}

	public Task<bool> TryOpenAsync(Uri uri) => OpenAsync(uri);
}

sealed class HostEmail(Action<string> report) : IEmail
{
	/// <summary>
	/// Compose always counts as supported, where a device answers whether it has an e-mail client.
	/// </summary>
	public bool IsComposeSupported => true;

	public Task ComposeAsync(EmailMessage? message)
	{
		var attachments = string.Join(", ", message?.Attachments?.Select(a => a.FullPath) ?? []);
		report($"compose e-mail to {string.Join(", ", message?.To ?? [])}: \"{message?.Subject}\"" +
			(attachments.Length > 0 ? $" with {attachments}" : string.Empty));
		return Task.CompletedTask;
	}
}

/// <summary>Puts the host's implementations behind Essentials' static APIs, as a platform head does.</summary>
static class HostEssentials
{
	public static void Install(AppProfile profile, string dataDirectory, UiThread ui, Action<string> report)
	{
		Set(typeof(Preferences), "SetDefault", new HostPreferences(dataDirectory));
		Set(typeof(FileSystem), "SetCurrent", new HostFileSystem(dataDirectory, profile.PackageDirectory));
		Set(typeof(DeviceInfo), "SetCurrent", new HostDeviceInfo(profile.Platform, profile.Idiom));
		Set(typeof(AppInfo), "SetCurrent", new HostAppInfo(profile.DisplayName, profile.PackageName, profile.Version, report));
		Set(typeof(Launcher), "SetDefault", new HostLauncher(report));
		Set(typeof(Email), "SetDefault", new HostEmail(report));
		typeof(MainThread).GetMethod("SetCustomImplementation", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)!
			.Invoke(null, [(Func<bool>)(() => ui.IsCurrent), (Action<Action>)ui.Post]);
	}

	static void Set(Type type, string method, object implementation) =>
		type.GetMethod(method, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)!.Invoke(null, [implementation]);
}
