/*
 * Returns a template that wraps each PrayingViewModel item in its own PrayerContentView.
 */
namespace PrayerJourney.Views;

public class PrayerDataTemplateSelector : DataTemplateSelector
{
	protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
	{
		if (item is ViewModels.PrayingViewModel viewModel)
			return new DataTemplate(() => new PrayerContentView(viewModel));

		// Any other item type gets no template.
		return null!;
	}
}
