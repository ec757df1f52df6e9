/*
 * Connects the edit-prayer page's controls to its view model. Edits to the category list, label
 * text or minutes slider mark the page unsaved. Toolbar and touch handlers run view model commands
 * only when their CanExecute allows. Handlers reach the view model through MyViewModel, which
 * resolves it from BindingContext on every access. Saving also waits until a priority is picked,
 * and leaving either runs the cancel command or goes back one navigation level.
 */
using Syncfusion.Maui.Inputs;
using PrayerJourney.Misc;
using PrayerJourney.Models;
using PrayerJourney.Services;
using PrayerJourney.ViewModels;
using static System.Formats.Asn1.AsnWriter;

namespace PrayerJourney.Views;

public partial class EditPrayerPage : ContentPage
{
	// The controls these constructors and handlers read; InitializeComponent does not build them.
	private CollectionView CategoryPicker;
	private Entry LabelText;
	private MinutesSlider MinimumMinutesSlider;
	private Grid CategoryGrid;
	private Picker PriorityPicker;

	/// <summary>
	/// A slider that can show its value beside it.
	/// </summary>
	private sealed class MinutesSlider : Slider
	{
		public bool ShowValueLabel { get; set; }
	}

#region Constructors and Destructor
	public EditPrayerPage()
	{
		InitializeComponent();
		// Relies on BindingContext already being an EditPrayerViewModel once InitializeComponent
		// returns; otherwise the cast gives null and reading Categories throws.
		CategoryPicker.ItemsSource = (BindingContext as EditPrayerViewModel)!.Categories;
		CategoryPicker.SelectionChanged += (_, _) => SetUnsaved();
		LabelText.TextChanged += (_, _) => SetUnsaved();
		MinimumMinutesSlider.DragCompleted += (_, _) => SetUnsaved();
		MinimumMinutesSlider.ShowValueLabel = false;
		if (DeviceInfo.Platform == DevicePlatform.iOS)
			CategoryGrid.Margin = new Thickness(0, -8, 0, 0);
	}

	public EditPrayerPage(Prayer prayer, int requestedDays, int minimumDays, double minutes)
	{
		InitializeComponent();
		CategoryPicker.ItemsSource = (BindingContext as EditPrayerViewModel)!.Categories;
		CategoryPicker.SelectionChanged += (_, _) => SetUnsaved();
        LabelText.TextChanged += (_, _) => SetUnsaved();
        MinimumMinutesSlider.DragCompleted += (_, _) => SetUnsaved();
        // Unlike the parameterless constructor, this one shows the slider's value label and leaves
        // CategoryGrid's margin as it is.
        MinimumMinutesSlider.ShowValueLabel = true;
    }
#endregion

#region MVVM
	// Reference to the ViewModel used by this page.
	public EditPrayerViewModel? MyViewModel => ViewModelLocator.EditPrayerViewModel(BindingContext);
#endregion

#region Toolbar Events
	public async void OkToolbarButton_Clicked(object sender, EventArgs e)
	{
		// When cancel cannot execute, the page navigates back itself with the relative route "..".
		if (MyViewModel!.CancelUpdatePrayerCommand.CanExecute(null))
			MyViewModel!.CancelUpdatePrayerCommand.Execute(null);
		else
			await Shell.Current.GoToAsync("..");
	}

	public void SaveToolbarButton_Clicked(object sender, EventArgs e)
	{
		// Make sure we've set the priority before trying to save
		if (PriorityPicker.SelectedIndex > -1 && MyViewModel!.UpdatePrayerCommand.CanExecute(null))
			MyViewModel!.UpdatePrayerCommand.Execute(null);
	}
    #endregion

    #region Touch Events
    private async void HelpButton_Clicked(object sender, EventArgs e)
		=> await MyViewModel!.ShowSheetCommand.ExecuteAsync(EditPrayerViewModel.GetSheetInfo(SheetType.EditPrayerPage));
	#endregion

	#region Private Members

	// Methods which are called when the user makes changes to the page.
	private void DeleteButton_Clicked(object? sender, EventArgs? e)
	{
		if (MyViewModel != null && MyViewModel.DeleteReminderCommand.CanExecute(null))
			MyViewModel.DeleteReminderCommand.Execute(null);
	}

	/// <summary>
	/// Called by all three change handlers; a null view model is skipped rather than throwing.
	/// </summary>
	private void SetUnsaved()
	{
		if (MyViewModel != null)
			MyViewModel.IsSaveEnabled = true;
	}

	private async void OnChangeTime(object? sender, EventArgs? e)
	{
		if (MyViewModel!.EditReminderCommand.CanExecute(null))
			await MyViewModel!.EditReminderCommand.ExecuteAsync(null);
	}
	#endregion
}
