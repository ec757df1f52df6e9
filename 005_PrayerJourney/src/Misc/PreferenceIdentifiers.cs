namespace PrayerJourney.Misc;

/// <summary>
/// Names of the preferences the app stores.
/// </summary>
public static class PreferenceIdentifiers
{
    public const string DISPLAY_HELP = "DisplayHelp";
}
