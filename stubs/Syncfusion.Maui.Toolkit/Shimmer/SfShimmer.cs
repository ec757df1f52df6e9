// Stand-in for Syncfusion's SfShimmer: while IsActive it shows its CustomView (the placeholder drawn
// while data loads), otherwise its Content. Nothing is animated.
namespace Syncfusion.Maui.Toolkit.Shimmer;

[ContentProperty(nameof(Content))]
public class SfShimmer : Grid
{
	public static readonly BindableProperty IsActiveProperty =
		BindableProperty.Create(nameof(IsActive), typeof(bool), typeof(SfShimmer), false, propertyChanged: OnViewChanged);

	public static readonly BindableProperty CustomViewProperty =
		BindableProperty.Create(nameof(CustomView), typeof(View), typeof(SfShimmer), propertyChanged: OnViewChanged);

	public static readonly BindableProperty ContentProperty =
		BindableProperty.Create(nameof(Content), typeof(View), typeof(SfShimmer), propertyChanged: OnViewChanged);

	public bool IsActive
	{
		get => (bool)GetValue(IsActiveProperty);
		set => SetValue(IsActiveProperty, value);
	}

	public View? CustomView
	{
		get => (View?)GetValue(CustomViewProperty);
		set => SetValue(CustomViewProperty, value);
	}

	public View? Content
	{
		get => (View?)GetValue(ContentProperty);
		set => SetValue(ContentProperty, value);
	}

	static void OnViewChanged(BindableObject bindable, object oldValue, object newValue)
	{
		var shimmer = (SfShimmer)bindable;
		shimmer.Children.Clear();
		// With IsActive set and no CustomView this stub shows nothing, unlike Syncfusion's
		// SfShimmer, which then draws its built-in Type placeholder.
		if ((shimmer.IsActive ? shimmer.CustomView : shimmer.Content) is { } shown)
			shimmer.Children.Add(shown);
	}
}
