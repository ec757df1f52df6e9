namespace PrayerJourney.Misc;

/// <summary>
/// The help sheets a page can show.
/// </summary>
public enum SheetType
{
    EditPrayerPage
}
