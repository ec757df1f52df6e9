// What Android does for an app beside its UI: the app's own folders, launching its main activity, and
// the notifications it schedules (listed by `notify`, tapped by `notify tap <id>`).
using Plugin.LocalNotification;

namespace MauiHost;

static class AndroidPlatform
{
	/// <summary>The app's documents folder is its own files folder, as Android gives it.</summary>
	public static void Prepare(string dataDirectory)
	{
		Environment.SetEnvironmentVariable("HOME", dataDirectory);
		Directory.CreateDirectory(Path.Combine(dataDirectory, "Documents"));
	}

	/// <summary>Android creates the launcher activity, then brings it to the front.</summary>
	public static void LaunchMainActivity(AppHost host)
	{
		Plugin.InAppBilling.CrossInAppBilling.Current.Log = host.Report;
		var activity = new PrayerJourney.MainActivity();
		activity.PerformCreate(null);
		foreach (var channel in LocalNotificationCenter.Channels)
			host.Report($"notification channel {channel.Id} \"{channel.Name}\" created");
		foreach (var permission in Android.Content.Context.GrantedPermissions)
			host.Report($"permission {permission} granted");
		activity.PerformResume();
	}

	public static string? Notifications(AppHost host, string rest)
	{
		var center = LocalNotificationCenter.Current;
		if (rest.StartsWith("tap ", StringComparison.Ordinal))
			return int.TryParse(rest[4..], out var id) && host.Ui.Invoke(() => center.Tap(id)) ? null : $"no notification {rest[4..]}";
		if (rest.Length > 0)
			return "use: notify | notify tap <id>";
		var scheduled = center.Scheduled;
		if (scheduled.Count == 0)
			host.Report("no notifications scheduled");
		foreach (var request in scheduled)
			host.Report($"notification {request.NotificationId}: \"{request.Title}\" {request.Description} at {request.Schedule.NotifyTime:yyyy-MM-dd HH:mm}, repeat {request.Schedule.RepeatType}{(request.Schedule.NotifyRepeatInterval is { } every ? $" every {every.TotalDays:0} days" : "")}");
		return null;
	}
}
