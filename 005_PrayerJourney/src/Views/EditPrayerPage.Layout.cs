/*
 * Builds the modal edit-prayer page in code and binds each control by property name to whatever
 * object is set as BindingContext. InitializeComponent puts the header buttons, prayer editor,
 * type picker, reminder row, three tag chip groups and a delete button into a scrolling stack. The
 * helpers build the help buttons, chip groups and tag sections, and GetResource fetches styles and
 * colors from application resources.
 */
using PrayerJourney.Misc;
using PrayerJourney.ViewModels;

namespace PrayerJourney.Views;

public partial class EditPrayerPage : ContentPage
{
	private Editor PrayerTextEditor;
	private Picker PrayerCategories;
	private Syncfusion.Maui.Core.SfChipGroup WhoChipLayout;
	private Syncfusion.Maui.Core.SfChipGroup WhatChipLayout;
	private Syncfusion.Maui.Core.SfChipGroup GroupChipLayout;

	public EditPrayerPage(EditPrayerViewModel viewModel)
		: this(viewModel, null!)
	{
        BindingContext = viewModel;

		// Selecting index 0 needs InitializeComponent to have assigned the three chip fields
		// first; otherwise these lines throw NullReferenceException.
		WhoChipLayout.SelectedIndex = 0;
        WhatChipLayout.SelectedIndex = 0;
        GroupChipLayout.SelectedIndex = 0;
    }

