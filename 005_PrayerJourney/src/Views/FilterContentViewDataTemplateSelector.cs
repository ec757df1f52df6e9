/*
 * Picks each filter item's view: a Prayer-type FilterViewModel gets a PrayerFilterContentView and
 * any other type gets a ReflectFilterContentView, built when the template is inflated.
 */
using PrayerJourney.Models;
using PrayerJourney.ViewModels;

namespace PrayerJourney.Views;

public class FilterContentViewDataTemplateSelector : DataTemplateSelector
{
	protected override DataTemplate? OnSelectTemplate(object? item, BindableObject container)
	{
		return new DataTemplate(() =>
		{
			FilterViewModel filter = (item as FilterViewModel)!;
			return filter.FilterType == FilterType.Prayer ? new PrayerFilterContentView(filter) : new ReflectFilterContentView(filter);
		});
	}
}
