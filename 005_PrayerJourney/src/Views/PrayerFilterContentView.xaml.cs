/*
 * Shows a filter panel bound to the FilterViewModel passed in at construction.
 */
namespace PrayerJourney.Views;

public partial class PrayerFilterContentView : ContentView
{
	public PrayerFilterContentView(ViewModels.FilterViewModel vm)
	{
		InitializeComponent();
		BindingContext = vm;
	}
}
