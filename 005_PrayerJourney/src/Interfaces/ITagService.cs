/*
 * Declares lookup of Tag records by id, listing by TagType, saving and deleting.
 */
using PrayerJourney.Models;

namespace PrayerJourney.Interfaces
{
    public interface ITagService
    {
        List<Tag> FindAllByType(TagType type);
        Tag? FindById(string id);
        Tag Upsert(Tag tag);
        Boolean Delete(Tag tag);
    }
}
