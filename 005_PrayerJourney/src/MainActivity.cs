/*
 * The Android launcher activity. On creation it publishes itself through Instance, creates the
 * reminder notification channel, asks for notification permission and starts subscription
 * initialization on a background task. OnResume waits on initializationCompletionSource, which the
 * finally block completes whether initialization succeeds or throws. Active purchases are queried
 * only when the success flag was set. Services are resolved lazily from the static mauiApp, which
 * MauiProgram.CreateMauiApp assigns.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using Microsoft.Extensions.DependencyInjection;
using Plugin.InAppBilling;
using Plugin.LocalNotification;
using Plugin.LocalNotification.AndroidOption;
using PrayerJourney.Interfaces;
using PrayerJourney.Platforms.Android;

namespace PrayerJourney;

[Activity(Theme = "@style/Maui.SplashTheme", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode | ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize | ConfigChanges.Density)]
public class MainActivity: MauiAppCompatActivity
{
    private TaskCompletionSource<bool> initializationCompletionSource = new TaskCompletionSource<bool>();
    private ISubscriptionService _subscriptionService;
    private IReceiptService _receiptService;
    internal static MainActivity Instance { get; private set; }
    private ILoggerService _loggerService;
    private bool isInAppPurchaseInitialized = false;
    public static Microsoft.Maui.Hosting.MauiApp mauiApp;

    protected override void OnCreate (Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);

        LoggerService.Info("=== MainActivity OnCreate");

        // Set early so KeyboardService and other callers that reach the activity through Instance
        // see the current activity.
        Instance = this;

        List<NotificationChannelRequest> requests = new(1)
        {
			new NotificationChannelRequest
            {
                // The channel id is the key that local notifications use to pick this channel, so
                // scheduling code must use the same string.
                Id = "prayerjourney_default",
                Name = "PrayerJourney Reminders",
                Importance = AndroidImportance.High
            }
        };
        LocalNotificationCenter.CreateNotificationChannels(requests);
        RequestNotificationPermissionIfNeeded();

        CrossInAppBilling.Current.InTestingMode = false;
        // Runs off the UI thread so OnCreate returns without waiting for the billing connection.
        Task.Run(async () =>
        {
            try
            {
                await SubscriptionService.InitializeAsync();
                isInAppPurchaseInitialized = true;
            }
            finally
            {
                initializationCompletionSource.TrySetResult(true);
            }
        });
    }

    private void RequestNotificationPermissionIfNeeded ()
    {
        // API level 33 is where POST_NOTIFICATIONS became a runtime permission; below it the
        // permission is granted at install and no request is made.
        if ((int)Build.VERSION.SdkInt >= 33)
        {
            if (ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.PostNotifications) != Permission.Granted)
            {
                ActivityCompat.RequestPermissions
                (
                    this,
                    new[] { Android.Manifest.Permission.PostNotifications },
                    requestCode: 1001
                );
            }
        }
    }

    /// <summary>
    /// OnResume runs on every return to the foreground. After the first run the task is already
    /// complete, so the await continues at once and purchases are refreshed each time.
    /// </summary>
    protected override async void OnResume ()
    {
        base.OnResume();

        LoggerService.Info("=== MainActivity OnResume");

        // Wait for the initialization to complete
        await initializationCompletionSource.Task;

        if (isInAppPurchaseInitialized)
        {
            await SubscriptionService.GetActivePurchasesAsync();
        }
    }

    /// <summary>
    /// The ??= operator caches the first non-null result; if GetService returns null, the lookup is
    /// tried again on the next access.
    /// </summary>
    private ISubscriptionService SubscriptionService => _subscriptionService ??=mauiApp.Services.GetService<ISubscriptionService>();
    private IReceiptService ReceiptService => _receiptService ??= mauiApp.Services.GetService<IReceiptService>();
    private ILoggerService LoggerService => _loggerService ??= mauiApp.Services.GetService<ILoggerService>();

}
