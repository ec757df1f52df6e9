/*
 * Writes and reads named bool preferences; a read takes a default value.
 */
namespace PrayerJourney.Interfaces
{
    public interface IPreferenceService
    {
        void SetBoolPreference(string name, bool value);
        bool GetBoolPreference(string name, bool defaultValue);
    }
}
