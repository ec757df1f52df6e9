using PrayerJourney.ViewModels;

namespace PrayerJourney.Views;

/// <summary>
/// A prayer session, over one prayer (PrayerId, as a reminder opens it) or over a list (FilterId).
/// </summary>
[QueryProperty(nameof(PrayerId), nameof(PrayerId))]
[QueryProperty(nameof(FilterId), nameof(FilterId))]
public partial class PrayerSessionPage : ContentPage
{
    private readonly PrayerSessionViewModel _prayerSessionViewModel;

    public PrayerSessionPage(PrayerSessionViewModel vm)
    {
        InitializeComponent();
        _prayerSessionViewModel = vm;
        BindingContext = vm;
    }

    public string PrayerId
    {
        set => _prayerSessionViewModel.LoadPrayer(value);
    }

    public string FilterId
    {
        set => _prayerSessionViewModel.LoadFilter(value);
    }
}
