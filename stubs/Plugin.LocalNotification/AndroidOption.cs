// Stand-in for Plugin.LocalNotification's Android options: the notification channel a request posts on.
namespace Plugin.LocalNotification.AndroidOption;

public class AndroidOptions
{
	public string ChannelId { get; set; } = string.Empty;
}

public class NotificationChannelRequest
{
	public string Id { get; set; } = string.Empty;
	public string Name { get; set; } = string.Empty;
	public AndroidImportance Importance { get; set; } = AndroidImportance.Default;
}

public enum AndroidImportance { Default, High }
