using Realms;

namespace PrayerJourney.Models
{
    /// <summary>
    /// When a prayer's reminder first fires and how often it repeats, stored inside the prayer.
    /// </summary>
    public class Reminder : EmbeddedObject
    {
        public DateTimeOffset StartDate { get; set; }

        /// <summary>
        /// Realm stores no enums, so the frequency is kept as its number.
        /// </summary>
        public int FrequencyValue { get; set; }

        [Ignored]
        public ReminderFrequency Frequency
        {
            get => (ReminderFrequency)FrequencyValue;
            set => FrequencyValue = (int)value;
        }
    }

    public static class ReminderFrequencyExtensions
    {
        public static string ToDisplayString(this ReminderFrequency frequency) => frequency.ToString();
    }
}
