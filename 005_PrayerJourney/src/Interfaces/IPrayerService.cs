/*
 * Storage for prayers: list all, find by id or hashtag (either may be null), upsert, delete.
 */
using PrayerJourney.Models;

namespace PrayerJourney.Interfaces
{
    public interface IPrayerService
    {
        IEnumerable<Prayer> FindAll();
        Prayer? FindById(string id);
        Prayer? FindByHashtag(string hashtag);
        Prayer Upsert(Prayer prayer);
        bool Delete(Prayer prayer);
    }
}
