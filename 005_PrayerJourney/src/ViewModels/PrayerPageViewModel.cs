/*
 * Builds the Pray tab's list of cards. A fixed, non-editable "All" card comes first, then one card
 * for each stored prayer filter. Three messages keep the collection in step afterwards. Added
 * prayer filters are appended, edited ones refresh the matching card, and deleted ones are removed
 * from the collection and deleted from storage here.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using PrayerJourney.Interfaces;
using PrayerJourney.Messages;
using PrayerJourney.Misc;
using PrayerJourney.Models;

namespace PrayerJourney.ViewModels;

/// <summary>
/// The Pray tab: "All" and the user's prayer lists; a list's card starts a prayer session over its
/// active prayers.
/// </summary>
public partial class PrayerPageViewModel : ObservableObject
{
    private readonly IFilterService _filterService;

    [ObservableProperty] private ObservableCollection<FilterViewModel> prayerFilterList;
    [ObservableProperty] private bool displayHelp;

    public PrayerPageViewModel(IFilterService filterService, IDialogService dialogService, IPreferenceService preferenceService)
    {
        _filterService = filterService;
        DisplayHelp = preferenceService.GetBoolPreference(PreferenceIdentifiers.DISPLAY_HELP, true);

        // The "All" filter exists only in memory, with empty tag lists. Setting IsEditable to
        // false disables its edit and delete commands.
        var allFilter = new Filter("All", FilterType.Prayer, null, "All", [], [], [], []);
        PrayerFilterList = [new FilterViewModel(allFilter, FilterType.Prayer, dialogService) { IsEditable = false }];
        foreach (var filter in _filterService.FindAllByType(FilterType.Prayer))
        {
            PrayerFilterList.Add(new FilterViewModel(filter, FilterType.Prayer, dialogService));
        }

        // These handlers use the weak messenger, so they do not keep this view model alive.
        // FilterAddMessage for other filter types is ignored.
        WeakReferenceMessenger.Default.Register<FilterAddMessage>(this, (_, message) =>
        {
            if (message.FilterViewModel.FilterType == FilterType.Prayer)
            {
                PrayerFilterList.Add(message.FilterViewModel);
            }
        });
        WeakReferenceMessenger.Default.Register<FilterEditMessage>(this, (_, message) =>
        {
            // A message for a filter that is not in the list changes nothing.
            PrayerFilterList.FirstOrDefault(f => f.Filter.Id == message.FilterViewModel.Filter.Id)?.UpdateFrom(message.FilterViewModel);
        });
        WeakReferenceMessenger.Default.Register<FilterDeleteMessage>(this, (_, message) =>
        {
            var filterViewModel = PrayerFilterList.FirstOrDefault(f => f.Filter.Id == message.FilterViewModel.Filter.Id);
            if (filterViewModel != null)
            {
                PrayerFilterList.Remove(filterViewModel);
                // This handler deletes the filter from storage, after its card has left the list.
                _filterService.Delete(filterViewModel.Filter);
            }
        });
    }

    [RelayCommand]
    private async Task CreatePrayerList()
    {
        // An empty id with IsEdit false opens the list page to create a new prayer list.
        await Shell.Current.GoToAsync(nameof(Views.FilterPage), new Dictionary<string, object>
        {
            { "FilterPageParameters", new FilterPageParameters(string.Empty, FilterType.Prayer, false) }
        });
    }
}
