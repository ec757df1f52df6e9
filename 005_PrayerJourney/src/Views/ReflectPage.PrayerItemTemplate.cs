/*
 * Builds in code the card used as each prayer item on the reflect page, binding its parts to the
 * item's properties. The page title comes from the last merged resource dictionary, with a literal
 * fallback. Styles are looked up in the page's resources first, then in the application's.
 */
namespace PrayerJourney.Views;
public partial class ReflectPage : ContentPage
{
	public ReflectPage()
	{
		// This needs at least one merged dictionary, because Last throws on an empty sequence.
		Title = App.Current.Resources.MergedDictionaries.Last().TryGetValue("View_Reflect", out var title) ? (string)title : "REFLECT";
		InitializeComponent();
	}

	private object CreatePrayerItemTemplate() => CreatePrayerItemView();

	private object CreatePrayerItemView()
	{
		var card = new Border();
		card.SetBinding(VisualElement.StyleProperty, new Binding("PrayerFrameStyle"));

		var tap = new TapGestureRecognizer();
		tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("TapCommand"));
		// The "." path binds the parameter to the item itself, so the tap command receives the
		// tapped item.
		tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
		card.GestureRecognizers.Add(tap);

		var content = new VerticalStackLayout();

		var textLabel = new Label
		{
			Style = FindStyle("LabelItem"),
			FontSize = 14d,
			FontAutoScalingEnabled = false,
			MaxLines = 3,
			LineHeight = 1.1
		};
		textLabel.SetBinding(Label.TextProperty, new Binding("Text"));
		content.Children.Add(textLabel);

		var footer = new HorizontalStackLayout
		{
			Spacing = 5d
		};

		var categoryLabel = new Label
		{
			Style = FindStyle("LabelItemFooter"),
			FontAutoScalingEnabled = false,
			HorizontalOptions = LayoutOptions.Start
		};
		categoryLabel.SetBinding(Label.TextProperty, new Binding("Category"));
		footer.Children.Add(categoryLabel);

		var startDateLabel = new Label
		{
			Style = FindStyle("LabelItemFooter"),
			FontAutoScalingEnabled = false,
			HorizontalOptions = LayoutOptions.End
		};
		// StartDate is bound without a converter or string format, so it shows as the value's
		// default text.
		startDateLabel.SetBinding(Label.TextProperty, new Binding("StartDate"));
		footer.Children.Add(startDateLabel);

		content.Children.Add(footer);
		card.Content = content;
		return card;
	}

	/// <summary>
	/// A key found in the page's resources shadows the application's. The result is null when
	/// neither has the key or the value isn't a Style, which leaves the label unstyled.
	/// </summary>
	private Style FindStyle(string key)
	{
		if (Resources.TryGetValue(key, out var value))
			return value as Style;
		return Application.Current.Resources.TryGetValue(key, out value) ? value as Style : null;
	}
}
