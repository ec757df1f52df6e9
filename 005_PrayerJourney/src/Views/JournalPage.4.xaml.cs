using Microsoft.Maui.Controls.PlatformConfiguration;
using PrayerJourney.ViewModels;

namespace PrayerJourney.Views;

[QueryProperty(nameof(PrayerId), nameof(PrayerId))]
public partial class JournalPage : ContentPage
{
  public JournalPage()
	{
		InitializeComponent();

    // Runs after InitializeComponent because DataEntry and StirringsEntry exist only once the XAML
    // has loaded.
    var teJournalEntryBG = DataEntry.Border;
    
    teJournalEntryBG.BackgroundColor = Color.FromInt(255);
    // Zero thickness draws no outline around the entry.
    teJournalEntryBG.StrokeThickness = 0;

    var tePrayerStirringsBG = StirringsEntry.Border;
    tePrayerStirringsBG.BackgroundColor = Color.FromInt(255);
    tePrayerStirringsBG.StrokeThickness = 0;
  }
}
