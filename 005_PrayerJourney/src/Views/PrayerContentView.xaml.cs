using PrayerJourney.ViewModels;

namespace PrayerJourney.Views;

/// <summary>
/// A prayer's card in a prayer session: mark it prayed for, journal it.
/// </summary>
public partial class PrayerContentView : ContentView
{
    private readonly PrayingViewModel _prayingViewModel;

    public PrayerContentView(PrayingViewModel vm)
    {
        InitializeComponent();
        _prayingViewModel = vm;
        vm.CreateTagAdaptor(StirringsChipLayout);
        BindingContext = vm;
    }

    private void OnPrayedForClicked(object? sender, EventArgs e)
    {
        _prayingViewModel.PrayedFor();
    }
}
