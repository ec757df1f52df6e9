// Stand-in for Syncfusion's SfTabView, built from plain MAUI views: a header row with a button per tab
// (the selected one shown as *Header*) above the selected tab's content. A tap on a header raises
// SelectionChanging, which may cancel, and then selects the tab.
using System.Collections.ObjectModel;

namespace Syncfusion.Maui.Toolkit.TabView;

public enum TabBarPlacement { Top, Bottom }

public enum TabImagePosition { Left, Top, Right, Bottom }

public class SelectionChangingEventArgs : EventArgs
{
	/// <summary>The index of the tab about to be selected.</summary>
	public int Index { get; internal set; }

	public bool Cancel { get; set; }
}

public class SfTabItem : Element
{
	View? _content;

	public string? Header { get; set; }

	public ImageSource? ImageSource { get; set; }

	public TabImagePosition ImagePosition { get; set; }

	public Color? TextColor { get; set; }

	public View? Content
	{
		get => _content;
		set
		{
			_content = value;
			ContentChanged?.Invoke(this, EventArgs.Empty);
		}
	}

	internal event EventHandler? ContentChanged;
}

public class SfTabView : ContentView
{
	public static readonly BindableProperty SelectedIndexProperty =
		BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(SfTabView), 0, BindingMode.TwoWay, propertyChanged: (b, _, _) => ((SfTabView)b).Build());

	readonly HorizontalStackLayout _headers = new();
	readonly ContentView _selected = new();

	public SfTabView()
	{
		Items.CollectionChanged += (_, e) =>
		{
			foreach (var item in e.NewItems?.OfType<SfTabItem>() ?? [])
				item.ContentChanged += (_, _) => Build();
			Build();
		};
		Content = new VerticalStackLayout { _headers, _selected };
	}

	public ObservableCollection<SfTabItem> Items { get; } = new();

	public int SelectedIndex
	{
		get => (int)GetValue(SelectedIndexProperty);
		set => SetValue(SelectedIndexProperty, value);
	}

	public TabBarPlacement TabBarPlacement { get; set; }

	public Brush? IndicatorBackground { get; set; }

	public Brush? TabBarBackground { get; set; }

	public double TabBarHeight { get; set; }

	public event EventHandler<SelectionChangingEventArgs>? SelectionChanging;

	void Build()
	{
		_headers.Clear();
		foreach (var item in Items)
		{
			var header = new Button { Text = Items.IndexOf(item) == SelectedIndex ? $"*{item.Header}*" : item.Header };
			header.Clicked += (_, _) => Select(Items.IndexOf(item));
			_headers.Add(header);
		}
		_selected.Content = SelectedIndex >= 0 && SelectedIndex < Items.Count ? Items[SelectedIndex].Content : null;
	}

	void Select(int index)
	{
		if (index == SelectedIndex)
			return;
		var args = new SelectionChangingEventArgs { Index = index };
		SelectionChanging?.Invoke(this, args);
		if (!args.Cancel)
			SelectedIndex = index;
	}
}
