/*
 * Thin wrapper over MAUI Preferences for named booleans; Get returns defaultValue when the name
 * has never been set.
 */
using PrayerJourney.Interfaces;

namespace PrayerJourney.Services
{
    public class PreferenceService : IPreferenceService
    {
        public void SetBoolPreference(string name, bool value)
        {
            Preferences.Set(name, value);
        }

        public bool GetBoolPreference(string name, bool defaultValue)
        {
            return Preferences.Get(name, defaultValue);
        }
    }
}
