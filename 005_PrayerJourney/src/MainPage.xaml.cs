using PrayerJourney.Interfaces;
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
