// Stand-in for Syncfusion's SfPopup: a view that shows nothing while closed. While IsOpen it shows its
// HeaderTitle, a close button (named "Close", when ShowCloseButton) and a fresh view built from
// ContentTemplate, which shares the popup's BindingContext; opening raises Opened. Show opens it, the
// close button or IsOpen = false closes it. Animation, sizing, the footer switch, StaysOpen (a tap
// outside has no place here) and PopupStyle are kept and change nothing here.
namespace Syncfusion.Maui.Popup;

public enum PopupAnimationMode
{
	None,
	Fade,
}

public enum PopupAutoSizeMode
{
	None,
	Width,
	Height,
}

public class SfPopup : ContentView
{
	public static readonly BindableProperty IsOpenProperty =
		BindableProperty.Create(nameof(IsOpen), typeof(bool), typeof(SfPopup), false, BindingMode.TwoWay, propertyChanged: (b, _, _) => ((SfPopup)b).Refresh());

	public static readonly BindableProperty HeaderTitleProperty =
		BindableProperty.Create(nameof(HeaderTitle), typeof(string), typeof(SfPopup), propertyChanged: (b, _, _) => ((SfPopup)b).Refresh());

	public static readonly BindableProperty ShowCloseButtonProperty =
		BindableProperty.Create(nameof(ShowCloseButton), typeof(bool), typeof(SfPopup), false);

	public static readonly BindableProperty StaysOpenProperty =
		BindableProperty.Create(nameof(StaysOpen), typeof(bool), typeof(SfPopup), false);

	public static readonly BindableProperty ShowFooterProperty =
		BindableProperty.Create(nameof(ShowFooter), typeof(bool), typeof(SfPopup), false);

	public static readonly BindableProperty AnimationModeProperty =
		BindableProperty.Create(nameof(AnimationMode), typeof(PopupAnimationMode), typeof(SfPopup), PopupAnimationMode.None);

	public static readonly BindableProperty AutoSizeModeProperty =
		BindableProperty.Create(nameof(AutoSizeMode), typeof(PopupAutoSizeMode), typeof(SfPopup), PopupAutoSizeMode.None);

	public static readonly BindableProperty PopupStyleProperty =
		BindableProperty.Create(nameof(PopupStyle), typeof(PopupStyle), typeof(SfPopup), propertyChanged: (b, _, n) => { if (n is PopupStyle style) style.Parent = (Element)b; });

	public static readonly BindableProperty ContentTemplateProperty =
		BindableProperty.Create(nameof(ContentTemplate), typeof(DataTemplate), typeof(SfPopup));

	readonly Label _header = new();
	readonly Button _close = new() { StyleId = "Close" };

	public SfPopup() => _close.Clicked += (_, _) => IsOpen = false;

	public event EventHandler? Opened;

	public bool IsOpen
	{
		get => (bool)GetValue(IsOpenProperty);
		set => SetValue(IsOpenProperty, value);
	}

	public string? HeaderTitle
	{
		get => (string?)GetValue(HeaderTitleProperty);
		set => SetValue(HeaderTitleProperty, value);
	}

	public bool ShowCloseButton
	{
		get => (bool)GetValue(ShowCloseButtonProperty);
		set => SetValue(ShowCloseButtonProperty, value);
	}

	public bool StaysOpen
	{
		get => (bool)GetValue(StaysOpenProperty);
		set => SetValue(StaysOpenProperty, value);
	}

	public bool ShowFooter
	{
		get => (bool)GetValue(ShowFooterProperty);
		set => SetValue(ShowFooterProperty, value);
	}

	public PopupAnimationMode AnimationMode
	{
		get => (PopupAnimationMode)GetValue(AnimationModeProperty);
		set => SetValue(AnimationModeProperty, value);
	}

	public PopupAutoSizeMode AutoSizeMode
	{
		get => (PopupAutoSizeMode)GetValue(AutoSizeModeProperty);
		set => SetValue(AutoSizeModeProperty, value);
	}

	public PopupStyle? PopupStyle
	{
		get => (PopupStyle?)GetValue(PopupStyleProperty);
		set => SetValue(PopupStyleProperty, value);
	}

	public DataTemplate? ContentTemplate
	{
		get => (DataTemplate?)GetValue(ContentTemplateProperty);
		set => SetValue(ContentTemplateProperty, value);
	}

	/// <summary>Opens the popup; where it stands on the screen has no meaning here.</summary>
	public void Show(bool atTouchPoint = false) => IsOpen = true;

	void Refresh()
	{
		_header.Text = HeaderTitle;
		if (!IsOpen)
		{
			(Content as Layout)?.Clear();
			Content = null;
			return;
		}
		if (Content is not null)
			return;
		var panel = new VerticalStackLayout { _header };
		if (ShowCloseButton)
			panel.Add(_close);
		if (ContentTemplate?.CreateContent() is View content)
			panel.Add(content);
		Content = panel;
		Opened?.Invoke(this, EventArgs.Empty);
	}
}
