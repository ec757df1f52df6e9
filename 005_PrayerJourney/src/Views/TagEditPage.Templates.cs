/*
 * Supplies the named controls and the data-template content that the tag edit page is built with.
 * Each loader subclass returns fresh content whenever its template is inflated. The group header
 * reuses the page's CreateTagItemTemplate. A tag row is a three-column grid bound to a
 * TagViewModel. The popup content is an entry, an error label and two buttons, bound to
 * TagsViewModel and its PopupViewModel. The loaders reach page members through root, so root must
 * be set before LoadDataTemplate runs.
 */
using Microsoft.Maui.Controls.Internals;
using PrayerJourney.Behaviors;
using PrayerJourney.Converters;
using PrayerJourney.ViewModels;
using Syncfusion.Maui.Buttons;
using Syncfusion.Maui.ListView;
using Syncfusion.Maui.Popup;

namespace PrayerJourney.Views;

/// <summary>
/// The named controls and the template loaders that TagEditPage.Layout.cs builds the page with: the
/// group header (CreateTagItemTemplate), a tag's row (TagEditPage.xaml) and the popup's content
/// (TagEditPage.Popup.xaml).
/// </summary>
public partial class TagEditPage
{
    private SfListView TagsListView;
    private SfPopup TagEditPopup;

    /// <summary>
    /// What the generated code hands each loader: the name scopes, the parents a template sits under
    /// and the page.
    /// </summary>
    private abstract class TemplateLoader
    {
        internal NameScope _scope0, _scope1, _scope2, _scope3, _scope4, _scope5, _scope6, _scope7, _scope8, _scope9, _scope10, _scope11, _scope12, _scope13, _scope14, _scope15, _scope16, _scope17, _scope18, _scope19, _scope20, _scope21, _scope22, _scope23, _scope24, _scope25, _scope26, _scope27, _scope28, _scope29, _scope30, _scope31, _scope32, _scope33, _scope34, _scope35, _scope36, _scope37, _scope38, _scope39, _scope40, _scope41, _scope42, _scope43, _scope44, _scope45, _scope46, _scope47, _scope48, _scope49, _scope50, _scope51, _scope52, _scope53, _scope54, _scope55, _scope56, _scope57, _scope58, _scope59, _scope60, _scope61, _scope62, _scope63, _scope64, _scope65, _scope66, _scope67, _scope68, _scope69, _scope70, _scope71, _scope72, _scope73, _scope74, _scope75, _scope76, _scope77, _scope78, _scope79, _scope80, _scope81, _scope82, _scope83, _scope84, _scope85, _scope86, _scope87, _scope88, _scope89, _scope90, _scope91, _scope92, _scope93, _scope94, _scope95, _scope96, _scope97, _scope98, _scope99, _scope100, _scope101, _scope102, _scope103, _scope104, _scope105, _scope106, _scope107, _scope108, _scope109, _scope110, _scope111, _scope112, _scope113, _scope114, _scope115, _scope116, _scope117, _scope118, _scope119, _scope120, _scope121, _scope122, _scope123, _scope124, _scope125, _scope126, _scope127, _scope128, _scope129, _scope130, _scope131, _scope132, _scope133, _scope134;
        internal object[] parentValues;
        /// <summary>
        /// Every loader reads page styles and handlers through this reference.
        /// </summary>
        internal TagEditPage root;

        /// <summary>
        /// Each call builds new controls, so no two items share a view.
        /// </summary>
        internal abstract object LoadDataTemplate();
    }

    private sealed class GroupHeaderTemplateLoader : TemplateLoader
    {
        /// <summary>
        /// CreateContent inflates the page's item template into a new view on every call.
        /// </summary>
        internal override object LoadDataTemplate() => root.CreateTagItemTemplate().CreateContent();
    }

    private sealed class TagRowTemplateLoader : TemplateLoader
    {
        internal override object LoadDataTemplate()
        {
            // The columns are a fixed 32-unit checkbox, the text filling the remaining width, and
            // the edit button at its own size.
            var grid = new Grid
            {
                ColumnDefinitions = new ColumnDefinitionCollection(
                    new ColumnDefinition(new GridLength(32)),
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Auto))
            };

