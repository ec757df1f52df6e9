/*
 * Repository for PrayerSession records over the generic Realm base, with lookup by id and an
 * upsert that picks between create and update.
 */
using PrayerJourney.Interfaces;
using PrayerJourney.Models;

namespace PrayerJourney.Services
{
    public class PrayerSessionService : RealmDbService<PrayerSession>, IPrayerSessionService
    {
        public PrayerSessionService() { }

        public IEnumerable<PrayerSession> FindAll()
        {
            return ReadAllItems();
        }

        public PrayerSession? FindById(string id)
        {
            return ReadAllItems().FirstOrDefault(x => x.Id == id);
        }

        public PrayerSession Upsert(PrayerSession session)
        {
            // An unknown id goes through CreateItem (a plain Add), a known one through UpdateItem;
            // either way the object passed in is returned.
            var item = FindById(session.Id);
            if (item == null)
            {
                return CreateItem(session);
            }
            else
            {
                UpdateItem(session);
                return session;
            }

        }
    }
}
