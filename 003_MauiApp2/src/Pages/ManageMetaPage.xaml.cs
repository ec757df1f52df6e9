/*
 * Builds a screen for managing categories and tags entirely in code, binds it to a
 * ManageMetaPageModel, and sends edits back to that model. InitializeComponent sets up page styles
 * and two list sections whose rows come from item templates. Category rows rely only on bindings,
 * while tag rows also wire event handlers on this page. Those handlers find the edited Tag through
 * the sending control's BindingContext, update it and start SaveTagAsync or DeleteTagCommand
 * without awaiting. Dragging one top-level tag row onto another reorders model.Tags, and the order
 * is written to SortOrder after each drop and again when the page disappears.
 */
using System.Collections.Generic;
using CommunityToolkit.Maui.Behaviors;
using MauiApp2.Models;
using MauiApp2.PageModels;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls.Xaml.Internals;
using Microsoft.Maui.Graphics;

namespace MauiApp2.Pages;

public partial class ManageMetaPage : ContentPage
{
    /// <summary>
    /// The binding context is set before drag-drop setup, and InitializeTagDragDrop takes the model
    /// so it can recognise the tag list by its ItemsSource.
    /// </summary>
    public ManageMetaPage(ManageMetaPageModel model)
    {
        InitializeComponent();
        BindingContext = model;

        // Initialize drag-to-reorder for top-level tags
        InitializeTagDragDrop(model);
    }

    /// <summary>
    /// With no model, BindingContext stays unset, so every handler below that checks for
    /// ManageMetaPageModel returns at once, and no drag-drop is wired.
    /// </summary>
    public ManageMetaPage()
    {
        InitializeComponent();
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        // Always persist tag order when leaving the meta management screen
        PersistTagOrder();
    }

    /// <summary>
    /// Builds in code what a XAML file would declare. The Appearing behavior gets the page's
    /// BindingContext through an explicit binding, because its AppearingCommand binding resolves
    /// against that context. InvalidEntryStyle is keyed so the validators can look it up.
    /// entryStyle is added without a key, so it becomes the implicit style of every Entry on the
    /// page: text size 24 on desktop and 16 elsewhere, a 44 by 44 minimum, and dimmer text in the
    /// Disabled state. Each section is a title, a bound item list and a save/add row, all inside a
    /// ScrollView.
    /// </summary>
    private void InitializeComponent()
    {
        Title = "Categories and Tags";

        var appearingBehavior = new EventToCommandBehavior { EventName = "Appearing" };
        appearingBehavior.SetBinding(BindableObject.BindingContextProperty, new Binding("BindingContext", source: this));
        appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("AppearingCommand"));
        Behaviors.Add(appearingBehavior);

        var invalidEntryStyle = new Style(typeof(Entry));
        invalidEntryStyle.Setters.Add(new Setter { Property = Entry.TextColorProperty, Value = Colors.Red });
        Resources.Add("InvalidEntryStyle", invalidEntryStyle);