            var displayed = new SfCheckBox { VerticalOptions = LayoutOptions.Center };
            // Bound to the row's TagViewModel.Displayed, the value SaveTags stores for the tag.
            displayed.SetBinding(SfCheckBox.IsCheckedProperty, "Displayed");
            // A dynamic resource, so the style follows resource changes at run time.
            displayed.SetDynamicResource(VisualElement.StyleProperty, "CheckBoxStyle");
            grid.Add(displayed, 0);

            var text = new Label { Style = root.FindStyle("LabelListItem"), VerticalOptions = LayoutOptions.Center, Padding = new Thickness(10, 7, 0, 0) };
            text.SetBinding(Label.TextProperty, "Text");
            grid.Add(text, 1);

            var edit = new SfButton { Style = root.FindStyle("CircleButtonStyle"), Text = "\uF141", FontFamily = "FontIcons" };
            // The row's own binding context is the TagViewModel, so the command is looked up on
            // the nearest ancestor whose binding context is a TagsViewModel.
            edit.SetBinding(SfButton.CommandProperty, new Binding("ShowAddOrEditPopupCommand",
                source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(TagsViewModel))));
            // "." passes the row's TagViewModel itself, so the popup opens to rename this tag.
            edit.SetBinding(SfButton.CommandParameterProperty, ".");
            grid.Add(edit, 2);
            return grid;
        }
    }

    private sealed class PopupContentTemplateLoader : TemplateLoader
    {
        internal override object LoadDataTemplate()
        {
            var layout = new StackLayout();
            // The handler is subscribed before any child is added, so the page sees each control
            // as it joins the layout.
            layout.ChildAdded += root.Element_OnChildAdded;

            var entry = new Entry { StyleId = "PopupEntry", Placeholder = "Enter tag text", Style = root.FindStyle("EntryItem"), Margin = new Thickness(20, 0, 0, 10) };
            // The popup's bindings resolve against a TagsViewModel and go through its
            // PopupViewModel. TwoWay sends each keystroke's text back to EditedText.
            entry.SetBinding(Entry.TextProperty, "PopupViewModel.EditedText", BindingMode.TwoWay);
            entry.Behaviors.Add(new SelectAllOnFocusBehavior());
            layout.Add(entry);

            // Negative top and bottom margins pull the error line closer to the entry and the
            // buttons.
            var error = new Label { HorizontalTextAlignment = TextAlignment.Start, FontSize = 12, Margin = new Thickness(20, -10, 10, -7) };
            error.SetBinding(Label.TextProperty, "PopupViewModel.PopupErrorMessage");
            // Visibility follows the same message, through TextNotEmptyConverter.
            error.SetBinding(VisualElement.IsVisibleProperty, new Binding("PopupViewModel.PopupErrorMessage", converter: new TextNotEmptyConverter()));
            error.SetDynamicResource(VisualElement.StyleProperty, "LabelListItem");
            error.SetDynamicResource(Label.TextColorProperty, "AlertColor");
            layout.Add(error);

            var buttons = new Grid
            {
                ColumnDefinitions = new ColumnDefinitionCollection(new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Star)),
                Padding = new Thickness(0, 0, 0, 20)
            };
            var cancel = new Button { Text = "Cancel" };
            cancel.SetDynamicResource(VisualElement.StyleProperty, "TextButton");
            // Cancel closes the popup without changing Tags.
            cancel.SetBinding(Button.CommandProperty, "CancelPopupChangesCommand");
            buttons.Add(cancel, 0);
            var save = new Button();
            save.SetBinding(Button.TextProperty, new Binding("PopupViewModel.IsEditMode", converter: new BoolToStringConverter(), converterParameter: "Update,Add"));
            save.SetDynamicResource(VisualElement.StyleProperty, "TextButton");
            save.SetBinding(Button.CommandProperty, "AddOrUpdateTagCommand");
            // Add or Update stays disabled while the popup's IsValid is false.
            save.SetBinding(VisualElement.IsEnabledProperty, "PopupViewModel.IsValid");
            buttons.Add(save, 1);
            layout.Add(buttons);
            return layout;
        }
    }
}
