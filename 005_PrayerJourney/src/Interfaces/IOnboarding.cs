namespace PrayerJourney.Interfaces
{
    /// <summary>
    /// An onboarding panel, shown once: PreferenceKey names the preference that records it was shown.
    /// </summary>
    public interface IOnboarding
    {
        static abstract string PreferenceKey { get; }
    }
}
