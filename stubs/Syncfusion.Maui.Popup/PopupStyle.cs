// Stand-in for Syncfusion's popup style: the colours, corners and header font a popup is drawn with.
// They are kept (and follow theme and resource changes through the popup they are set on) but
// change nothing in the text the host prints.
namespace Syncfusion.Maui.Popup;

public class PopupStyle : Element
{
	public static readonly BindableProperty PopupBackgroundProperty =
		BindableProperty.Create(nameof(PopupBackground), typeof(Color), typeof(PopupStyle));

	public static readonly BindableProperty CornerRadiusProperty =
		BindableProperty.Create(nameof(CornerRadius), typeof(CornerRadius), typeof(PopupStyle), default(CornerRadius));

	public static readonly BindableProperty StrokeProperty =
		BindableProperty.Create(nameof(Stroke), typeof(Color), typeof(PopupStyle));

	public static readonly BindableProperty StrokeThicknessProperty =
		BindableProperty.Create(nameof(StrokeThickness), typeof(double), typeof(PopupStyle), 0d);

	public static readonly BindableProperty HasShadowProperty =
		BindableProperty.Create(nameof(HasShadow), typeof(bool), typeof(PopupStyle), false);

	public static readonly BindableProperty HeaderFontSizeProperty =
		BindableProperty.Create(nameof(HeaderFontSize), typeof(double), typeof(PopupStyle), 0d);

	public static readonly BindableProperty HeaderFontAttributeProperty =
		BindableProperty.Create(nameof(HeaderFontAttribute), typeof(FontAttributes), typeof(PopupStyle), FontAttributes.None);

	public static readonly BindableProperty HeaderTextColorProperty =
		BindableProperty.Create(nameof(HeaderTextColor), typeof(Color), typeof(PopupStyle));

	public Color? PopupBackground
	{
		get => (Color?)GetValue(PopupBackgroundProperty);
		set => SetValue(PopupBackgroundProperty, value);
	}

	public CornerRadius CornerRadius
	{
		get => (CornerRadius)GetValue(CornerRadiusProperty);
		set => SetValue(CornerRadiusProperty, value);
	}

	public Color? Stroke
	{
		get => (Color?)GetValue(StrokeProperty);
		set => SetValue(StrokeProperty, value);
	}

	public double StrokeThickness
	{
		get => (double)GetValue(StrokeThicknessProperty);
		set => SetValue(StrokeThicknessProperty, value);
	}

	public bool HasShadow
	{
		get => (bool)GetValue(HasShadowProperty);
		set => SetValue(HasShadowProperty, value);
	}

	public double HeaderFontSize
	{
		get => (double)GetValue(HeaderFontSizeProperty);
		set => SetValue(HeaderFontSizeProperty, value);
	}

	public FontAttributes HeaderFontAttribute
	{
		get => (FontAttributes)GetValue(HeaderFontAttributeProperty);
		set => SetValue(HeaderFontAttributeProperty, value);
	}

	public Color? HeaderTextColor
	{
		get => (Color?)GetValue(HeaderTextColorProperty);
		set => SetValue(HeaderTextColorProperty, value);
	}
}
