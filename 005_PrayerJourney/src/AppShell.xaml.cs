namespace PrayerJourney;

using PrayerJourney.Views;

/// <summary>
/// Application shell hosting the tab bar and the navigation routes.
/// </summary>
public partial class AppShell : Shell
{
    /// <summary>
    /// Initializes a new instance of the <see cref="AppShell" /> class.
    /// Registers the navigation routes of the app.
    /// </summary>
    public AppShell()
    {
        this.InitializeComponent();

        Routing.RegisterRoute(nameof(MainPage), typeof(MainPage));
        Routing.RegisterRoute(nameof(JournalPage), typeof(JournalPage));
        Routing.RegisterRoute(nameof(PrayerPage), typeof(PrayerPage));
        Routing.RegisterRoute(nameof(ReflectPage), typeof(ReflectPage));
        Routing.RegisterRoute(nameof(AddPrayerPage), typeof(AddPrayerPage));
        // Nested route so JournalPage can be reached as MainPage/JournalPage as well as by its
        // bare name.
        Routing.RegisterRoute(nameof(MainPage) + "/" + nameof(JournalPage), typeof(JournalPage));
        Routing.RegisterRoute(nameof(EditPrayerPage), typeof(EditPrayerPage));
        Routing.RegisterRoute(nameof(PrefPage), typeof(PrefPage));
        Routing.RegisterRoute(nameof(FilterPage), typeof(FilterPage));
        // Named by nameof so the route string matches the one App uses when a notification is
        // tapped.
        Routing.RegisterRoute(nameof(PrayerSessionPage), typeof(PrayerSessionPage));
        Routing.RegisterRoute(nameof(SubscriptionSheet), typeof(SubscriptionSheet));
        Routing.RegisterRoute(nameof(TagEditPage), typeof(TagEditPage));
    }
}
