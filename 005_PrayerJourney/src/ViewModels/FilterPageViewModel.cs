/*
 * Holds the state of the list page that the add and edit list view models build on: the name, the
 * category, the help flag and three chip adaptors. The page's chip groups create those adaptors
 * through CreateTagAdaptor. Save is enabled once the name has non-blank text, and derived classes
 * can override that check. Cancel leaves the page through Dismiss, which derived classes can also
 * call. ShowSheet opens a help sheet over HostPage.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using PrayerJourney.Helpers;
using PrayerJourney.Interfaces;
using PrayerJourney.Misc;
using PrayerJourney.Models;
using PrayerJourney.Views;
using PrayerJourney.Views.Utils;
using Syncfusion.Maui.Core;

namespace PrayerJourney.ViewModels;

/// <summary>
/// The list page: a list's name, category and who, what and group tags. The add and edit view models
/// set SaveCommand.
/// </summary>
public partial class FilterPageViewModel : ObservableObject
{
    private readonly ITagService _tagService;
    protected readonly IFilterService _filterService;
    protected readonly IDialogService _dialogService;

    /// <summary>
    /// Each adaptor stays null until CreateTagAdaptor is called with its type.
    /// </summary>
    protected TagChipAdaptor whoTagAdaptor;
    protected TagChipAdaptor whatTagAdaptor;
    protected TagChipAdaptor groupTagAdaptor;

    [ObservableProperty] private ContentPage hostPage;
    [ObservableProperty] private string name = string.Empty;
    [ObservableProperty] private Tag? categoryTag;
    [ObservableProperty] private bool isSaveEnabled;
    [ObservableProperty] private string title = string.Empty;
    [ObservableProperty] private bool displayHelp;
    [ObservableProperty] private IRelayCommand saveCommand;

    public FilterPageViewModel(ITagService tagService, IFilterService filterService, IDialogService dialogService, IPreferenceService preferenceService)
    {
        _tagService = tagService;
        _filterService = filterService;
        _dialogService = dialogService;
        CategoryTags = _tagService.FindAllByType(TagType.Category);
        // Help is shown by default when the preference has never been stored.
        DisplayHelp = preferenceService.GetBoolPreference(PreferenceIdentifiers.DISPLAY_HELP, true);
    }

    public IEnumerable<Tag> CategoryTags { get; }

    public FilterType FilterType { get; set; }

    public void CreateTagAdaptor(SfChipGroup chipLayout, TagType tagType)
    {
        var adaptor = new TagChipAdaptor(chipLayout, _tagService.FindAllByType(tagType));
        // Any other tag type still builds an adaptor here, but no reference to it is kept.
        switch (tagType)
        {
            case TagType.Who:
                whoTagAdaptor = adaptor;
                break;
            case TagType.What:
                whatTagAdaptor = adaptor;
                break;
            case TagType.Group:
                groupTagAdaptor = adaptor;
                break;
        }
    }

    /// <summary>
    /// The generated change hook forwards to a virtual method, so derived view models can change
    /// when saving is allowed.
    /// </summary>
    partial void OnNameChanged(string value) => OnNameChangedHandler(value);

    /// <summary>
    /// A list can be saved once it has a name.
    /// </summary>
    protected virtual void OnNameChangedHandler(string value)
    {
        // For example, "  " disables Save and " Home" enables it.
        IsSaveEnabled = !string.IsNullOrWhiteSpace(value);
    }

    protected async Task Dismiss()
    {
        await Shell.Current.GoToAsync("..");
    }

    [RelayCommand]
    private async Task Cancel()
    {
        await Dismiss();
    }

    [RelayCommand]
    private async Task ShowSheet(InfoParameters infoParameters)
    {
        // With no host page the sheet has nothing to open over, so the command only logs and
        // returns.
        if (HostPage == null) { Console.WriteLine("🚫 HostPage not set."); return; }

        await BottomSheetLauncher.ShowAsync(new InfoSheet(infoParameters.Title, infoParameters.Text), HostPage, 0.45);
    }
}
