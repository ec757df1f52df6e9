/*
 * Builds in code a row template for a tag list: a bold label showing the bound item beside an icon
 * button that runs the enclosing TagsViewModel's add-or-edit command.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using PrayerJourney.ViewModels;
using Syncfusion.Maui.Buttons;

namespace PrayerJourney.Views;

public partial class TagEditPage : ContentPage
{
	#region constructor
	public TagEditPage()
	{
		InitializeComponent();
	}
	#endregion constructor

	#region tag item template
	private DataTemplate CreateTagItemTemplate()
	{
		return new DataTemplate(() =>
		{
			var grid = new Grid
			{
				ColumnDefinitions = new ColumnDefinitionCollection(
					new ColumnDefinition(GridLength.Star),
					new ColumnDefinition(GridLength.Auto))
			};

			var nameLabel = new Label { FontAttributes = FontAttributes.Bold };
			// SelfPath binds to the item object itself, so each row shows the item's own text.
			nameLabel.SetBinding(Label.TextProperty, new Binding(Binding.SelfPath));
			Grid.SetColumn(nameLabel, 0);
			grid.Children.Add(nameLabel);

			var addButton = new SfButton
			{
				Text = "\uF055",
				FontFamily = "FontIcons",
				FontSize = 20d,
				Margin = new Thickness(0d, 0d, 0d, 10d),
				Style = FindStyle("CircleButtonStyle")
			};
			// The relative source skips the row's own context and finds the nearest ancestor whose
			// binding context is a TagsViewModel, where the command lives.
			addButton.SetBinding(SfButton.CommandProperty, new Binding(
				"ShowAddOrEditPopupCommand",
				source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(TagsViewModel))));
			Grid.SetColumn(addButton, 1);
			grid.Children.Add(addButton);

			return grid;
		});
	}

	/// <summary>
	/// Page resources are checked before application ones. A missing key, or a value that is not a
	/// Style, yields null.
	/// </summary>
	private Style FindStyle(string key)
	{
		if (Resources.TryGetValue(key, out var value))
			return value as Style;

		if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var appValue))
			return appValue as Style;

		return null;
	}
	#endregion tag item template
}
