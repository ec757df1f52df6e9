using PrayerJourney.ViewModels;

namespace PrayerJourney.Views;

public partial class TagEditPage : ContentPage
{
	public TagEditPage()
	{
		// Builds the page from XAML, which registers the tag row template.
		InitializeComponent();
	}
}
