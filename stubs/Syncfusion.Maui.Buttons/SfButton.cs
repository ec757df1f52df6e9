// Stand-in for Syncfusion's SfButton: a MAUI Button (through the core ButtonBase) that also takes a
// border Stroke and StrokeThickness. The host prints and taps it as any button.
using Syncfusion.Maui.Core;

namespace Syncfusion.Maui.Buttons;

public class SfButton : ButtonBase
{
	public static readonly BindableProperty StrokeProperty =
		BindableProperty.Create(nameof(Stroke), typeof(Brush), typeof(SfButton));

	public static readonly BindableProperty StrokeThicknessProperty =
		BindableProperty.Create(nameof(StrokeThickness), typeof(double), typeof(SfButton), 0d);

	public Brush? Stroke
	{
		get => (Brush?)GetValue(StrokeProperty);
		set => SetValue(StrokeProperty, value);
	}

	public double StrokeThickness
	{
		get => (double)GetValue(StrokeThicknessProperty);
		set => SetValue(StrokeThicknessProperty, value);
	}
}
