/*
 * Storage for filters: list them by type, find one by id, upsert or delete.
 */
using PrayerJourney.Models;

namespace PrayerJourney.Interfaces
{
    public interface IFilterService
    {
        IEnumerable<Filter> FindAllByType(FilterType type);
        Filter FindById(string id);
        Filter Upsert(Filter filter);
        bool Delete(Filter filter);
    }
}
