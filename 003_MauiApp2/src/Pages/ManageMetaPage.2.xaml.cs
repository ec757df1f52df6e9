using CommunityToolkit.Maui.Behaviors;
using MauiApp2.PageModels;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls.Xaml.Internals;

namespace MauiApp2.Pages;

public partial class ManageMetaPage : ContentPage
{
	public ManageMetaPage(ManageMetaPageModel model)
	{
		// Runs before the model is assigned, so every binding built here resolves once
		// BindingContext is set.
		InitializeComponent();

		BindingContext = model;
	}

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
	/// Throws when a key is missing from the application resources.
	/// </summary>
	private static object AppResource(string key) => Application.Current!.Resources[key];

	private static BindingBase ThemeValue(Setter setter, string lightKey, string darkKey)
	{
		var serviceProvider = new XamlServiceProvider();
		// AppThemeBindingExtension needs an IProvideValueTarget naming the Setter and its Value
		// property; without it ProvideValue cannot build a binding for a setter built in code.
		serviceProvider.Add(typeof(IProvideValueTarget), new ValueTargetProvider(setter, typeof(Setter).GetProperty(nameof(Setter.Value))));
		var themeBinding = new AppThemeBindingExtension { Light = AppResource(lightKey), Dark = AppResource(darkKey) };
		return ((IMarkupExtension<BindingBase>)themeBinding).ProvideValue(serviceProvider);
	}

	private static VerticalStackLayout CreateItemList(string itemsPath, DataTemplate itemTemplate)
	{
		var list = new VerticalStackLayout { Spacing = (double)AppResource("LayoutSpacing") };
		list.SetBinding(BindableLayout.ItemsSourceProperty, new Binding(itemsPath));
		BindableLayout.SetItemTemplate(list, itemTemplate);
		return list;
	}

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
}
