// Stand-in for Syncfusion's DoughnutSeries: draws no ring; it shows one data label per item of
// ItemsSource. Each label is built from LabelTemplate with a ChartDataLabel for the item as its binding
// context and, as a chart draws it into its plot, shown as one line: the texts of its labels joined.
using System.Collections;

namespace Syncfusion.Maui.Toolkit.Charts;

public class DoughnutSeries : VerticalStackLayout
{
	public static readonly BindableProperty ItemsSourceProperty =
		BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(DoughnutSeries), propertyChanged: OnLabelsChanged);

	public static readonly BindableProperty PaletteBrushesProperty =
		BindableProperty.Create(nameof(PaletteBrushes), typeof(IList<Brush>), typeof(DoughnutSeries));

	public static readonly BindableProperty LabelTemplateProperty =
		BindableProperty.Create(nameof(LabelTemplate), typeof(DataTemplate), typeof(DoughnutSeries), propertyChanged: OnLabelsChanged);

	public static readonly BindableProperty ShowDataLabelsProperty =
		BindableProperty.Create(nameof(ShowDataLabels), typeof(bool), typeof(DoughnutSeries), false, propertyChanged: OnLabelsChanged);

	public IEnumerable? ItemsSource
	{
		get => (IEnumerable?)GetValue(ItemsSourceProperty);
		set => SetValue(ItemsSourceProperty, value);
	}

	/// <summary>The segments' fills, in item order.</summary>
	public IList<Brush>? PaletteBrushes
	{
		get => (IList<Brush>?)GetValue(PaletteBrushesProperty);
		set => SetValue(PaletteBrushesProperty, value);
	}

	public DataTemplate? LabelTemplate
	{
		get => (DataTemplate?)GetValue(LabelTemplateProperty);
		set => SetValue(LabelTemplateProperty, value);
	}

	public bool ShowDataLabels
	{
		get => (bool)GetValue(ShowDataLabelsProperty);
		set => SetValue(ShowDataLabelsProperty, value);
	}

	public string? XBindingPath { get; set; }
	public string? YBindingPath { get; set; }
	public bool EnableTooltip { get; set; }
	public double Radius { get; set; }
	public double InnerRadius { get; set; }
	public CircularDataLabelSettings? DataLabelSettings { get; set; }

	static void OnLabelsChanged(BindableObject bindable, object oldValue, object newValue)
	{
		var series = (DoughnutSeries)bindable;
		series.Children.Clear();
		if (!series.ShowDataLabels || series.LabelTemplate is null || series.ItemsSource is null)
			return;
		foreach (var item in series.ItemsSource)
		{
			var label = (View)series.LabelTemplate.CreateContent();
			label.BindingContext = new ChartDataLabel { Item = item };
			series.Children.Add(new Label { Text = string.Concat(Texts(label)) });
		}
	}

	static IEnumerable<string?> Texts(Element element) => element is Label label
		? [label.Text]
		: ((IVisualTreeElement)element).GetVisualChildren().OfType<Element>().SelectMany(Texts);
}

/// <summary>One data label: the item it stands for.</summary>
public class ChartDataLabel
{
	public object? Item { get; set; }
}
