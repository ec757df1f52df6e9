using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using PrayerJourney.Interfaces;
using PrayerJourney.Models;

namespace PrayerJourney.ViewModels;

/// <summary>
/// A prayer session: a card for each prayer prayed through (one prayer, or the active prayers of a
/// list). Done records the session when any prayer was prayed for or journaled.
/// </summary>
public partial class PrayerSessionViewModel(IPrayerService prayerService, IFilterService filterService, IPrayerSessionService prayerSessionService, ITagService tagService) : ObservableObject
{
    [ObservableProperty] private ObservableCollection<PrayingViewModel> prayingViewModels = [];

    public void LoadPrayer(string prayerId)
    {
        var prayer = prayerService.FindById(prayerId);
        Show(prayer == null ? [] : [prayer]);
    }

    /// <summary>
    /// A list that is not stored (such as "All") keeps every active prayer.
    /// </summary>
    public void LoadFilter(string filterId)
    {
        var filter = filterService.FindById(filterId) ?? new Filter(string.Empty, FilterType.Prayer, null, string.Empty, [], [], [], []);
        Show(PrayerViewModel.ApplyFilter(prayerService.FindAll(), filter, tagService));
    }

    private void Show(IEnumerable<Prayer> prayers)
    {
        PrayingViewModels = new ObservableCollection<PrayingViewModel>(prayers.OrderBy(p => p.StartDate).Select(prayer => new PrayingViewModel(prayer, tagService)));
    }

    [RelayCommand]
    private async Task Done()
    {
        if (PrayingViewModels.Any(p => p.Modified))
        {
            prayerSessionService.Upsert(new PrayerSession());
        }
        await Shell.Current.GoToAsync("..");
    }
}
