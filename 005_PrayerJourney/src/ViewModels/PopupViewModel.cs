using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace PrayerJourney.ViewModels;

/// <summary>
/// The tag editor's popup. Its static events tell a page that a tag was added or removed, or that the
/// popup closed.
/// </summary>
public class PopupViewModel(ObservableCollection<TagViewModel> tags) : TagPopupViewModel(tags)
{
    public static event NotifyCollectionChangedEventHandler? AddedOrRemovedTag;
    public static event EventHandler? CloseAddOrUpdateTagCommand;

    public static void RaiseAddedOrRemovedTag(object? sender, NotifyCollectionChangedEventArgs e) => AddedOrRemovedTag?.Invoke(sender, e);

    public static void RaiseCloseAddOrUpdateTag(object? sender) => CloseAddOrUpdateTagCommand?.Invoke(sender, EventArgs.Empty);
}
