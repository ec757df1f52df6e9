// Stand-in for Android's activity and context, MAUI's Android activity and the AndroidX permission
// helpers: the platform runs an activity's OnCreate and OnResume (PerformCreate, PerformResume); a
// permission request is answered as by a user who allows it. Only the members PrayerJourney uses.
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;

namespace Android
{
	public static class Manifest
	{
		public static class Permission
		{
			public const string PostNotifications = "android.permission.POST_NOTIFICATIONS";
		}
	}

	public static class Resource
	{
		public static class Id
		{
			public const int Content = 16908290;
		}
	}
}

namespace Android.Content
{
	public abstract class Context
	{
		public const string InputMethodService = "input_method";

		/// <summary>The permissions the user has granted the app.</summary>
		public static ISet<string> GrantedPermissions { get; } = new HashSet<string>();

		public object? GetSystemService(string name) => name == InputMethodService ? new InputMethodManager() : null;
	}
}

namespace Android.Content.PM
{
	[Flags]
	public enum ConfigChanges { Orientation = 0x80, ScreenLayout = 0x100, UiMode = 0x200, ScreenSize = 0x400, SmallestScreenSize = 0x800, Density = 0x1000 }

	public enum Permission { Denied = -1, Granted = 0 }
}

namespace Android.OS
{
	public sealed class Bundle;

	public static class Build
	{
		public static class VERSION
		{
			/// <summary>The Android version this stand-in plays: 14.</summary>
			public static BuildVersionCodes SdkInt => BuildVersionCodes.UpsideDownCake;
		}
	}

	public enum BuildVersionCodes { UpsideDownCake = 34 }
}

namespace Android.App
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public string? Theme { get; set; }
		public bool MainLauncher { get; set; }
		public ConfigChanges ConfigurationChanges { get; set; }
	}

	public class Activity : Context
	{
		readonly ViewGroup _content;

		/// <summary>The activity's window holds its content root.</summary>
		public Activity() => _content = new ViewGroup(this) { Id = Android.Resource.Id.Content, WindowToken = new object() };

		public View? CurrentFocus { get; internal set; }

		public View? FindViewById(int id) => _content.FindViewById(id);

		/// <summary>The platform creates the activity.</summary>
		public void PerformCreate(Bundle? savedInstanceState) => OnCreate(savedInstanceState);

		/// <summary>The platform brings the activity to the front.</summary>
		public void PerformResume() => OnResume();

		protected virtual void OnCreate(Bundle? savedInstanceState)
		{
		}

		protected virtual void OnResume()
		{
		}
	}
}

namespace Microsoft.Maui
{
	public class MauiAppCompatActivity : Android.App.Activity;
}

namespace AndroidX.Core.Content
{
	public static class ContextCompat
	{
		public static Permission CheckSelfPermission(Context context, string permission) =>
			Context.GrantedPermissions.Contains(permission) ? Permission.Granted : Permission.Denied;
	}
}

namespace AndroidX.Core.App
{
	public static class ActivityCompat
	{
		/// <summary>The platform asks the user, who allows.</summary>
		public static void RequestPermissions(Android.App.Activity activity, string[] permissions, int requestCode)
		{
			foreach (var permission in permissions)
				Context.GrantedPermissions.Add(permission);
		}
	}
}

namespace _Microsoft.Android.Resource.Designer
{
	public class ResourceConstant;
}
