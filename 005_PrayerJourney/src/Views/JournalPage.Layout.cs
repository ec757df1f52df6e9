/*
 * Builds the journal page's controls in code and binds them by property name to the page's binding
 * context, a JournalPageViewModel. The constructor builds the control tree first and then calls
 * StyleEntryBorders. While building, the answered switch, the editor and the chip group are stored
 * in fields. The handlers later read these to pass the entry text, the answered state and the
 * chosen stirring to the view model.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;
using PrayerJourney.Misc;
using PrayerJourney.ViewModels;
using Syncfusion.Maui.Buttons;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Core.Chips;
using PrayerJourney.ViewModels.PrayerPage;

namespace PrayerJourney.Views;

public partial class JournalPage : ContentPage
{
    public JournalPage()
    {
        InitializeComponent();
        StyleEntryBorders();
    }

    /// <summary>
    /// Looks the key up in the application-wide resources. Callers cast the result to Style or
    /// Color, so the stored value must have that type.
    /// </summary>
    private static object Resource(string key) => Application.Current.Resources[key];

    private void InitializeComponent()
    {
        journalPage = this;
        Shell.SetPresentationMode(this, PresentationMode.Modal);

        var doneButton = new Button
        {
            Text = "Done",
            Style = (Style)Resource("TextButton"),
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Start,
            Margin = new Thickness(0, 0, 0, 10)
        };
        doneButton.SetBinding(Button.CommandProperty, "CancelJournalItemCommand");

        // Prayer card
        var prayerHeader = new Grid
        {
            ColumnDefinitions =
            {
                new ColumnDefinition(new GridLength(0.5, GridUnitType.Star)),
                new ColumnDefinition(new GridLength(0.5, GridUnitType.Star))
            },
            HeightRequest = 44,
            BackgroundColor = Colors.Transparent
        };

        var prayerLabel = new Label
        {
            Text = "Prayer",
            FontAttributes = FontAttributes.Bold,
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Start
        };
        Grid.SetColumn(prayerLabel, 0);
        prayerHeader.Children.Add(prayerLabel);

        var editButton = new Button
        {
            Text = "Edit",
            Style = (Style)Resource("TextButton"),
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.End
        };
        Grid.SetColumn(editButton, 1);
        editButton.SetBinding(Button.CommandProperty, "EditPrayerCommand");
        prayerHeader.Children.Add(editButton);

        var prayerTextLabel = new Label
        {
            Style = (Style)Resource("LabelItem"),
            LineHeight = 1.25
        };
        prayerTextLabel.SetBinding(Label.TextProperty, "Text");

        var prayerFooter = new Grid
        {
            ColumnDefinitions =
            {
                new ColumnDefinition(new GridLength(0.5, GridUnitType.Star)),
                new ColumnDefinition(new GridLength(0.5, GridUnitType.Star))
            },
            RowDefinitions =
            {
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto)
            },
            Padding = new Thickness(0, 10, 0, 10)
        };

        var categoryLabel = new Label { Style = (Style)Resource("LabelItemFooter") };
        categoryLabel.SetBinding(Label.TextProperty, "Category");
        Grid.SetRow(categoryLabel, 0);
        Grid.SetColumn(categoryLabel, 0);
        prayerFooter.Children.Add(categoryLabel);

        var dateLabel = new Label
        {
            Style = (Style)Resource("LabelItemFooter"),
            HorizontalOptions = LayoutOptions.End
        };
        dateLabel.SetBinding(Label.TextProperty, "PrayerDate");
        Grid.SetRow(dateLabel, 0);
        Grid.SetColumn(dateLabel, 1);
        prayerFooter.Children.Add(dateLabel);

        var tagsLabel = new Label
        {
            Style = (Style)Resource("LabelItemFooter"),
            Margin = new Thickness(0, 10, 0, 0)
        };
        tagsLabel.SetBinding(Label.TextProperty, "Tags");
        Grid.SetRow(tagsLabel, 1);
        Grid.SetColumnSpan(tagsLabel, 2);
        prayerFooter.Children.Add(tagsLabel);

        var prayerStack = new StackLayout();
        prayerStack.Children.Add(prayerHeader);
        prayerStack.Children.Add(prayerTextLabel);
        prayerStack.Children.Add(prayerFooter);

        var prayerBorder = new Border
        {
            Style = (Style)Resource("BorderItem"),
            Content = prayerStack
        };

        // Answered card
        var answeredLabel = new Label
        {
            Text = "Prayer answered",
            FontAttributes = FontAttributes.Bold,
            HorizontalOptions = LayoutOptions.StartAndExpand,
            VerticalOptions = LayoutOptions.Center
        };

        isAnsweredSwitch = new SfSwitch
        {
            HorizontalOptions = LayoutOptions.End,
            Margin = new Thickness(0)
        };
        isAnsweredSwitch.SetBinding(SfSwitch.IsOnProperty, "IsAnswered", BindingMode.TwoWay);

        var answeredStack = new StackLayout { Orientation = StackOrientation.Horizontal };
        answeredStack.Children.Add(answeredLabel);
        answeredStack.Children.Add(isAnsweredSwitch);

        var answeredBorder = new Border
        {
            Style = (Style)Resource("BorderItem"),
            Content = answeredStack
        };

        // New journal entry card
        var journalLabel = new Label
        {
            Text = "Journal",
            FontAttributes = FontAttributes.Bold,
            Margin = new Thickness(0, 10, 0, 10),
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.StartAndExpand
        };

        var helpButton = new Button
        {
            Text = "\uF059",
            FontFamily = "FontIcons",
            TextColor = (Color)Resource("Secondary"),
            VerticalOptions = LayoutOptions.Start,
            HorizontalOptions = LayoutOptions.End,
            Margin = new Thickness(0, 0, 0, 0),
            Padding = new Thickness(20, 0, 0, 0),
            CommandParameter = new InfoParameters
            {
                Title = "Journal Your Prayer",
                Text = "Journal your thoughts and feelings related to this prayer. What is God doing? Tag your current feeling: Happy, content, or maybe a little concerned. Tags help track your emotions over time."
            }
        };
        helpButton.SetBinding(VisualElement.IsVisibleProperty, "DisplayHelp");
        helpButton.SetBinding(Button.CommandProperty, "ShowSheetCommand");

        var journalHeader = new HorizontalStackLayout { HorizontalOptions = LayoutOptions.FillAndExpand };
        journalHeader.Children.Add(journalLabel);
        journalHeader.Children.Add(helpButton);

        var entryGrid = new Grid
        {
            ColumnDefinitions =
            {
                new ColumnDefinition(new GridLength(0.85, GridUnitType.Star)),
                new ColumnDefinition(new GridLength(0.15, GridUnitType.Star))
            },
            Margin = new Thickness(0, 0, 0, 15)
        };

        JournalEditor = new Editor
        {
            Placeholder = "Journal This Prayer"
        };
        JournalEditor.SetBinding(Editor.TextProperty, "JournalEntryText");
        JournalEditor.SetAppThemeColor(Editor.PlaceholderColorProperty, (Color)Resource("Gray300"), (Color)Resource("Gray300"));
        JournalEditor.SetAppThemeColor(VisualElement.BackgroundColorProperty, (Color)Resource("SurfaceColorLT"), (Color)Resource("SurfaceColorDK"));
        JournalEditor.Style = (Style)Resource("EditorItem");
        JournalEditor.AutoSize = EditorAutoSizeOption.TextChanges;
        JournalEditor.IsTextPredictionEnabled = true;
        JournalEditor.IsReadOnly = false;
        JournalEditor.VerticalOptions = LayoutOptions.Center;
        Grid.SetColumn(JournalEditor, 0);
        entryGrid.Children.Add(JournalEditor);

        var newJournalButton = new SfButton();
        newJournalButton.Clicked += NewJournalButtonClicked;
        newJournalButton.SetBinding(VisualElement.IsEnabledProperty, "IsNewJournalButtonEnabled");
        Grid.SetColumn(newJournalButton, 1);
        newJournalButton.VerticalOptions = LayoutOptions.Start;
        newJournalButton.HorizontalOptions = LayoutOptions.End;
        newJournalButton.Style = (Style)Resource("JournalButtonStyle");
        newJournalButton.Margin = new Thickness(0, 0, 0, 5);
        entryGrid.Children.Add(newJournalButton);

        NewJournalStirringsChipLayout = new SfChipGroup
        {
            Style = (Style)Resource("ChipStyle")
        };
        NewJournalStirringsChipLayout.SelectionChanged += ChipLayout_SelectionChanged;
        NewJournalStirringsChipLayout.ChipType = SfChipsType.Choice;
        NewJournalStirringsChipLayout.DisplayMemberPath = "Text";
        NewJournalStirringsChipLayout.Padding = new Thickness(0, 0, 0, 10);

        var newJournalStack = new StackLayout();
        newJournalStack.Children.Add(journalHeader);
        newJournalStack.Children.Add(entryGrid);
        newJournalStack.Children.Add(NewJournalStirringsChipLayout);

        var newJournalBorder = new Border
        {
            Style = (Style)Resource("BorderItem"),
            VerticalOptions = LayoutOptions.Start,
            Content = newJournalStack
        };

        // Earlier journal entries
        var journalList = new CollectionView
        {
            VerticalOptions = LayoutOptions.StartAndExpand,
            HorizontalScrollBarVisibility = ScrollBarVisibility.Never,
            VerticalScrollBarVisibility = ScrollBarVisibility.Always,
            ItemsLayout = new LinearItemsLayout(ItemsLayoutOrientation.Vertical) { ItemSpacing = 10 },
            ItemTemplate = new DataTemplate(CreateJournalItemView)
        };
        journalList.SetBinding(ItemsView.ItemsSourceProperty, "JournalViewModels");

        var journalListStack = new StackLayout();
        journalListStack.Children.Add(journalList);

        var journalStack = new StackLayout();
        journalStack.Children.Add(newJournalBorder);
        journalStack.Children.Add(journalListStack);

        var contentStack = new VerticalStackLayout();
        contentStack.Children.Add(prayerBorder);
        contentStack.Children.Add(answeredBorder);
        contentStack.Children.Add(journalStack);

        var scrollView = new ScrollView
        {
            Padding = new Thickness(5, 0, 5, 0),
            HorizontalScrollBarVisibility = ScrollBarVisibility.Never,
            VerticalOptions = LayoutOptions.FillAndExpand,
            Content = contentStack
        };

        var rootStack = new StackLayout
        {
            VerticalOptions = LayoutOptions.FillAndExpand,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            BackgroundColor = Colors.Transparent,
            Margin = new Thickness(5, 0, 5, 0)
        };
        rootStack.Children.Add(doneButton);
        rootStack.Children.Add(scrollView);

        var rootGrid = new Grid();
        rootGrid.Children.Add(rootStack);

        Content = rootGrid;
    }

    // This method gets called when we go to 'Add Journal Entry' for a prayer
    public void NewJournalItemButtonClicked(object sender, EventArgs e)
    {
        // Get the new journal entry from the editor and create a new journal object to store in Realm DB
        var newJournalText = JournalEditor.Text;

        // Call the ViewModel method to create a new journal entry
        var viewModel = (JournalPageViewModel)BindingContext;

        // Create a new journal entry and associate it with the prayer
        viewModel.AddNewJournalItem(newJournalText,
             (bool)isAnsweredSwitch.IsOn, NewJournalStirringsChipLayout.SelectedItem as ChipViewModel);
    }

    public void SetTags(IList<ChipViewModel> stirrings)
    {
        // When a journal item is loaded, it will show chips selected for any stiring, or none
        foreach (var stirring in stirrings)
        {
            // Matching by Text maps each stirring onto the chip group's own item. If texts repeat,
            // the first match wins.
            var chip = NewJournalStirringsChipLayout.Items.Where(s => s.Text == stirring.Text).FirstOrDefault();
            NewJournalStirringsChipLayout.SelectedChips.Add(chip);
        }
    }

    public void StirringChipLayout_SelectionChanged(object sender, Syncfusion.Maui.Core.Chips.SelectionChangedEventArgs e)
    {
        // Create an instance of the ChipViewModel
        ChipViewModel selectedChipViewModel;

        if (e.Parameter != null)
        {
            // Handle the case where a chip is selected
            selectedChipViewModel = e.Parameter as ChipViewModel;
        }
        else
        {
            // Handle the case where no chip is selected
            NewJournalStirringsChipLayout.SelectionChanged -= ChipLayout_SelectionChanged;
            // ChipLayout_SelectionChanged is detached while the removed chips are cleared, so any
            // selection event raised here does not reach it. It is attached again afterwards.
            foreach (ChipViewModel chip in e.RemovedItems)
            {
                chip.IsSelected = false;
            }

            NewJournalStirringsChipLayout.SelectionChanged += ChipLayout_SelectionChanged;
            selectedChipViewModel = null;
        }

        // Remember the user's selection 
        NewJournalStirringsChipLayout.SelectedItem = selectedChipViewModel;

        // Update view model with selected chip
        var viewModel = BindingContext as JournalPageViewModel;
        // If the binding context is not a JournalPageViewModel, the chip group still records the
        // selection but no view model is told.
        viewModel?.SetSelectedStirring(selectedChipViewModel);
    }

    protected override void OnNavigatedFrom(NavigatedFromEventArgs args)
    {
        base.OnNavigatedFrom(args);
    }
}
