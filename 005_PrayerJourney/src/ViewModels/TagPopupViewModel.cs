/*
 * Validates the text of a tag being added or edited in a popup, checked against a shared tag
 * collection. Initialize sets the mode and the tag being edited. After that, every change to
 * EditedText runs validation again, and validation sets the duplicate, empty, error and IsValid
 * flags. GetOrCreateTag then returns either the edited tag or a new tag.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using PrayerJourney.Models;

namespace PrayerJourney.ViewModels;

public partial class TagPopupViewModel : ObservableObject
{
    /// <summary>
    /// Read only for duplicate checks; never changed here.
    /// </summary>
    private readonly ObservableCollection<TagViewModel> _tags;

    public TagPopupViewModel(ObservableCollection<TagViewModel> tags)
    {
        _tags = tags;
    }

    private TagViewModel? CurrentTag { get; set; }

    [ObservableProperty] private string editedText;
    [ObservableProperty] private bool isDuplicate;
    [ObservableProperty] private bool isTagTextEmpty;
    [ObservableProperty] private bool isEditMode;
    [ObservableProperty] private bool isValid;
    [ObservableProperty] private string popupErrorMessage;

    partial void OnEditedTextChanged(string value)
    {
        ValidateTagText(value);
    }

    public void Initialize(TagViewModel? tag = null)
    {
        IsEditMode = tag is not null;
        CurrentTag = tag;
        EditedText = tag?.Text ?? string.Empty;

        // Explicit call needed: the generated setter skips OnEditedTextChanged when the text is
        // unchanged, but CurrentTag may differ.
        ValidateTagText(EditedText);
    }

    private void ValidateTagText(string text)
    {
        IsTagTextEmpty = string.IsNullOrWhiteSpace(text);
        // Skips the tag being edited by Id, so renaming "Family" to "family" passes, while adding
        // "family" fails. Text is not trimmed, so " Family" does not match "Family".
        IsDuplicate = _tags.Any(t => t.Id != CurrentTag?.Id && t.Text.Equals(text, StringComparison.OrdinalIgnoreCase));

        // The duplicate check comes first, so its message wins even when the text is also blank.
        if (IsDuplicate)
        {
            PopupErrorMessage = "Tag already exists.";
            IsValid = false;
            return;
        }

        if (IsTagTextEmpty)
        {
            IsValid = false;
            return;
        }

        PopupErrorMessage = string.Empty;

        IsValid = true;
    }

    /// <summary>
    /// An edited tag is returned as it is; EditedText is not written onto it here.
    /// </summary>
    public TagViewModel GetOrCreateTag(TagType tagType)
    {
        return CurrentTag ??
               new TagViewModel(Guid.NewGuid().ToString(), EditedText, true, tagType, true);
    }
}
