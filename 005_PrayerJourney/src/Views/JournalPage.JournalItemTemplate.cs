/*
 * Builds, in code, the view for one journal entry: a styled border holding the entry text, a
 * footer with the stirrings and date lines, and a delete icon button. Styles and colours are
 * looked up by key in the application's resources. Text and command bindings resolve against
 * whatever binding context the list gives each item.
 */
namespace PrayerJourney.Views;

using global::System;
using global::System.ComponentModel;
using global::Microsoft.Maui;
using global::Microsoft.Maui.Controls;
using global::Microsoft.Maui.Controls.Internals;
using global::Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls.Xaml;
using PrayerJourney.Views;

public partial class JournalPage : ContentPage
{
	/// <summary>
	/// Each call creates a new template instance and a new control tree, so list items never share
	/// controls.
	/// </summary>
	private object CreateJournalItemView() => new JournalItemTemplate().LoadDataTemplate();

	private sealed partial class JournalItemTemplate
	{
		internal object LoadDataTemplate()
		{
			var border = new Border();
			var nameScope = new NameScope();
			// The name scope sits on the root border, so the delete button's registered name is
			// resolved within this single item only.
			NameScope.SetNameScope(border, nameScope);

			border.SetValue(VisualElement.StyleProperty, FindResource("BorderItem"));
			border.GestureRecognizers.Add(new TapGestureRecognizer());

			var content = new StackLayout
			{
				Padding = new Thickness(5, 0, 5, 0),
				HorizontalOptions = LayoutOptions.FillAndExpand
			};

			var textLabel = new Label();
			textLabel.SetValue(VisualElement.StyleProperty, FindResource("LabelListItem"));
			// Bindings name only a path; they read from the item's binding context, inherited down
			// from the border.
			textLabel.SetBinding(Label.TextProperty, new Binding("Text"));
			content.Children.Add(textLabel);

			var footer = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};

			var details = new VerticalStackLayout
			{
				Spacing = 10
			};

			var stirringsLabel = new Label();
			stirringsLabel.SetValue(VisualElement.StyleProperty, FindResource("LabelItemFooter"));
			stirringsLabel.SetBinding(Label.TextProperty, new Binding("StirringsText"));
			stirringsLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
			details.Children.Add(stirringsLabel);

			var dateLabel = new Label();
			dateLabel.SetValue(VisualElement.StyleProperty, FindResource("LabelItemFooter"));
			dateLabel.SetBinding(Label.TextProperty, new Binding("Date"));
			dateLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
			details.Children.Add(dateLabel);

			footer.Children.Add(details);

			var deleteButton = new Button
			{
				Text = "\uF014"
			};
			((INameScope)nameScope).RegisterName("DeleteJournalItemButton", deleteButton);
			// StyleId falls back to the registered name only when nothing has already set it.
			if (deleteButton.StyleId == null)
			{
				deleteButton.StyleId = "DeleteJournalItemButton";
			}
			deleteButton.SetValue(Button.TextColorProperty, FindResource("Secondary"));
			deleteButton.SetBinding(Button.CommandProperty, new Binding("DeleteJournalItemCommand"));
			deleteButton.FontFamily = "FontIcons";
			deleteButton.HorizontalOptions = LayoutOptions.EndAndExpand;
			deleteButton.VerticalOptions = LayoutOptions.End;
			// The negative right and bottom margins pull the button 15 units outward, past the
			// content padding.
			deleteButton.Margin = new Thickness(0, 0, -15, -15);
			footer.Children.Add(deleteButton);

			content.Children.Add(footer);
			border.Content = content;
			return border;
		}

		static object FindResource(string key)
		{
			// Returns null when there is no running application or the key is missing, and callers
			// pass that null straight into SetValue.
			if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var value))
			{
				return value;
			}
			return null;
		}
	}
}
