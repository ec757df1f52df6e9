namespace PrayerJourney.ViewModels.PrayerPage;

/// <summary>
/// A chip of a chip group: its text and whether it is selected.
/// </summary>
public class ChipViewModel
{
    public string Text { get; set; } = string.Empty;
    public bool IsSelected { get; set; }
}
