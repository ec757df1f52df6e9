/*
 * Pairs a fixed group name with the caller's tag collection, for grouped display.
 */
using System.Collections.ObjectModel;

namespace PrayerJourney.ViewModels;

public class TagGroupViewModel
{
    public string GroupName { get; }
    public ObservableCollection<TagViewModel> Tags { get; }

    public TagGroupViewModel(string groupName, ObservableCollection<TagViewModel> tags)
    {
        GroupName = groupName;
        Tags = tags;
    }
}
