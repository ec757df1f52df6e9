/*
 * Builds a new filter from the page's name, type, optional category tag and three chip selections,
 * saves it, broadcasts it wrapped in a FilterViewModel, then closes the page.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using PrayerJourney.Interfaces;
using PrayerJourney.Messages;
using PrayerJourney.Models;

namespace PrayerJourney.ViewModels;

public class AddFilterPageViewModel :FilterPageViewModel
{
    public AddFilterPageViewModel(ITagService tagService,IFilterService  filterService, IDialogService dialogService, IPreferenceService preferenceService) 
        :base(tagService,filterService ,dialogService,preferenceService)
    {
        // A new list starts with no category, so the saved TagId stays null until CategoryTag is
        // set.
        CategoryTag = null;
        Title = "Create List";
        SaveCommand = new RelayCommand(ExecuteCommand, () => IsSaveEnabled);
    }

    private async void ExecuteCommand()
    {
        var whoTags = whoTagAdaptor. SelectedTags();
        var whatTags = whatTagAdaptor. SelectedTags();
        var groupTags = groupTagAdaptor. SelectedTags();
        // The name is trimmed, and Query and WhyTags are always stored empty here; the filter
        // returned by Upsert is the one broadcast.
        var filter = _filterService.Upsert(new Filter(
            Name: Name.Trim(),
            Type: FilterType,
            TagId: CategoryTag?.Id,
            Query: string.Empty,
            WhoTags: whoTags,
            WhatTags: whatTags,
            GroupTags: groupTags,
            WhyTags: new List<string>()));

        WeakReferenceMessenger.Default.Send(new FilterAddMessage(new FilterViewModel(filter, FilterType, _dialogService)));
        
        await Dismiss();
    }
    
    protected override void OnNameChangedHandler(string value)
    {
        base.OnNameChangedHandler(value);
        // Re-runs the IsSaveEnabled check so saving follows each name edit.
        SaveCommand.NotifyCanExecuteChanged();
    }
}
