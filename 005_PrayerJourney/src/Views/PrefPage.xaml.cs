/*
 * Builds the page, binds the injected view model, and gives it a back-reference to the page.
 */
using PrayerJourney.ViewModels;

namespace PrayerJourney.Views;

public partial class PrefPage : ContentPage
{
	public PrefPage(PrefViewModel vm)
	{
		InitializeComponent();
		BindingContext = vm;
		// Set after the binding so the view model holds this page.
		vm.HostPage = this;
	}

}
