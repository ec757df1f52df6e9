using PrayerJourney.ViewModels;

namespace PrayerJourney.Views;

/// <summary>
/// The Pray tab: the prayer lists to pray through.
/// </summary>
public partial class PrayerPage : ContentPage
{
    public PrayerPage(PrayerPageViewModel vm)
    {
        InitializeComponent();
        BindingContext = vm;
    }
}
