/*
 * Edits the tags of one type in memory and stores them only on Save. Setting TagTypeString parses
 * the type and reloads Tags from the tag service. Every change to Tags updates the empty-list flag
 * and is forwarded through the popup's static event. AddOrUpdateTag takes the tag the popup
 * returns, sets its trimmed text and appends it if it is not yet in Tags.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using PrayerJourney.Interfaces;
using PrayerJourney.Messages;
using PrayerJourney.Models;

namespace PrayerJourney.ViewModels;

/// <summary>
/// The tag editor: the tags of one type (TagTypeString: "Who", "What" or "Group"), shown or hidden as
/// chips, added or renamed through the popup. Save stores them and tells the chips to reload.
/// </summary>
public partial class TagsViewModel : ObservableObject
{
    private readonly ITagService _tagService;
    private TagType tagType;

    [ObservableProperty] private bool isPopupOpen;
    [ObservableProperty] private bool isTagListEmpty = true;
    [ObservableProperty] private string noTagLabelMsg = string.Empty;
    [ObservableProperty] private string noTagButtonMsg = string.Empty;

    public TagsViewModel(ITagService tagService)
    {
        _tagService = tagService;
        // The popup view model is given the same Tags collection that this view model shows.
        PopupViewModel = new PopupViewModel(Tags);
        // The event is static, so a subscriber hears collection changes from every TagsViewModel
        // instance.
        Tags.CollectionChanged += (sender, e) =>
        {
            IsTagListEmpty = Tags.Count == 0;
            PopupViewModel.RaiseAddedOrRemovedTag(sender, e);
        };
    }

    public ObservableCollection<TagViewModel> Tags { get; } = [];

    public PopupViewModel PopupViewModel { get; }

    public string TagTypeString
    {
        get => tagType.ToString();
        set
        {
            // Enum.Parse throws for a string that names no TagType. For example, "Who" gives the
            // label "There are no Who tags yet."
            tagType = Enum.Parse<TagType>(value);
            NoTagLabelMsg = $"There are no {value} tags yet.";
            NoTagButtonMsg = $"Add a {value} tag";
            // Clear raises a Reset and each Add raises its own change, so IsTagListEmpty ends true
            // only when the service returns no tags.
            Tags.Clear();
            foreach (var tag in _tagService.FindAllByType(tagType))
            {
                Tags.Add(new TagViewModel(tag.Id, tag.Text, tag.Displayed, tagType, tag.UserDefined));
            }
        }
    }

    public void ToggleDisplayed(TagViewModel tag) => tag.Displayed = !tag.Displayed;

    /// <summary>
    /// Opens the popup for a new tag (no tag given) or to rename the given one.
    /// </summary>
    [RelayCommand]
    private void ShowAddOrEditPopup(TagViewModel? tag)
    {
        PopupViewModel.Initialize(tag);
        IsPopupOpen = true;
    }

    [RelayCommand]
    private void CancelPopupChanges() => ClosePopup();

    [RelayCommand]
    private void AddOrUpdateTag()
    {
        var tag = PopupViewModel.GetOrCreateTag(tagType);
        tag.Text = PopupViewModel.EditedText.Trim();
        // Contains compares references, so a renamed tag that is already listed is not added a
        // second time.
        if (!Tags.Contains(tag))
        {
            Tags.Add(tag);
        }
        ClosePopup();
    }

    private void ClosePopup()
    {
        IsPopupOpen = false;
        // Raised on every close, whether the popup was cancelled or confirmed.
        PopupViewModel.RaiseCloseAddOrUpdateTag(this);
    }

    [RelayCommand]
    private async Task SaveTags()
    {
        foreach (var tag in Tags)
        {
            // Each row becomes a new Tag carrying the view model's id and Displayed value; nothing
            // here deletes a tag.
            _tagService.Upsert(new Tag(tagType, tag.Text, tag.UserDefined) { Id = tag.Id, Displayed = tag.Displayed });
        }
        // Sent after every tag is stored, so receivers reload the saved values.
        WeakReferenceMessenger.Default.Send(new TagsEditMessage(tagType));
        await Shell.Current.Navigation.PopAsync();
    }

    [RelayCommand]
    private async Task CancelChanges()
    {
        // Leaves the page without storing anything, which discards the in-memory edits.
        await Shell.Current.Navigation.PopAsync();
    }
}
