/*
 * Code-behind that passes list selection changes to the view model and shows a help popup when no
 * prayers exist. On appearing it refreshes data, restores the filter selection and subscribes to
 * selection changes. It unsubscribes on disappearing, and a toggle saves the opt-out in
 * Preferences.
 */
using PrayerJourney.ViewModels;
using Syncfusion.Maui.Buttons;

namespace PrayerJourney.Views;

public partial class ReflectPage : ContentPage
{
    private readonly ReflectViewModel reflectViewModel;
    private const string DoNotShowEmptyReflectListHelpAgain = nameof(DoNotShowEmptyReflectListHelpAgain);

    public ReflectPage(ReflectViewModel vm)
        : this()
    {
        BindingContext = vm;
        reflectViewModel = vm;
    }

    void SelectableItemsView_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        reflectViewModel.OnSelectionChanged(e);
    }

    void SfListView_OnSelectionChanged(object sender, Syncfusion.Maui.ListView.ItemSelectionChangedEventArgs e)
  {
      // Deselected filters are unmarked first, then each added filter is marked and passed to the
      // view model.
      if (e.RemovedItems != null)
          foreach (var removedItem in e.RemovedItems.Cast<FilterViewModel>())
              removedItem.IsSelected = false;

      if (e.AddedItems != null)
          foreach (var addedItem in e.AddedItems.Cast<FilterViewModel>())
          {
              addedItem.IsSelected = true;
              reflectViewModel.OnSfListViewItemSelected(addedItem);
          }
  }

    protected override void OnAppearing()
    {
        this.ReflectFilterSfListView.SelectedItem = reflectViewModel.RefreshData();
        // The handler is attached only after the selection is restored.
        this.ReflectFilterSfListView.SelectionChanged += SfListView_OnSelectionChanged;
        CheckAndShowEmptyReflectListPopup();
    }

    protected override void OnDisappearing()
    {
        // Detaching pairs with OnAppearing so repeated visits don't stack handlers.
        this.ReflectFilterSfListView.SelectionChanged -= SfListView_OnSelectionChanged;
    }

    void CheckAndShowEmptyReflectListPopup()
    {
        // The opt-out preference defaults to false, so the popup shows until the user opts out.
        if (!reflectViewModel.PrayersAvailable && !Preferences.Get(DoNotShowEmptyReflectListHelpAgain, false))
           this.EmptyReflectListPopup.Show(false);
    }

    void ToggleButton_OnStateChanged(object sender, StateChangedEventArgs e)
    {
        // A null checked state is saved as false.
        Preferences.Set(DoNotShowEmptyReflectListHelpAgain, e.IsChecked ?? default);
    }
}
