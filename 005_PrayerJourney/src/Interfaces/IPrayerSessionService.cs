/*
 * Storage for prayer sessions: list all, find by id (may be null), and upsert.
 */
using PrayerJourney.Models;

namespace PrayerJourney.Interfaces
{
    public interface IPrayerSessionService
    {
        IEnumerable<PrayerSession> FindAll();
        PrayerSession? FindById(string id);
        PrayerSession Upsert(PrayerSession session);
    }
}
