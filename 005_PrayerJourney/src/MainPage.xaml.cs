using PrayerJourney.Helpers;
using PrayerJourney.Interfaces;
using PrayerJourney.Onboarding;
using PrayerJourney.ViewModels;

namespace PrayerJourney;

/// <summary>
/// The Home tab: greeting, quote of the day, this week's prayer sessions and the active prayers.
/// </summary>
public partial class MainPage : ContentPage, ISearchAnimator
{
    private readonly MainViewModel _mainViewModel;

    public MainPage(MainViewModel vm)
    {
        InitializeComponent();
        _mainViewModel = vm;
        vm.SearchAnimator = this;
        BindingContext = vm;
    }

    /// <summary>
    /// Prayers and sessions may have changed on another page.
    /// </summary>
    protected override void OnAppearing()
    {
        base.OnAppearing();
        _mainViewModel.Refresh();
        _ = ShowOnce<OnboardingContentView>(Version_1_3_Onboarding.PreferenceKey) || ShowOnce<Version_1_3_Onboarding>();
    }

    /// <summary>
    /// An onboarding panel opens once, in a bottom sheet. A new user's welcome stands for the
    /// panels of the versions before it.
    /// </summary>
    private bool ShowOnce<T>(params string[] alsoShown) where T : View, IOnboarding, new()
    {
        var preferences = App.ServiceProvider.GetRequiredService<IPreferenceService>();
        if (preferences.GetBoolPreference(T.PreferenceKey, false))
            return false;
        foreach (var key in alsoShown.Append(T.PreferenceKey))
            preferences.SetBoolPreference(key, true);
        _ = BottomSheetLauncher.ShowAsync(new T(), this, 0.85);
        return true;
    }

    /// <summary>
    /// The search field takes the keyboard focus while it shows.
    /// </summary>
    public void Animate(bool show)
    {
        if (show)
            PrayerSearchBar.Focus();
        else
            PrayerSearchBar.Unfocus();
    }
}