	private void InitializeComponent()
	{
		Shell.SetPresentationMode(this, PresentationMode.Modal);

		var header = new Grid
		{
			RowDefinitions = { new RowDefinition(GridLength.Star) },
			ColumnDefinitions =
			{
				new ColumnDefinition(new GridLength(0.5, GridUnitType.Star)),
				new ColumnDefinition(new GridLength(0.5, GridUnitType.Star))
			},
			HeightRequest = 55,
			Margin = new Thickness(0, 0, 10, 0)
		};

		var cancelButton = new Button
		{
			Text = "Cancel",
			Style = GetResource<Style>("TextButton"),
			VerticalOptions = LayoutOptions.Start,
			HorizontalOptions = LayoutOptions.Start
		};
		cancelButton.SetBinding(Button.CommandProperty, "CancelUpdatePrayerCommand");
		header.Add(cancelButton, 0, 0);

		var saveButton = new Button
		{
			Text = "Save",
			Style = GetResource<Style>("TextButton"),
			VerticalOptions = LayoutOptions.Start,
			HorizontalOptions = LayoutOptions.End
		};
		saveButton.SetBinding(Button.CommandProperty, "UpdatePrayerCommand");
		saveButton.SetBinding(VisualElement.IsEnabledProperty, "IsSaveEnabled");
		header.Add(saveButton, 1, 0);

		var titleRow = new HorizontalStackLayout { HorizontalOptions = LayoutOptions.Fill };
		titleRow.Add(new Label
		{
			Text = "Edit a prayer",
			FontAttributes = FontAttributes.Bold,
			Margin = new Thickness(0, 0, 0, 10),
			HorizontalOptions = LayoutOptions.Start
		});
		var prayerHelpButton = CreateHelpButton(
			"Enter Prayer and Prayer Type",
			"Enter your prayer, be as specific or general as you like. \n\nSelect from one of the prayer types to help organize your prayers and create personalized lists.");
		prayerHelpButton.HorizontalOptions = LayoutOptions.End;
		titleRow.Add(prayerHelpButton);

		PrayerTextEditor = new Editor
		{
			Style = GetResource<Style>("EditorItem"),
			Placeholder = "Enter your prayer here",
			AutoSize = EditorAutoSizeOption.TextChanges
		};
		PrayerTextEditor.SetBinding(Editor.TextProperty, "Text");

		PrayerCategories = new Picker
		{
			Title = "Select Prayer Type",
			FontAutoScalingEnabled = false,
			ItemDisplayBinding = new Binding("Text"),
			HorizontalOptions = LayoutOptions.Fill,
			Margin = new Thickness(0, 0, 10, 10)
		};
		PrayerCategories.SetBinding(Picker.SelectedItemProperty, "CategoryTag");

		var prayerContent = new StackLayout();
		prayerContent.Add(titleRow);
		prayerContent.Add(PrayerTextEditor);
		prayerContent.Add(PrayerCategories);
		var prayerBorder = new Border
		{
			Style = GetResource<Style>("BorderItem"),
			Content = prayerContent
		};

		var reminderGrid = new Grid
		{
			RowDefinitions = { new RowDefinition(GridLength.Star) },
			ColumnDefinitions =
			{
				new ColumnDefinition(GridLength.Auto),
				new ColumnDefinition(GridLength.Auto),
				new ColumnDefinition(GridLength.Star)
			},
			HorizontalOptions = LayoutOptions.Fill
		};
		reminderGrid.Add(new Label
		{
			Text = "Reminder",
			Margin = new Thickness(0, 0, 0, 10),
			VerticalOptions = LayoutOptions.Center,
			HorizontalTextAlignment = TextAlignment.Start,
			FontAttributes = FontAttributes.Bold
		}, 0, 0);

		var reminderButton = new Button
		{
			Margin = new Thickness(10, -9, 0, 0),
			TextColor = GetResource<Color>("Secondary"),
			HorizontalOptions = LayoutOptions.End,
			IsVisible = true
		};
		reminderButton.SetBinding(Button.TextProperty, "ReminderDisplayText");
		reminderButton.SetBinding(Button.CommandProperty, "EditReminderCommand");
		reminderGrid.Add(reminderButton, 1, 0);

		var deleteReminderButton = new Button
		{
			Text = "\uF014",
			Style = GetResource<Style>("FilterButton"),
			Padding = new Thickness(0, 0, -20, 10),
			HorizontalOptions = LayoutOptions.End
		};
		deleteReminderButton.SetBinding(VisualElement.IsVisibleProperty, "HasReminder");
		deleteReminderButton.SetBinding(Button.CommandProperty, "DeleteReminderCommand");
		reminderGrid.Add(deleteReminderButton, 2, 0);

		var reminderBorder = new Border
		{
			Style = GetResource<Style>("BorderItem"),
			Content = reminderGrid
		};

		WhoChipLayout = CreateChipGroup();
		var whoHelpButton = CreateHelpButton(
			"Who are you praying for?",
			"These tags help you easily create focused prayer lists in the Pray and Reflect sections. These lists can be a powerful way to support your loved ones and see God working in their lives.");
		whoHelpButton.VerticalOptions = LayoutOptions.Center;
		var whoBorder = CreateTagSection(
			new Label
			{
				Text = "Who is your prayer for",
				Margin = new Thickness(0, 0, 0, 10),
				FontAttributes = FontAttributes.Bold,
				VerticalOptions = LayoutOptions.Center
			},
			whoHelpButton,
			"Who",
			WhoChipLayout);

		WhatChipLayout = CreateChipGroup();
		var whatBorder = CreateTagSection(
			CreateWrappingTitle("What is your prayer about"),
			CreateHelpButton(
				"What are you praying about?",
				"Tag your prayers to describe what they are concerning (e.g., health, finances, work). These tags help categorize your prayers and create focused lists for prayer and reflection later."),
			"What",
			WhatChipLayout);

		GroupChipLayout = CreateChipGroup();
		var groupBorder = CreateTagSection(
			CreateWrappingTitle("Select a Prayer Group"),
			CreateHelpButton(
				"Prayer Groups",
				"Create and manage prayer groups like 'Ladies Prayer Group' or 'Men’s Breakfast.' Add tags to your prayers to organize them by group. You can show or hide your groups anytime. In the future, you’ll also be able to share prayers with your group through email, printouts, and more."),
			"Group",
			GroupChipLayout);

		var deletePrayerButton = new Syncfusion.Maui.Buttons.SfButton
		{
			Text = "Delete Prayer",
			Style = GetResource<Style>("ButtonStyle"),
			Background = Brush.Transparent,
			HorizontalOptions = LayoutOptions.Center
		};
		deletePrayerButton.SetAppThemeColor(
			Syncfusion.Maui.Buttons.SfButton.TextColorProperty,
			GetResource<Color>("Primary"),
			GetResource<Color>("White"));
		deletePrayerButton.SetBinding(Syncfusion.Maui.Buttons.SfButton.CommandProperty, "DeletePrayerCommand");
		var deleteBorder = new Border
		{
			Style = GetResource<Style>("BorderItem"),
			Padding = new Thickness(0, 10),
			Content = deletePrayerButton
		};

		var sections = new StackLayout();
		sections.Add(prayerBorder);
		sections.Add(reminderBorder);
		sections.Add(whoBorder);
		sections.Add(whatBorder);
		sections.Add(groupBorder);
		sections.Add(deleteBorder);

		var pageLayout = new StackLayout
		{
			VerticalOptions = LayoutOptions.FillAndExpand,
			HorizontalOptions = LayoutOptions.FillAndExpand,
			BackgroundColor = Colors.Transparent,
			Margin = new Thickness(5, 0, 5, 0)
		};
		pageLayout.Add(header);
		pageLayout.Add(sections);

		var scrollView = new ScrollView
		{
			HorizontalScrollBarVisibility = ScrollBarVisibility.Never,
			VerticalOptions = LayoutOptions.Fill,
			Margin = new Thickness(5, 0, 5, 0),
			Content = pageLayout
		};

		var rootGrid = new Grid();
		rootGrid.Add(scrollView);
		Content = rootGrid;
	}