        var entryStyle = new Style(typeof(Entry));
        var textColorSetter = new Setter { Property = Entry.TextColorProperty };
        textColorSetter.Value = ThemeValue(textColorSetter, "DarkOnLightBackground", "LightOnDarkBackground");
        entryStyle.Setters.Add(textColorSetter);
        entryStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Colors.Transparent });
        entryStyle.Setters.Add(new Setter { Property = Entry.FontFamilyProperty, Value = "OpenSansRegular" });
        entryStyle.Setters.Add(new Setter { Property = Entry.FontSizeProperty, Value = DeviceInfo.Idiom == DeviceIdiom.Desktop ? 24d : 16d });
        var placeholderColorSetter = new Setter { Property = Entry.PlaceholderColorProperty };
        placeholderColorSetter.Value = ThemeValue(placeholderColorSetter, "Gray200", "Gray500");
        entryStyle.Setters.Add(placeholderColorSetter);
        entryStyle.Setters.Add(new Setter { Property = VisualElement.MinimumHeightRequestProperty, Value = 44d });
        entryStyle.Setters.Add(new Setter { Property = VisualElement.MinimumWidthRequestProperty, Value = 44d });

        var disabledTextColorSetter = new Setter { Property = Entry.TextColorProperty };
        disabledTextColorSetter.Value = ThemeValue(disabledTextColorSetter, "Gray300", "Gray600");
        var disabledState = new VisualState { Name = "Disabled" };
        disabledState.Setters.Add(disabledTextColorSetter);
        var commonStates = new VisualStateGroup { Name = "CommonStates" };
        commonStates.States.Add(new VisualState { Name = "Normal" });
        commonStates.States.Add(disabledState);
        var visualStateGroups = new VisualStateGroupList { commonStates };
        entryStyle.Setters.Add(new Setter { Property = VisualStateManager.VisualStateGroupsProperty, Value = visualStateGroups });
        Resources.Add(entryStyle);

        var resetItem = new ToolbarItem { Text = "Reset App" };
        resetItem.SetBinding(MenuItem.CommandProperty, new Binding("ResetCommand"));
        ToolbarItems.Add(resetItem);

        var content = new VerticalStackLayout
        {
            Spacing = (double)AppResource("LayoutSpacing"),
            Padding = (Thickness)AppResource("LayoutPadding")
        };
        content.Children.Add(new Label { Text = "Categories", Style = (Style)AppResource("Title2") });
        content.Children.Add(CreateItemList("Categories", new DataTemplate(LoadCategoryTemplate)));
        content.Children.Add(CreateActionRow("SaveCategoriesCommand", "Save Categories", "AddCategoryCommand", "Add Categories"));
        content.Children.Add(new Label { Text = "Tags", Style = (Style)AppResource("Title2") });
        content.Children.Add(CreateItemList("Tags", new DataTemplate(LoadTagTemplate)));
        content.Children.Add(CreateActionRow("SaveTagsCommand", "Save Tags", "AddTagCommand", "Add Tags"));

        Content = new ScrollView { Content = content };
    }

    /// <summary>
    /// Reads an application-level resource. The key must exist, because the dictionary indexer
    /// throws on a missing key, and Application.Current is asserted non-null.
    /// </summary>
    private static object AppResource(string key) => Application.Current!.Resources[key];

    /// <summary>
    /// Produces the binding that AppThemeBindingExtension gives in XAML, choosing lightKey's
    /// resource in the light theme and darkKey's in the dark one. The extension is given a provider
    /// that names this setter's Value property as its target, as the XAML loader would supply. The
    /// caller still assigns the result to setter.Value.
    /// </summary>
    private static BindingBase ThemeValue(Setter setter, string lightKey, string darkKey)
    {
        var serviceProvider = new XamlServiceProvider();
        serviceProvider.Add(typeof(IProvideValueTarget), new ValueTargetProvider(setter, typeof(Setter).GetProperty(nameof(Setter.Value))));
        var themeBinding = new AppThemeBindingExtension { Light = AppResource(lightKey), Dark = AppResource(darkKey) };
        return ((IMarkupExtension<BindingBase>)themeBinding).ProvideValue(serviceProvider);
    }

    /// <summary>
    /// Returns a stack whose children BindableLayout generates from the model collection at
    /// itemsPath, one itemTemplate instance per item. The path resolves against the inherited
    /// BindingContext.
    /// </summary>
    private static VerticalStackLayout CreateItemList(string itemsPath, DataTemplate itemTemplate)
    {
        var list = new VerticalStackLayout { Spacing = (double)AppResource("LayoutSpacing") };
        list.SetBinding(BindableLayout.ItemsSourceProperty, new Binding(itemsPath));
        BindableLayout.SetItemTemplate(list, itemTemplate);
        return list;
    }

    /// <summary>
    /// Column 0 is star-sized, so the Save button takes the remaining width, and column 1 is
    /// auto-sized to the add icon. Both commands bind by path to the inherited page model. The
    /// semantic descriptions give screen readers the specific action that the plain "Save" text and
    /// the image-only add button do not.
    /// </summary>
    private static Grid CreateActionRow(string saveCommandPath, string saveDescription, string addCommandPath, string addDescription)
    {
        var row = new Grid
        {
            ColumnSpacing = (double)AppResource("LayoutSpacing"),
            ColumnDefinitions = { new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Auto) },
            Margin = new Thickness(0, 10)
        };

        var saveButton = new Button
        {
            Text = "Save",
            MinimumHeightRequest = DeviceInfo.Idiom == DeviceIdiom.Desktop ? 60d : 44d
        };
        saveButton.SetBinding(Button.CommandProperty, new Binding(saveCommandPath));
        SemanticProperties.SetDescription(saveButton, saveDescription);
        row.Add(saveButton, 0);

        var addButton = new Button { ImageSource = (ImageSource)AppResource("IconAdd") };
        addButton.SetBinding(Button.CommandProperty, new Binding(addCommandPath));
        SemanticProperties.SetDescription(addButton, addDescription);
        row.Add(addButton, 1);

        return row;
    }

    /// <summary>
    /// Looks in the page's own resources first, then the application's, and returns null when
    /// neither has the key. Callers that unbox the result, as with LayoutSpacing, need the key to
    /// exist.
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
    /// Builds one category row with four columns sized 4*, 3*, a fixed 30 and Auto, so the star
    /// space splits 4:3 between title and color. For example, with 700 units left for the stars,
    /// the title gets 400 and the color 300.
    /// </summary>
    private DataTemplate LoadDataTemplate()
    {
        return new DataTemplate(() =>
        {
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

            // Validation runs when the entry loses focus and applies the red InvalidEntryStyle
            // when the text is not #RGB or #RRGGBB hex. "#fff" and "#1a2B3c" pass; "#abcd" and
            // "fff" fail.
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
            // The preview binds to the entry's Text rather than to the model's Color, so it
            // follows what is shown in the entry.
            categoryColorBoxView.SetBinding(BoxView.ColorProperty, new Binding(nameof(Entry.Text), source: colorEntry));
            Grid.SetColumn(categoryColorBoxView, 2);
            SemanticProperties.SetHeadingLevel(categoryColorBoxView, SemanticHeadingLevel.None);

            Button deleteCategoryButton = new Button
            {
                ImageSource = FindResource("IconDelete") as ImageSource,
                Background = Brush.Transparent
            };
            // The row's BindingContext is the Category item, so the command is looked up on the
            // nearest ancestor BindingContext that is a ManageMetaPageModel. CommandParameter "."
            // passes the item itself.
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

    /// <summary>
    /// The page's DataTemplate calls this each time it needs a row. It builds a fresh inner
    /// template and returns that template's content, the new row grid.
    /// </summary>
    private object LoadCategoryTemplate() => LoadDataTemplate().CreateContent();

    /// <summary>
    /// Each tag row gets a new TagTemplate tied to this page, so its event handlers are this page's
    /// methods.
    /// </summary>
    private object LoadTagTemplate() => new TagTemplate(this).LoadDataTemplate();

    private sealed partial class TagTemplate
    {
        /// <summary>
        /// Builds one top-level tag row: the same four columns as a category row, plus a second
        /// grid row holding the tag's AllowedChildren. Unlike the category row, the title, color
        /// and delete controls are also hooked to the page's handlers, which save or delete through
        /// the model.
        /// </summary>
        internal object LoadDataTemplate()
        {
            var titleEntry = new Entry();
            var colorEntry = new Entry();
            var colorPreview = new BoxView();
            var deleteButton = new Button();
            var grid = new Grid();

            // The grid gets its own name scope with the color entry registered as "ColorEntry",
            // and StyleId takes the same name when it is null.
            var nameScope = new NameScope();
            NameScope.SetNameScope(grid, nameScope);
            ((Microsoft.Maui.Controls.Internals.INameScope)nameScope).RegisterName("ColorEntry", colorEntry);
            if (colorEntry.StyleId == null)
            {
                colorEntry.StyleId = "ColorEntry";
            }

            grid.ColumnSpacing = (double)FindResource("LayoutSpacing");
            grid.ColumnDefinitions = new ColumnDefinitionCollection(
                new ColumnDefinition(new GridLength(4, GridUnitType.Star)),
                new ColumnDefinition(new GridLength(3, GridUnitType.Star)),
                new ColumnDefinition(new GridLength(30)),
                new ColumnDefinition(GridLength.Auto));
            // Row 0 holds the tag's own controls and row 1 the sub-tag list, both sized to their
            // content.
            grid.RowDefinitions = new RowDefinitionCollection(new RowDefinition(GridLength.Auto), new RowDefinition(GridLength.Auto));

            titleEntry.SetBinding(Entry.TextProperty, new Binding(nameof(Tag.Title)));
            Grid.SetColumn(titleEntry, 0);
            titleEntry.SetBinding(SemanticProperties.DescriptionProperty, new Binding(nameof(Tag.Title)));
            // TextChanged updates Title as the user types, and Completed saves it.
            titleEntry.TextChanged += page.OnTagNameChanged;
            titleEntry.Completed += page.OnTagNameCompleted;
            grid.Children.Add(titleEntry);

            colorEntry.SetBinding(Entry.TextProperty, new Binding(nameof(Tag.Color)));
            Grid.SetColumn(colorEntry, 1);
            colorEntry.SetBinding(SemanticProperties.DescriptionProperty, new Binding(nameof(Tag.Title), stringFormat: "{0} Color"));
            SemanticProperties.SetHint(colorEntry, "Tag color in HEX format");

            var colorValidation = new TextValidationBehavior();
            // This is the same hex check as for categories, but this FindResource throws if
            // InvalidEntryStyle is missing instead of returning null.
            colorValidation.SetValue(ValidationBehavior.InvalidStyleProperty, FindResource("InvalidEntryStyle"));
            colorValidation.SetValue(ValidationBehavior.FlagsProperty, ValidationFlags.ValidateOnUnfocusing);
            colorValidation.SetValue(TextValidationBehavior.RegexPatternProperty, "^#(?:[0-9a-fA-F]{3}){1,2}$");
            colorEntry.Behaviors.Add(colorValidation);
            colorEntry.Completed += page.OnTagColorCompleted;
            grid.Children.Add(colorEntry);

            colorPreview.HeightRequest = 30;
            colorPreview.WidthRequest = 30;
            colorPreview.VerticalOptions = LayoutOptions.Center;
            colorPreview.SetBinding(BoxView.ColorProperty, new Binding(nameof(Entry.Text), source: colorEntry));
            Grid.SetColumn(colorPreview, 2);
            SemanticProperties.SetHeadingLevel(colorPreview, SemanticHeadingLevel.None);
            grid.Children.Add(colorPreview);

            deleteButton.SetValue(Button.ImageSourceProperty, FindResource("IconDelete"));
            deleteButton.SetBinding(SemanticProperties.DescriptionProperty, new Binding(nameof(Tag.Title), stringFormat: "Delete {0} Tag"));
            deleteButton.Background = Brush.Transparent;
            deleteButton.SetBinding(Button.CommandProperty, new Binding(
                nameof(ManageMetaPageModel.DeleteTagCommand),
                source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(ManageMetaPageModel))));
            deleteButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
            deleteButton.Clicked += page.OnTagDeleteClicked;
            Grid.SetColumn(deleteButton, 3);
            grid.Children.Add(deleteButton);

            // The tag's sub-tags under its row, each a name entry and a delete button.
            var subTagList = new VerticalStackLayout { Margin = new Thickness(24, 0, 0, 0) };
            subTagList.SetBinding(BindableLayout.ItemsSourceProperty, new Binding(nameof(Tag.AllowedChildren)));
            // Each sub-tag row's BindingContext is a Tag from AllowedChildren. Its entry and
            // delete button reach the model only through the page's event handlers, with no
            // command binding.
            BindableLayout.SetItemTemplate(subTagList, new DataTemplate(() =>
            {
                var subTagEntry = new Entry();
                subTagEntry.SetBinding(Entry.TextProperty, new Binding(nameof(Tag.Title)));
                subTagEntry.TextChanged += page.OnSubTagNameChanged;
                subTagEntry.Completed += page.OnSubTagNameCompleted;
                var subTagDeleteButton = new Button { ImageSource = (ImageSource)FindResource("IconDelete"), Background = Brush.Transparent };
                subTagDeleteButton.Clicked += page.OnSubTagDeleteClicked;
                return new HorizontalStackLayout { subTagEntry, subTagDeleteButton };
            }));
            // Spanning all four columns gives the list, indented by 24, the full row width under
            // the tag.
            Grid.SetRow(subTagList, 1);
            Grid.SetColumnSpan(subTagList, 4);
            grid.Children.Add(subTagList);

            return grid;
        }

        /// <summary>
        /// Searches parentValues, here just the page, then the application. It throws
        /// KeyNotFoundException rather than returning null, so a missing key fails while the row is
        /// being built.
        /// </summary>
        private object FindResource(string key)
        {
            foreach (var value in parentValues)
            {
                if (value is VisualElement element && element.Resources.TryGetValue(key, out var resource))
                {
                    return resource;
                }
            }

            if (Application.Current is not null && Application.Current.Resources.TryGetValue(key, out var appResource))
            {
                return appResource;
            }

            throw new KeyNotFoundException($"Resource \"{key}\" not found.");
        }
    }

    private sealed partial class TagTemplate
    {
        private readonly ManageMetaPage page;

        // Where FindResource looks before the application: the page, which holds InvalidEntryStyle.
        private readonly object[] parentValues;

        /// <summary>
        /// The page is kept for wiring handlers and is also the only entry in parentValues.
        /// </summary>
        internal TagTemplate(ManageMetaPage page)
        {
            this.page = page;
            parentValues = [page];
        }
    }

    /// <summary>
    /// Copies the trimmed text into the tag's Title on each keystroke, so "  Work " becomes "Work".
    /// For blank or whitespace-only text, this handler leaves Title unchanged. The sender's
    /// BindingContext is the row's Tag from the item template.
    /// </summary>
    private void OnTagNameChanged(object sender, TextChangedEventArgs e)
    {
        if (BindingContext is not ManageMetaPageModel)
            return;

        var entry = (Entry)sender;
        if (entry.BindingContext is not Tag tag)
            return;

        var newName = e.NewTextValue?.Trim();
        if (!string.IsNullOrWhiteSpace(newName))
        {
            tag.Title = newName;
        }
    }

    /// <summary>
    /// Works the same as OnTagNameChanged, but for the entries in a tag's sub-tag list.
    /// </summary>
    private void OnSubTagNameChanged(object sender, TextChangedEventArgs e)
    {
        if (BindingContext is not ManageMetaPageModel)
            return;

        var entry = (Entry)sender;
        if (entry.BindingContext is not Tag tag)
            return;

        var newName = e.NewTextValue?.Trim();
        if (!string.IsNullOrWhiteSpace(newName))
        {
            tag.Title = newName;
        }
    }

    /// <summary>
    /// Runs when the user finishes editing a color. Only top-level tags are searched, matching the
    /// entry by its BindingContext, and the save is started without being awaited.
    /// </summary>
    private void OnTagColorCompleted(object sender, EventArgs e)
    {
        if (BindingContext is not ManageMetaPageModel vm)
            return;

        // Find the tag by searching through all tags
        foreach (var tag in vm.Tags)
        {
            // Check if this entry is bound to the tag
            if (sender is Entry entry && entry.BindingContext == tag)
            {
                // The tag takes the entry's trimmed text. An empty Text gives an empty string, not
                // the fallback; the fallback applies only when Text is null.
                tag.Color = entry.Text?.Trim() ?? "#000000";
                _ = vm.SaveTagAsync(tag);
                break;
            }
        }
    }

    /// <summary>
    /// Searches each top-level tag and then its direct children for the one bound to the entry,
    /// sets its Title to the trimmed text and starts a save. For Tags [A with children X, Y], the
    /// order checked is A, X, Y.
    /// </summary>
    private void OnTagNameCompleted(object sender, EventArgs e)
    {
        if (BindingContext is not ManageMetaPageModel vm)
            return;

        // Find the tag the entry is bound to among the top-level tags and their AllowedChildren
        foreach (var tag in vm.Tags)
        {
            // A null AllowedChildren is treated as empty so the loop checks only that tag instead
            // of throwing.
            foreach (var child in (tag.AllowedChildren ?? new List<Tag>()).Prepend(tag))
            {
                if (sender is Entry entry && entry.BindingContext == child)
                {
                    // A null Text gives "Untitled", while empty text stays an empty title.
                    child.Title = entry.Text?.Trim() ?? "Untitled";
                    _ = vm.SaveTagAsync(child);
                    // Only the entry's own tag matches, so leaving the inner loop is enough.
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Searches one level deeper than OnTagNameCompleted: each child of a top-level tag, then that
    /// child's own children. Top-level tags themselves are never matched; for A with child X, which
    /// has child Z, the order checked is X, Z.
    /// </summary>
    private void OnSubTagNameCompleted(object sender, EventArgs e)
    {
        if (BindingContext is not ManageMetaPageModel vm)
            return;

        // Find the sub-tag the entry is bound to among top-level tags' AllowedChildren and theirs
        foreach (var topTag in vm.Tags)
        {
            foreach (var topChild in topTag.AllowedChildren ?? new List<Tag>())
            {
                foreach (var subChild in (topChild.AllowedChildren ?? new List<Tag>()).Prepend(topChild))
                {
                    if (sender is Entry entry && entry.BindingContext == subChild)
                    {
                        subChild.Title = entry.Text?.Trim() ?? "Untitled";
                        _ = vm.SaveTagAsync(subChild);
                        // Only the entry's own sub-tag matches, so leaving the innermost loop is
                        // enough.
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The button's BindingContext is its row's Tag. The command's task is discarded, so the
    /// handler returns without waiting for the deletion.
    /// </summary>
    private void OnTagDeleteClicked(object sender, EventArgs e)
    {
        if (BindingContext is not ManageMetaPageModel vm)
            return;

        if (sender is Button btn && btn.BindingContext is Tag tag)
        {
            // Trigger the DeleteTagCommand with the tag as parameter
            _ = vm.DeleteTagCommand.ExecuteAsync(tag);
        }
    }

    /// <summary>
    /// Works the same as OnTagDeleteClicked, but for sub-tag rows, which have no bound command and
    /// rely on this handler alone.
    /// </summary>
    private void OnSubTagDeleteClicked(object sender, EventArgs e)
    {
        if (BindingContext is not ManageMetaPageModel vm)
            return;

        if (sender is Button btn && btn.BindingContext is Tag tag)
        {
            // Trigger the DeleteTagCommand with the tag as parameter
            _ = vm.DeleteTagCommand.ExecuteAsync(tag);
        }
    }

    /// <summary>
    /// Called after each accepted drop, with the drop recognizer as sender, which is not used.
    /// </summary>
    private void OnTagsReordered(object sender, EventArgs e)
    {
        // Tags have been reordered
        // Persist the new order
        PersistTagOrder();
    }

    /// <summary>
    /// Lets each top-level tag row be dragged onto another: the dragged tag takes that tag's place,
    /// and the reorder is saved.
    /// </summary>
    private void InitializeTagDragDrop(ManageMetaPageModel model)
    {
        // DescendantAdded fires for every element added anywhere under the page. The filter keeps
        // only direct children of a layout whose ItemsSource is model.Tags by reference, which are
        // the top-level tag rows; category rows and sub-tag rows fail it.
        DescendantAdded += (_, e) =>
        {
            if (e.Element is not View row || row.Parent is not Layout list || BindableLayout.GetItemsSource(list) != model.Tags)
                return;

            var drag = new DragGestureRecognizer();
            // The dragged row's Tag travels in the drag data under the key "Tag".
            drag.DragStarting += (_, args) => args.Data.Properties[nameof(Tag)] = row.BindingContext;
            row.GestureRecognizers.Add(drag);

            var drop = new DropGestureRecognizer();
            drop.Drop += (sender, args) =>
            {
                // Dropping a row on itself, or dropping data without a Tag, does nothing.
                if (args.Data.Properties.TryGetValue(nameof(Tag), out var dragged) && dragged is Tag tag
                    && row.BindingContext is Tag target && tag != target)
                {
                    // Move takes the dragged tag out and inserts it at the target's index. With
                    // [A, B, C], dropping C on A moves index 2 to 0, giving [C, A, B]; dropping A
                    // on C gives [B, C, A].
                    model.Tags.Move(model.Tags.IndexOf(tag), model.Tags.IndexOf(target));
                    OnTagsReordered(sender!, EventArgs.Empty);
                }
            };
            row.GestureRecognizers.Add(drop);
        };
    }

    /// <summary>
    /// Saves the order the top-level tags are shown in as their sort order.
    /// </summary>
    private void PersistTagOrder()
    {
        if (BindingContext is not ManageMetaPageModel vm)
            return;

        // Gives each tag its list index as SortOrder and saves only the tags whose value changes.
        // With [C(2), A(0), B(1)], all three are saved as C 0, A 1, B 2, while a list already in
        // order saves nothing. Saves are started without being awaited.
        var order = 0;
        foreach (var tag in vm.Tags)
        {
            if (tag.SortOrder != order)
            {
                tag.SortOrder = order;
                _ = vm.SaveTagAsync(tag);
            }
            order++;
        }
    }
}
