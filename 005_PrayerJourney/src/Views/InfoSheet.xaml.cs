/*
 * Shows a given title and text through a view model created for each sheet.
 */
using PrayerJourney.ViewModels;

namespace PrayerJourney.Views;

public partial class InfoSheet : ContentView
{	
	public InfoSheet(string title, string text)
    {
        InitializeComponent();

        // XAML bindings read Title and Text from this object.
        BindingContext = new InfoSheetViewModel
        {
            Title = title,
            Text = text,
        };
    } 
}
