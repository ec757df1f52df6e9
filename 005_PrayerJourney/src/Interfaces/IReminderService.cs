using PrayerJourney.Models;

namespace PrayerJourney.Interfaces
{
    /// <summary>
    /// Schedules the local notification of a prayer's reminder, one per prayer.
    /// </summary>
    public interface IReminderService
    {
        void Schedule(Prayer prayer);
        void Cancel(Prayer prayer);
        void Update(Prayer prayer);
    }
}
