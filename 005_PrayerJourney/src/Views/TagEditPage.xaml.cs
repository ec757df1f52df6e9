/*
 * Shows the view model's tags in a Syncfusion list grouped by each tag's Type, and toggles a tag's
 * displayed state when it is tapped. An Entry with StyleId "PopupEntry" is caught as it is added
 * so that, when the edit popup opens, its text can be fully selected.
 */
using Syncfusion.Maui.DataSource;
using Syncfusion.Maui.ListView;
using Syncfusion.Maui.Popup;
using PrayerJourney.ViewModels;

namespace PrayerJourney.Views;

public partial class TagEditPage : ContentPage
{
    /// <summary>
    /// Stays null until the ChildAdded handler sees that entry; until then, opening the popup
    /// selects nothing.
    /// </summary>
    private Entry? _popupEntry;

    public TagEditPage(TagsViewModel tagsViewModel)
    {
        InitializeComponent();

        BindingContext = tagsViewModel;

        // Add group descriptor to group records by Type value
        TagsListView.DataSource.GroupDescriptors.Add(new GroupDescriptor()
        {
            PropertyName = "Type",
            KeySelector = obj =>
            {
                var tag = obj as TagViewModel;
                return tag!.Type;
            }
        });

        TagsListView.ItemsSource = tagsViewModel.Tags;
    }


    private void TagsListView_OnItemTapped(System.Object sender, Syncfusion.Maui.ListView.ItemTappedEventArgs e)
    {
        // Taps whose item is not a TagViewModel are ignored.
        if (e.DataItem is TagViewModel selectedItem) {
            (BindingContext as TagsViewModel)?.ToggleDisplayed(selectedItem);
        }
    }

    private void TagEditPopup_OnOpened(object sender, EventArgs e)
    {
        // Select all text.
        if (_popupEntry is not null) {
            // Runs as a queued main-thread call, and selection is applied only if Focus succeeds.
            MainThread.InvokeOnMainThreadAsync(() => {
                if (_popupEntry.Focus()) {
                    _popupEntry.CursorPosition = 0;
                    // A null Text gives length 0; "Morning" would select 7 characters.
                    _popupEntry.SelectionLength = _popupEntry.Text?.Length ?? 0;
                }
            });
        }
    }

    private void Element_OnChildAdded(object? sender, ElementEventArgs e)
    {
        if (e.Element is Entry entry && entry.StyleId == "PopupEntry") {
            _popupEntry = entry;
        }
    }
}
