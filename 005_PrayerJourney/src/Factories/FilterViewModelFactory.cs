/*
 * Resolves from the container either the edit or the add list-page view model, both returned as
 * FilterPageViewModel.
 */
using PrayerJourney.Interfaces;
using PrayerJourney.ViewModels;

namespace PrayerJourney.Factories;

public class FilterViewModelFactory(IServiceProvider serviceProvider) : IFilterViewModelFactory
{
    public FilterPageViewModel CreateFilterViewModel(bool isEdit) => isEdit
        ? serviceProvider.GetRequiredService<EditFilterPageViewModel>()
        : serviceProvider.GetRequiredService<AddFilterPageViewModel>();
}
