/*
 * Repository for Tag records over the generic Realm base, with filtering by tag type, lookup by id
 * and an upsert.
 */
using PrayerJourney.Interfaces;
using PrayerJourney.Models;

namespace PrayerJourney.Services
{
    public class TagService : RealmDbService<Tag>, ITagService
    {
        public TagService() { }

        public List<Tag> FindAllByType(TagType type)
        {
            // Type is stored as an int, so the enum is cast for the comparison.
            return ReadAllItems().Where(x => x.Type == (int)type).ToList();
        }

        public Tag? FindById(string id)
        {
            return ReadAllItems().FirstOrDefault(x => x.Id == id);
        }

        public Tag Upsert(Tag tag)
        {
            // The lookup uses the copy's Id. A new tag is added as the original object, while an
            // existing one is updated and returned as the copy, so callers get different objects
            // in the two cases.
            var newTag = new Tag(tag);
            var item = FindById(newTag.Id);
            if (item == null)
            {
                return CreateItem(tag);
            }
            else
            {
                UpdateItem(newTag);
                return newTag;
            }

        }


        public bool Delete(Tag tag)
        {
            throw new NotImplementedException();
        }
    }
}
