/*
 * Starts the app: seeds missing built-in tags through the injected tag service, builds the shell,
 * and routes a tapped local notification to the prayer session page. A tap stores its returned
 * data in a static pending id. The navigation helper then reads that id, pops to the root page,
 * navigates with it as the "PrayerId" parameter, and clears it only after navigation completes.
 * The static service provider and current app are set in the constructor.
 */
namespace PrayerJourney;

using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using PrayerJourney.Interfaces;
using PrayerJourney.Models;
using Syncfusion.Licensing;

/// <summary>
/// MAUI Application class. This is the main entry point for the app.
/// </summary>
public partial class App : Application
{
    private readonly ITagService _tagService;

    /// <summary>
    /// Prayer id waiting for navigation; null or empty means there is nothing to do. It stays set
    /// if navigation throws.
    /// </summary>
    static string? _pendingPrayerId = null;

    /// <summary>
    /// Gets the service provider for dependency injection.
    /// </summary>
    public static IServiceProvider ServiceProvider { get; private set; } = null!; // filled by ctor

    /// <summary>
    /// Gets the current application instance.
    /// </summary>
    public static App CurrentApp { get; private set; } = null!; // filled by ctor

    /// <summary>
    /// Initializes a new instance of the <see cref="App" /> class.
    /// </summary>
    /// <param name="serviceProvider">The service provider for DI.</param>
    /// <param name="tagService">The tag service.</param>
    public App(IServiceProvider serviceProvider, ITagService tagService)
    {
        SyncfusionLicenseProvider.RegisterLicense("YOUR_SYNCFUSION_LICENSE_KEY");

        ServiceProvider = serviceProvider;
        _tagService = tagService;
        // Seeding reads _tagService, so it must follow the assignment above; it runs before
        // InitializeComponent.
        this.PopulateStaticTags();

        this.InitializeComponent();

        CurrentApp = this;
        MainPage = new AppShell();
        // The helper uses Shell.Current, so it runs after MainPage is set. It is not awaited, and
        // it catches its own exceptions.
        _ = TryNavigateToPrayerSession();

        // Request notification permission on startup
        this.RequestNotificationPermission();

        // Register notification tap handler
        this.RegisterNotificationTapped();
    }

    private async void RequestNotificationPermission()
    {

    }

    private void RegisterNotificationTapped()
    {
        Plugin.LocalNotification.LocalNotificationCenter.Current.NotificationActionTapped += e =>
        {
            // ReturningData is treated as the prayer id; null or empty data is ignored.
            var prayerId = e.Request.ReturningData;
            Console.WriteLine($"🔔 Notification tapped for prayerId: {prayerId}");

            if (!string.IsNullOrEmpty(prayerId))
            {
                _pendingPrayerId = prayerId;
                _ = TryNavigateToPrayerSession();
            }
        };
    }

    private static async Task TryNavigateToPrayerSession()
    {
        if (string.IsNullOrEmpty(_pendingPrayerId))
        {
            return;
        }

        try
        {
            // Navigation touches the UI, so it is marshalled to the main thread. PopToRootAsync
            // runs first so the session page is pushed onto the root rather than over pages
            // already open.
            await MainThread.InvokeOnMainThreadAsync(async () =>
            {
                // Pop all modals/pages to root first
                await Shell.Current.Navigation.PopToRootAsync();

                // Now navigate
                var parameters = new Dictionary<string, object>
                {
                    { "PrayerId", _pendingPrayerId }
                };

                await Shell.Current.GoToAsync(nameof(Views.PrayerSessionPage), parameters);
                // Cleared only after GoToAsync completes, so a failed navigation leaves the id
                // pending for the next attempt.
                _pendingPrayerId = null;
            });
        }
        catch (Exception ex)
        {
            Console.WriteLine($"❌ Navigation error: {ex.Message}");
        }
    }

    private void PopulateStaticTags()
    {
        // For each tag type, the existing tags are loaded once. Each built-in title with no tag of
        // exactly the same Text is then upserted, so running this on every start adds nothing
        // twice.
        var categories = _tagService.FindAllByType(TagType.Category).ToArray();
        foreach (string categoryTitle in Tag.CategoryTitles)
        {
            if (categories.FirstOrDefault(x => x.Text == categoryTitle) == null)
            {
                _tagService.Upsert(new Tag(TagType.Category, categoryTitle, false));
            }
        }

        var whoTitles = _tagService.FindAllByType(TagType.Who).ToArray();
        foreach (string whoTitle in Tag.WhoTitles)
        {
            if (whoTitles.FirstOrDefault(x => x.Text == whoTitle) == null)
            {
                _tagService.Upsert(new Tag(TagType.Who, whoTitle, false));
            }
        }

        var whatTitles = _tagService.FindAllByType(TagType.What).ToArray();
        foreach (string whatTitle in Tag.WhatTitles)
        {
            if (whatTitles.FirstOrDefault(x => x.Text == whatTitle) == null)
            {
                _tagService.Upsert(new Tag(TagType.What, whatTitle, false));
            }
        }

        var stirringTitles = _tagService.FindAllByType(TagType.Stirring).ToArray();
        foreach (string stirringTitle in Tag.StirringTitles)
        {
            if (stirringTitles.FirstOrDefault(x => x.Text == stirringTitle) == null)
            {
                _tagService.Upsert(new Tag(TagType.Stirring, stirringTitle, false));
            }
        }
    }
}