	private Syncfusion.Maui.Core.SfChipGroup CreateChipGroup()
	{
		var chipGroup = new Syncfusion.Maui.Core.SfChipGroup
		{
			Style = GetResource<Style>("ChipStyle"),
			ChipType = Syncfusion.Maui.Core.SfChipsType.Choice,
			DisplayMemberPath = "Text"
		};
		// All three chip groups share this one SelectionChanged handler.
		chipGroup.SelectionChanged += ChipLayout_SelectionChanged;
		return chipGroup;
	}

	private static Label CreateWrappingTitle(string text)
	{
		return new Label
		{
			Text = text,
			FontAttributes = FontAttributes.Bold,
			VerticalOptions = LayoutOptions.Center,
			Margin = new Thickness(0, 0, 0, 10),
			LineBreakMode = LineBreakMode.WordWrap,
			MaxLines = 2
		};
	}

	/// <summary>
	/// The title and text travel as InfoParameters in CommandParameter, so the single
	/// ShowSheetCommand can show different help. The button is visible only while DisplayHelp is
	/// true.
	/// </summary>
	private static Button CreateHelpButton(string title, string text)
	{
		var helpButton = new Button
		{
			Text = "\uF059",
			FontFamily = "FontIcons",
			TextColor = GetResource<Color>("Secondary"),
			Margin = new Thickness(0, -10, 0, 0),
			CommandParameter = new InfoParameters { Title = title, Text = text }
		};
		helpButton.SetBinding(VisualElement.IsVisibleProperty, "DisplayHelp");
		helpButton.SetBinding(Button.CommandProperty, "ShowSheetCommand");
		return helpButton;
	}

	private static Border CreateTagSection(Label titleLabel, Button helpButton, string tagType, Syncfusion.Maui.Core.SfChipGroup chipGroup)
	{
		var headerGrid = new Grid
		{
			RowDefinitions = { new RowDefinition(GridLength.Star) },
			ColumnDefinitions =
			{
				new ColumnDefinition(GridLength.Auto),
				new ColumnDefinition(GridLength.Auto),
				new ColumnDefinition(GridLength.Star)
			},
			HorizontalOptions = LayoutOptions.Fill
		};
		headerGrid.Add(titleLabel, 0, 0);

		helpButton.HorizontalOptions = LayoutOptions.Start;
		headerGrid.Add(helpButton, 1, 0);

		// The tagType string ("Who", "What" or "Group") is the CommandParameter, which lets one
		// EditTagsCommand tell the sections apart.
		var editButton = new Button
		{
			Text = "Edit",
			Margin = new Thickness(0, -10, 0, 0),
			TextColor = GetResource<Color>("Secondary"),
			HorizontalOptions = LayoutOptions.End,
			IsVisible = true,
			CommandParameter = tagType
		};
		editButton.SetBinding(Button.CommandProperty, "EditTagsCommand");
		headerGrid.Add(editButton, 2, 0);

		var sectionGrid = new Grid
		{
			RowDefinitions =
			{
				new RowDefinition(new GridLength(40)),
				new RowDefinition(GridLength.Star)
			},
			Margin = new Thickness(0, 0, 0, 10),
			VerticalOptions = LayoutOptions.Fill
		};
		sectionGrid.Add(headerGrid, 0, 0);
		sectionGrid.Add(chipGroup, 0, 1);
		Grid.SetColumnSpan(chipGroup, 2);

		return new Border
		{
			Style = GetResource<Style>("BorderItem"),
			Margin = new Thickness(0, 0, 0, 25),
			Content = sectionGrid
		};
	}

	/// <summary>
	/// Returns default, which is null for Style and Color, when there is no current application,
	/// the key is missing, or the value has another type.
	/// </summary>
	private static T GetResource<T>(string key)
	{
		var resources = Application.Current?.Resources;
		if (resources != null && resources.TryGetValue(key, out var value) && value is T resource)
			return resource;
		return default;
	}
}
