/*
 * Looks up, saves and deletes Filter records, using the Realm read, create, update and delete
 * helpers from its base class.
 */
using PrayerJourney.Interfaces;
using PrayerJourney.Models;

namespace PrayerJourney.Services;

public class FilterService : RealmDbService<Filter>, IFilterService
{
	#region Public Functions

	public IEnumerable<Filter> FindAllByType(FilterType type)
	{
		// Type is stored as an int, so the enum is cast before comparing.
		return ReadAllItems().Where(x => x.Type == (int)type);
	}

	public Filter FindById(string id)
	{
		// Returns null when no record has this Id.
		return ReadAllItems().FirstOrDefault(x => x.Id == id);
	}

	public Filter Upsert(Filter filter)
	{
		var localFilter = new Filter(filter);
		var existingFilter = FindById(localFilter.Id);

		if (existingFilter is null)
		{
			// A new record inserts the caller's filter and returns what CreateItem gives back. An
			// existing record is updated from the copy, and the copy is returned.
			return CreateItem(filter);
		}

		UpdateItem(localFilter);
		return localFilter;
	}

	public bool Delete(Filter filter)
	{
		return DeleteItem(filter);
	}

	#endregion
}
