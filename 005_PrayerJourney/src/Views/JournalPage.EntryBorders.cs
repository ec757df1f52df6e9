using Microsoft.Maui.Controls.PlatformConfiguration;
using PrayerJourney.ViewModels;

namespace PrayerJourney.Views;

public partial class JournalPage : ContentPage
{
  // The journal's text and stirrings fields, each drawn in a border; InitializeComponent does not build them.
  private BorderedEntry DataEntry;
  private BorderedEntry StirringsEntry;

  private sealed class BorderedEntry : ContentView
  {
    public Border Border { get; } = new();
  }

  private void StyleEntryBorders()
	{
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
