/*
 * Feeds tags into a wrapping, filter-style chip group and converts chip selection to and from tag
 * Id lists. The constructor and SyncChips keep ItemsSource a List of Displayed tags, which
 * SetChips relies on when casting it back to tags.
 */
using System.Collections.ObjectModel;
using Microsoft.Maui.Layouts;
using PrayerJourney.Models;
using Syncfusion.Maui.Core;

namespace PrayerJourney.Views.Utils;

public class TagChipAdaptor
{
    private SfChipGroup chipGroup;

    public TagChipAdaptor(SfChipGroup chipGroup, List<Tag> tags)
    {
        this.chipGroup = chipGroup;
        this.chipGroup.ChipType = SfChipsType.Filter;
        this.chipGroup.ItemsSource = tags
            .Where(tag => tag.Displayed)
            .ToList();
        this.chipGroup.ChipLayout = new FlexLayout
        {
            Direction = FlexDirection.Row,
            Wrap = FlexWrap.Wrap
        };
    }

    public List<string> SelectedTags()
    {
        // Any other selection value, including null, yields an empty list.
        if (this.chipGroup.SelectedItem is not ObservableCollection<object> selectedItem) return new List<string>();
        return selectedItem.Select(tag => ((Tag)tag).Id).ToList();
    }

    /// <summary>
    /// Matches by Id and keeps existing order: current [A, B] with incoming [B, C shown, A hidden]
    /// becomes [B, C].
    /// </summary>
    public void SyncChips(List<Tag> tags)
    {
        var currentTags = this.chipGroup.ItemsSource.Cast<Tag>().ToList();
        var tagsToRemove = currentTags
            .Where(tag => !tags.Any(t => t.Id == tag.Id && t.Displayed))
            .ToList();
        foreach (var tag in tagsToRemove) currentTags.Remove(tag);

        var newTags = tags
            .Where(tag => tag.Displayed && !currentTags.Any(t => t.Id == tag.Id))
            .ToList();
        currentTags.AddRange(newTags);

        this.chipGroup.ItemsSource = currentTags;
    }

    public void SetChips(IList<string> selectedTagIds)
    {
        this.UnsetChips();

        var tags = this.chipGroup.ItemsSource;
        // With no chips at all the selection stays null, since UnsetChips already ran; with chips
        // but no matching Ids it becomes an empty collection.
        if (tags.Count > 0)
        {
            var selectedChips = (tags as IEnumerable<Tag>)
                .Where(tag => selectedTagIds.Contains(tag.Id))
                .ToList();
            this.chipGroup.SelectedItem = new ObservableCollection<object>(selectedChips);
        }
    }

    public void UnsetChips()
    {        
        this.chipGroup.SelectedItem = null;
    }
}
