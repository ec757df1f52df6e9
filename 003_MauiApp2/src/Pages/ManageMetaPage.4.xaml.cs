using CommunityToolkit.Maui.Behaviors;
using MauiApp2.Models;
using MauiApp2.PageModels;

namespace MauiApp2.Pages;

public partial class ManageMetaPage : ContentPage
{
    public ManageMetaPage()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Looks up the page's own resources first, then the application's, so a page-level entry
    /// overrides an app-wide one with the same key; returns null when neither has it.
    /// </summary>
    private object? FindResource(string key)
    {
        if (Resources.TryGetValue(key, out object? value))
            return value;

        if (Application.Current?.Resources.TryGetValue(key, out value) == true)
            return value;

        return null;
    }

    /// <summary>
    /// The factory runs once per row, so each row gets its own controls, behavior and bindings.
    /// </summary>
    private DataTemplate LoadDataTemplate()
    {
        return new DataTemplate(() =>
        {
            // ColumnSpacing unboxes to double, so "LayoutSpacing" must exist and hold a double or
            // creating a row throws.
            Grid grid = new Grid
            {
                ColumnDefinitions = new ColumnDefinitionCollection(new ColumnDefinition(new GridLength(4, GridUnitType.Star)), new ColumnDefinition(new GridLength(3, GridUnitType.Star)), new ColumnDefinition(new GridLength(30)), new ColumnDefinition(GridLength.Auto)),
                ColumnSpacing = (double)FindResource("LayoutSpacing")!
            };

            Entry titleEntry = new Entry();
            titleEntry.SetBinding(Entry.TextProperty, new Binding(nameof(Category.Title)));
            titleEntry.SetBinding(SemanticProperties.DescriptionProperty, new Binding(nameof(Category.Title)));
            Grid.SetColumn(titleEntry, 0);

            Entry colorEntry = new Entry
            {
                StyleId = "ColorEntry"
            };
            colorEntry.SetBinding(Entry.TextProperty, new Binding(nameof(Category.Color)));
            colorEntry.SetBinding(SemanticProperties.DescriptionProperty, new Binding(nameof(Category.Title), stringFormat: "{0} Color"));
            SemanticProperties.SetHint(colorEntry, "Category color in HEX format");
            Grid.SetColumn(colorEntry, 1);

            // Accepts only "#" plus 3 or 6 hex digits, e.g. "#F0A" or "#FF00AA"; an 8-digit
            // "#80FF00AA" is flagged invalid. Checked on losing focus, not on each keystroke.
            TextValidationBehavior colorValidationBehavior = new TextValidationBehavior()
            {
                InvalidStyle = FindResource("InvalidEntryStyle") as Style,
                Flags = ValidationFlags.ValidateOnUnfocusing,
                RegexPattern = @"^#(?:[0-9a-fA-F]{3}){1,2}$"
            };

            colorEntry.Behaviors.Add(colorValidationBehavior);

            BoxView categoryColorBoxView = new BoxView
            {
                HeightRequest = 30,
                WidthRequest = 30,
                VerticalOptions = LayoutOptions.Center
            };
            // The swatch binds to the entry's live text rather than Category.Color, so it follows
            // what is typed.
            categoryColorBoxView.SetBinding(BoxView.ColorProperty, new Binding(nameof(Entry.Text), source: colorEntry));
            Grid.SetColumn(categoryColorBoxView, 2);
            SemanticProperties.SetHeadingLevel(categoryColorBoxView, SemanticHeadingLevel.None);

            Button deleteCategoryButton = new Button
            {
                ImageSource = FindResource("IconDelete") as ImageSource,
                Background = Brush.Transparent
            };
            // The row's binding context is a Category, so the command is found on the nearest
            // ancestor whose context is a ManageMetaPageModel; the row's Category is passed as the
            // parameter.
            deleteCategoryButton.SetBinding(Button.CommandProperty,
                new Binding(nameof(ManageMetaPageModel.DeleteCategoryCommand),
                    source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(ManageMetaPageModel))));
            deleteCategoryButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
            Grid.SetColumn(deleteCategoryButton, 3);
            deleteCategoryButton.SetBinding(SemanticProperties.DescriptionProperty, new Binding(nameof(Category.Title), stringFormat: "Delete {0} Category"));

            grid.Children.Add(titleEntry);
            grid.Children.Add(colorEntry);
            grid.Children.Add(categoryColorBoxView);
            grid.Children.Add(deleteCategoryButton);

            return grid;
        });
    }
}
