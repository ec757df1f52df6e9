using System.Collections.Generic;
using CommunityToolkit.Maui.Behaviors;
using MauiApp2.Models;
using MauiApp2.PageModels;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;

namespace MauiApp2.Pages;

public partial class ManageMetaPage : ContentPage
{
	private sealed partial class TagTemplate
	{
		internal object LoadDataTemplate()
		{
			var titleEntry = new Entry();
			var colorEntry = new Entry();
			var colorPreview = new BoxView();
			var deleteButton = new Button();
			var grid = new Grid();

			var nameScope = new NameScope();
			// Gives each row its own name scope so "ColorEntry" can be registered once per row
			// without clashing.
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

			titleEntry.SetBinding(Entry.TextProperty, new Binding(nameof(Tag.Title)));
			Grid.SetColumn(titleEntry, 0);
			titleEntry.SetBinding(SemanticProperties.DescriptionProperty, new Binding(nameof(Tag.Title)));
			grid.Children.Add(titleEntry);

			colorEntry.SetBinding(Entry.TextProperty, new Binding(nameof(Tag.Color)));
			Grid.SetColumn(colorEntry, 1);
			colorEntry.SetBinding(SemanticProperties.DescriptionProperty, new Binding(nameof(Tag.Title), stringFormat: "{0} Color"));
			SemanticProperties.SetHint(colorEntry, "Tag color in HEX format");

			var colorValidation = new TextValidationBehavior();
			colorValidation.SetValue(ValidationBehavior.InvalidStyleProperty, FindResource("InvalidEntryStyle"));
			// Checked only when focus leaves the field, so partial input while typing is not
			// flagged.
			colorValidation.SetValue(ValidationBehavior.FlagsProperty, ValidationFlags.ValidateOnUnfocusing);
			// Accepts # followed by exactly 3 or 6 hex digits, e.g. "#F0A" or "#FF00AA"; "#FF00"
			// and names without # fail.
			colorValidation.SetValue(TextValidationBehavior.RegexPatternProperty, "^#(?:[0-9a-fA-F]{3}){1,2}$");
			colorEntry.Behaviors.Add(colorValidation);
			grid.Children.Add(colorEntry);

			colorPreview.HeightRequest = 30;
			colorPreview.WidthRequest = 30;
			colorPreview.VerticalOptions = LayoutOptions.Center;
			// The preview binds to the entry's text, not to Tag.Color, so it follows each
			// keystroke before the value reaches the model.
			colorPreview.SetBinding(BoxView.ColorProperty, new Binding(nameof(Entry.Text), source: colorEntry));
			Grid.SetColumn(colorPreview, 2);
			SemanticProperties.SetHeadingLevel(colorPreview, SemanticHeadingLevel.None);
			grid.Children.Add(colorPreview);

			deleteButton.SetValue(Button.ImageSourceProperty, FindResource("IconDelete"));
			deleteButton.SetBinding(SemanticProperties.DescriptionProperty, new Binding(nameof(Tag.Title), stringFormat: "Delete {0} Tag"));
			deleteButton.Background = Brush.Transparent;
			// The row's binding context is a Tag, so the command is looked up on the nearest
			// ancestor whose binding context is a ManageMetaPageModel.
			deleteButton.SetBinding(Button.CommandProperty, new Binding(
				nameof(ManageMetaPageModel.DeleteTagCommand),
				source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(ManageMetaPageModel))));
			// Passes the row's own Tag to the delete command.
			deleteButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
			Grid.SetColumn(deleteButton, 3);
			grid.Children.Add(deleteButton);

			return grid;
		}

		private object FindResource(string key)
		{
			// Searches parentValues in order, then application resources; the first match wins.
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

			// A missing key stops template creation rather than yielding a null resource.
			throw new KeyNotFoundException($"Resource \"{key}\" not found.");
		}
	}
}
