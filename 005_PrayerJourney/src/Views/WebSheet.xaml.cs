/*
 * Shows the given URL in a sheet bound to a new WebSheetViewModel.
 */
using PrayerJourney.ViewModels;

namespace PrayerJourney.Views;

public partial class WebSheet : ContentView
{
	public WebSheet(string url)
	{
		InitializeComponent();

		BindingContext = new WebSheetViewModel
		{
			Url = url
		};
	}
}
