using CommunityToolkit.Mvvm.ComponentModel;
using PrayerJourney.Interfaces;
using PrayerJourney.Models;
using PrayerJourney.Views.Utils;
using Syncfusion.Maui.Core;

namespace PrayerJourney.ViewModels;

/// <summary>
/// A journal entry being written: its text (the add button is enabled once there is some) and its
/// stirring chips.
/// </summary>
public partial class JournalContentViewModel(ITagService tagService) : ObservableObject
{
    private TagChipAdaptor stirringsTagAdaptor;

    [ObservableProperty] private string text = string.Empty;
    [ObservableProperty] private bool isEnabled;

    partial void OnTextChanged(string value) => IsEnabled = !string.IsNullOrEmpty(value);

    public void CreateTagAdaptor(SfChipGroup chipLayout, TagType tagType)
    {
        stirringsTagAdaptor = new TagChipAdaptor(chipLayout, tagService.FindAllByType(tagType));
    }
}
