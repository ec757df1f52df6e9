/*
 * Repository for Prayer records over the generic Realm base: lookups run against the live Realm
 * query, and Upsert always uses the add-or-update path, so it creates or replaces by primary key.
 */
using PrayerJourney.Interfaces;
using PrayerJourney.Models;

namespace PrayerJourney.Services
{
    public class PrayerService : RealmDbService<Prayer>, IPrayerService
    {
        public PrayerService() { }

        public IEnumerable<Prayer> FindAll()
        {
            return ReadAllItems();
        }

        public Prayer? FindById(string id)
        {
            // Returns null when no prayer has this id.
            return ReadAllItems().FirstOrDefault(x => x.Id == id);
        }

        public Prayer? FindByHashtag(string hashtag)
        {
            throw new NotImplementedException();
        }

        public Prayer Upsert(Prayer prayer)
        {
            UpdateItem(prayer);
            return prayer;
        }

        public bool Delete(Prayer prayer)
        {
            return DeleteItem(prayer);
        }
    }
}
