namespace PrayerJourney.ViewModels;

/// <summary>
/// The help sheet: a title and its text.
/// </summary>
public class InfoSheetViewModel
{
    public string Title { get; set; } = string.Empty;
    public string Text { get; set; } = string.Empty;
}

/// <summary>
/// The web sheet: the page it shows.
/// </summary>
public class WebSheetViewModel
{
    public string Url { get; set; } = string.Empty;
}
