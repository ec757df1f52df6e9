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
    var journalEntryBorder = DataEntry.Border;
    
    journalEntryBorder.BackgroundColor = Color.FromInt(255);
    // Zero thickness draws no outline around the entry.
    journalEntryBorder.StrokeThickness = 0;

    var stirringsEntryBorder = StirringsEntry.Border;
    stirringsEntryBorder.BackgroundColor = Color.FromInt(255);
    stirringsEntryBorder.StrokeThickness = 0;
  }
}
