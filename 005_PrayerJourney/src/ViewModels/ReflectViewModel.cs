/*
 * Backs the reflection screen: it keeps a list of reflection filters headed by a fixed,
 * non-editable "All" entry, tracks which one is selected and rebuilds the prayer list for that
 * selection. Filter add, edit and delete messages from the messenger keep the list in step with
 * other screens. Every selection path funnels through UpdateSelection, which clears the other
 * flags, records the current filter and reloads prayers. The constructor loads no prayers, so the
 * view must call RefreshData before the prayer list is filled.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using PrayerJourney.Interfaces;
using PrayerJourney.Misc;
using PrayerJourney.Models;
using PrayerJourney.Messages;
using Microsoft.Maui.Controls;

namespace PrayerJourney.ViewModels;

// Model for Reflection screen
public partial class ReflectViewModel : ObservableObject
{
    private readonly IPrayerService _prayerService;
    private readonly IFilterService _filterService;
    private readonly IDialogService _dialogService;
    private readonly ITagService _tagService;
    private readonly IPreferenceService _preferenceService;
    private readonly FilterViewModel allFilterViewModel;
    /// <summary>
    /// Null until the first selection; RefreshData uses that to choose between reloading this
    /// filter and selecting "All".
    /// </summary>
    private FilterViewModel currentFilterViewModel;
    [ObservableProperty] private ObservableCollection<PrayerViewModel> completePrayerList;
    [ObservableProperty] private bool prayersAvailable;
    [ObservableProperty] private ObservableCollection<FilterViewModel> reflectionFilterList;
    [ObservableProperty] private bool displayHelp;

    public ReflectViewModel(IPrayerService prayerService, IFilterService filterService, IDialogService dialogService, ITagService tagService, IPreferenceService preferenceService)
    {
        _prayerService = prayerService;
        _filterService = filterService;
        _dialogService = dialogService;
        _tagService = tagService;
        _preferenceService = preferenceService;
        
        // Get "display help" preference
        DisplayHelp = preferenceService.GetBoolPreference(PreferenceIdentifiers.DISPLAY_HELP, true);

        // Built in memory only: it is not loaded from or saved through the filter service.
        var allFilter = new Filter("All", FilterType.Reflection, null, "All", Enumerable.Empty<string>(), Enumerable.Empty<string>(), Enumerable.Empty<string>(), Enumerable.Empty<string>());
        allFilterViewModel = new FilterViewModel(allFilter, FilterType.Reflection, _dialogService) { IsEditable = false };
        var filterViewModels = _filterService.FindAllByType(FilterType.Reflection).Select(filter => new FilterViewModel(filter, FilterType.Reflection, _dialogService));
        ReflectionFilterList = new ObservableCollection<FilterViewModel>();
        // "All" goes in first so it sits at index 0, which the edit handler relies on when it
        // reinserts edited filters at index 1.
        ReflectionFilterList.Add(allFilterViewModel);
        foreach (var filterViewModel in filterViewModels)
        {
            ReflectionFilterList.Add(filterViewModel);
        }

        // The messenger holds the recipient weakly, so these registrations alone do not keep the
        // view model alive.
        RegisterMessengerHandlers();
    }

    private void RegisterMessengerHandlers()
    {
        // Create a filter.
        WeakReferenceMessenger.Default.Register<FilterAddMessage>(this, (_, message) =>
        {
            // Appends without a duplicate check and without changing the selection.
            if (message.FilterViewModel.FilterType == FilterType.Reflection)
            {
                ReflectionFilterList.Add(message.FilterViewModel);
            }
        });

        // Edit a filter.
        WeakReferenceMessenger.Default.Register<FilterEditMessage>(this, (_, message) =>
        {
            var edited = message.FilterViewModel;
            if (edited.FilterType != FilterType.Reflection) return;

            var toEdit = ReflectionFilterList.FirstOrDefault(f => f.Filter.Id == edited.Filter.Id);
            if (toEdit != null)
            {
                // The instance already in the list is updated from the message's copy rather than
                // replaced, then moved to index 1.
                toEdit.UpdateFrom(edited);

                // Remove and re-insert to place it right after All (index 0)
                ReflectionFilterList.Remove(toEdit);
                ReflectionFilterList.Insert(1, toEdit);

                // If the edited filter is the selected one, reselecting it reloads prayers so the
                // edited criteria take effect.
                if (currentFilterViewModel?.Filter.Id == toEdit.Filter.Id)
                {
                    UpdateSelection(toEdit);
                }
            }
        });

        // Delete a filter.
        WeakReferenceMessenger.Default.Register<FilterDeleteMessage>(this, (_, message) =>
        {
            var toDelete = message.FilterViewModel;
            if (toDelete.FilterType != FilterType.Reflection) return;

            var filterViewModel = ReflectionFilterList.FirstOrDefault(f => f.Filter.Id == toDelete.Filter.Id);
            if (filterViewModel != null)
            {
                // The selection moves to "All" before removal, so the current filter never refers
                // to an item no longer in the list.
                if (currentFilterViewModel?.Filter.Id == filterViewModel.Filter.Id)
                    UpdateSelection(allFilterViewModel);

                ReflectionFilterList.Remove(filterViewModel);
                // Deletion from storage happens here, only when the filter was found in the list.
                _filterService.Delete(toDelete.Filter);
            }
        });
    }

    // Called when a SfListView item is selected
    public void OnSfListViewItemSelected(object selectedItem)
    {
        if (selectedItem is FilterViewModel vm)
        {
            UpdateSelection(vm);
        }
    }

    // Called when the SelectionChanged event is called.
    public void OnSelectionChanged(SelectionChangedEventArgs args)
    {
        // Update the View Model based on what is currently selected.
        if (args.PreviousSelection.Count > 0)
        {
            // Only the first item of each selection is looked at.
            if (args.PreviousSelection[0] is FilterViewModel previous)
            {
                previous.IsSelected = false;
            }
        }

        if (args.CurrentSelection.Count > 0)
        {
            if (args.CurrentSelection[0] is FilterViewModel current)
            {
                UpdateSelection(current);
            }
        }
    }

    // Get the latest data to display; called when the screen is created or re-activated.
    public FilterViewModel RefreshData()
    {
        // Reapplies the current filter to fresh data from the prayer service, so changes made on
        // other screens show up on return.
        if (currentFilterViewModel != null)
        {
            RefreshData(currentFilterViewModel);
        }
        else
        {
            UpdateSelection(allFilterViewModel);
        }
        return currentFilterViewModel;
    }

    private void RefreshData(FilterViewModel filterViewModel)
    {
        // Applies the filter to every prayer from the service, wraps each result and sorts by
        // start date ascending; replacing the whole collection raises one property change for the
        // bound list.
        CompletePrayerList = new ObservableCollection<PrayerViewModel>(PrayerViewModel.ApplyFilter(_prayerService.FindAll(), filterViewModel.Filter, _tagService)
            .Select(prayer => new PrayerViewModel(prayer, _tagService))
            .OrderBy(p => p.StartDate));
        // False on an empty result, which the view can use to show an empty state.
        PrayersAvailable = CompletePrayerList.Count > 0;
    }

    // Update the currently selected filter.
    private void UpdateSelection(FilterViewModel vm)
    {
        // Clearing every flag first leaves exactly one filter marked as selected.
        foreach (var item in ReflectionFilterList)
        {
            item.IsSelected = false;
        }
        vm.IsSelected = true;
        currentFilterViewModel = vm;
        RefreshData(vm);
    }

    [RelayCommand]
    private async Task CreateReflectionList()
    {
        // Opens the filter page with an empty string, the reflection filter type and false as its
        // parameters.
        var navParams = new Dictionary<string, object>
        {
            { "FilterPageParameters", new FilterPageParameters(string.Empty, FilterType.Reflection, false)}
        };
        await Shell.Current.GoToAsync(nameof(Views.FilterPage), navParams);
    }
}
