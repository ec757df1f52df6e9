using PrayerJourney.ViewModels;

namespace PrayerJourney.Interfaces
{
    /// <summary>
    /// Makes the view model of the list page: one that edits a stored list, or one that adds a new one.
    /// </summary>
    public interface IFilterViewModelFactory
    {
        FilterPageViewModel CreateFilterViewModel(bool isEdit);
    }
}
