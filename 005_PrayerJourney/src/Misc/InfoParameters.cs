namespace PrayerJourney.Misc;

/// <summary>
/// The title and text of a help sheet.
/// </summary>
public class InfoParameters
{
    public string Title { get; set; } = string.Empty;
    public string Text { get; set; } = string.Empty;
}
