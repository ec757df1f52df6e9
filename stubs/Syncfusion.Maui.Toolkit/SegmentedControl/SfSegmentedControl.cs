// Stand-in for Syncfusion's SfSegmentedControl: one radio button per segment, built from plain MAUI
// views, so the chosen segment shows and a tap on another one selects it.
using System.Collections;

namespace Syncfusion.Maui.Toolkit.SegmentedControl;

public class SfSegmentItem
{
	public string Text { get; set; }

	/// <summary>
	/// This image is not shown, since Build gives each segment only its Text; Syncfusion's control
	/// draws it in the segment.
	/// </summary>
	public ImageSource ImageSource { get; set; }

	public double ImageSize { get; set; }
}

public class SfSegmentedControl : ContentView
{
	public static readonly BindableProperty ItemsSourceProperty =
		BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SfSegmentedControl), propertyChanged: (b, _, _) => ((SfSegmentedControl)b).Build());

	public static readonly BindableProperty SelectedIndexProperty =
		BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(SfSegmentedControl), 0, BindingMode.TwoWay, propertyChanged: (b, _, _) => ((SfSegmentedControl)b).Check());

	/// <summary>
	/// This value is kept but unused here; Syncfusion's control sizes each segment by it.
	/// </summary>
	public static readonly BindableProperty SegmentWidthProperty =
		BindableProperty.Create(nameof(SegmentWidth), typeof(double), typeof(SfSegmentedControl), 0d);

	readonly HorizontalStackLayout _segments = new();

	public SfSegmentedControl() => Content = _segments;

	public IEnumerable ItemsSource
	{
		get => (IEnumerable)GetValue(ItemsSourceProperty);
		set => SetValue(ItemsSourceProperty, value);
	}

	public int SelectedIndex
	{
		get => (int)GetValue(SelectedIndexProperty);
		set => SetValue(SelectedIndexProperty, value);
	}

	public double SegmentWidth
	{
		get => (double)GetValue(SegmentWidthProperty);
		set => SetValue(SegmentWidthProperty, value);
	}

	void Build()
	{
		_segments.Clear();
		foreach (var item in ItemsSource?.Cast<object>() ?? [])
		{
			var index = _segments.Count;
			var segment = new RadioButton { Content = (item as SfSegmentItem)?.Text ?? item.ToString() };
			segment.CheckedChanged += (_, e) => { if (e.Value) SelectedIndex = index; };
			_segments.Add(segment);
		}
		Check();
	}

	void Check()
	{
		for (var i = 0; i < _segments.Count; i++)
			((RadioButton)_segments[i]).IsChecked = i == SelectedIndex;
	}
}
