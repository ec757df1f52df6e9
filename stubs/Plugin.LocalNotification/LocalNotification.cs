// Stand-in for Plugin.LocalNotification: the platform keeps the scheduled notification requests (none is
// shown, as no device runs here); the platform lists them (Scheduled) and, when the user taps one (Tap),
// raises NotificationActionTapped with its request. Only the members PrayerJourney calls.
using Plugin.LocalNotification.AndroidOption;

namespace Plugin.LocalNotification;

public static class LocalNotificationCenter
{
	static readonly List<NotificationChannelRequest> ChannelList = new();

	public static NotificationCenter Current { get; internal set; } = new();

	/// <summary>The channels the app created, as the platform keeps them.</summary>
	public static IReadOnlyList<NotificationChannelRequest> Channels { get { lock (ChannelList) return ChannelList.ToList(); } }

	public static void CreateNotificationChannels(IList<NotificationChannelRequest> requests)
	{
		lock (ChannelList)
		{
			ChannelList.RemoveAll(c => requests.Any(r => r.Id == c.Id));
			ChannelList.AddRange(requests);
		}
	}

	/// <summary>Sets up the notification platform for a new app: its scheduled requests and tap handlers start empty.</summary>
	public static MauiAppBuilder UseLocalNotification(this MauiAppBuilder builder)
	{
		Current = new NotificationCenter();
		return builder;
	}
}

public delegate void NotificationActionTappedEventHandler(NotificationActionEventArgs e);

public class NotificationCenter
{
	readonly SortedDictionary<int, NotificationRequest> _scheduled = new();

	public event NotificationActionTappedEventHandler? NotificationActionTapped;

	/// <summary>Schedules the request; one with the same id replaces it.</summary>
	public Task<bool> Show(NotificationRequest request)
	{
		lock (_scheduled)
			_scheduled[request.NotificationId] = request;
		return Task.FromResult(true);
	}

	public bool Cancel(params int[] notificationIdList)
	{
		lock (_scheduled)
			return notificationIdList.Count(id => _scheduled.Remove(id)) > 0;
	}

	/// <summary>The platform's list of scheduled requests, by id.</summary>
	public IReadOnlyList<NotificationRequest> Scheduled { get { lock (_scheduled) return _scheduled.Values.ToList(); } }

	/// <summary>The user taps the notification: the app is told with its request. False if none has that id.</summary>
	public bool Tap(int notificationId)
	{
		NotificationRequest? request;
		lock (_scheduled)
			_scheduled.TryGetValue(notificationId, out request);
		if (request is null)
			return false;
		NotificationActionTapped?.Invoke(new NotificationActionEventArgs { Request = request });
		return true;
	}
}

public class NotificationActionEventArgs : EventArgs
{
	public NotificationRequest Request { get; init; } = new();
}

public class NotificationRequest
{
	public int NotificationId { get; set; }
	public string Title { get; set; } = string.Empty;
	public string Description { get; set; } = string.Empty;
	public string ReturningData { get; set; } = string.Empty;
	public NotificationRequestSchedule Schedule { get; set; } = new();
	public AndroidOptions Android { get; set; } = new();
}

public class NotificationRequestSchedule
{
	public DateTime? NotifyTime { get; set; }
	public NotificationRepeat RepeatType { get; set; }
	/// <summary>How long after each notification a TimeInterval repeat comes.</summary>
	public TimeSpan? NotifyRepeatInterval { get; set; }
}

public enum NotificationRepeat { No, Daily, Weekly, TimeInterval }
