// Stand-in for Syncfusion's SfListView: each item of ItemsSource built from ItemTemplate (or the
// template its DataTemplateSelector picks) as a real child view, in a stack that runs across when
// Orientation is Horizontal. When DataSource holds a group descriptor, each group comes under a header
// built from GroupHeaderTemplate and bound to the group (its key when there is no template). Tapping
// an item raises ItemTapped and, unless SelectionMode is None, selects it (Multiple: selects or
// deselects it) and raises SelectionChanged. The items are built again when ItemsSource, its content,
// a template or the grouping changes. Scroll bars, item size and spacing, the selection gesture and
// the selection colour are kept and change nothing here.
using System.Collections;
using System.Collections.Specialized;
using Syncfusion.Maui.DataSource;

namespace Syncfusion.Maui.ListView;

/// <summary>
/// Syncfusion's SfListView also offers a SingleDeselect mode, where a second tap on the selected
/// item clears it; this stub has no such member, and in Single mode a second tap on the selected
/// item changes nothing.
/// </summary>
public enum SelectionMode
{
	None,
	Single,
	Multiple,
}

/// <summary>
/// Only Tap is defined here. Syncfusion's TouchGesture also has DoubleTap and LongPress.
/// </summary>
public enum TouchGesture
{
	Tap,
}

public class SfListView : ContentView
{
	public static readonly BindableProperty ItemsSourceProperty =
		BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SfListView), propertyChanged: OnItemsSourceChanged);

	public static readonly BindableProperty ItemTemplateProperty =
		BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(SfListView), propertyChanged: (b, _, _) => ((SfListView)b).Build());

	public static readonly BindableProperty GroupHeaderTemplateProperty =
		BindableProperty.Create(nameof(GroupHeaderTemplate), typeof(DataTemplate), typeof(SfListView), propertyChanged: (b, _, _) => ((SfListView)b).Build());

	public static readonly BindableProperty SelectionModeProperty =
		BindableProperty.Create(nameof(SelectionMode), typeof(SelectionMode), typeof(SfListView), SelectionMode.Single);

	public static readonly BindableProperty SelectedItemProperty =
		BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(SfListView), defaultBindingMode: BindingMode.TwoWay);

	public static readonly BindableProperty ScrollBarVisibilityProperty =
		BindableProperty.Create(nameof(ScrollBarVisibility), typeof(ScrollBarVisibility), typeof(SfListView), ScrollBarVisibility.Default);

	readonly StackLayout _items = new();
	/// <summary>
	/// Multiple mode keeps its picks only in this private list. Syncfusion's SfListView exposes
	/// them through a SelectedItems collection, which this stub lacks, so outside code sees just
	/// SelectedItem (the last pick).
	/// </summary>
	readonly List<object> _selected = new();

	public SfListView()
	{
		Content = _items;
		DataSource.GroupDescriptors.CollectionChanged += (_, _) => Build();
	}

	public event EventHandler<ItemTappedEventArgs>? ItemTapped;

	public event EventHandler<ItemSelectionChangedEventArgs>? SelectionChanged;

	public IEnumerable? ItemsSource
	{
		get => (IEnumerable?)GetValue(ItemsSourceProperty);
		set => SetValue(ItemsSourceProperty, value);
	}

	public DataTemplate? ItemTemplate
	{
		get => (DataTemplate?)GetValue(ItemTemplateProperty);
		set => SetValue(ItemTemplateProperty, value);
	}

	public DataTemplate? GroupHeaderTemplate
	{
		get => (DataTemplate?)GetValue(GroupHeaderTemplateProperty);
		set => SetValue(GroupHeaderTemplateProperty, value);
	}

	public SelectionMode SelectionMode
	{
		get => (SelectionMode)GetValue(SelectionModeProperty);
		set => SetValue(SelectionModeProperty, value);
	}

	public object? SelectedItem
	{
		get => GetValue(SelectedItemProperty);
		set => SetValue(SelectedItemProperty, value);
	}

	public ScrollBarVisibility ScrollBarVisibility
	{
		get => (ScrollBarVisibility)GetValue(ScrollBarVisibilityProperty);
		set => SetValue(ScrollBarVisibilityProperty, value);
	}

	public ListDataSource DataSource { get; } = new();

	public ItemsLayoutOrientation Orientation
	{
		get => _items.Orientation == StackOrientation.Horizontal ? ItemsLayoutOrientation.Horizontal : ItemsLayoutOrientation.Vertical;
		set => _items.Orientation = value == ItemsLayoutOrientation.Horizontal ? StackOrientation.Horizontal : StackOrientation.Vertical;
	}

	public double ItemSize { get; set; }

	public Thickness ItemSpacing { get; set; }

	public TouchGesture SelectionGesture { get; set; }

	public Brush? SelectionBackground { get; set; }

	static void OnItemsSourceChanged(BindableObject bindable, object? oldValue, object? newValue)
	{
		var list = (SfListView)bindable;
		if (oldValue is INotifyCollectionChanged oldItems)
			oldItems.CollectionChanged -= list.OnItemsChanged;
		if (newValue is INotifyCollectionChanged newItems)
			newItems.CollectionChanged += list.OnItemsChanged;
		list.Build();
	}

	void OnItemsChanged(object? sender, NotifyCollectionChangedEventArgs e) => Build();

	void Build()
	{
		_items.Clear();
		var items = ItemsSource?.Cast<object>().ToList() ?? [];
		if (DataSource.GroupDescriptors.Count == 0)
		{
			foreach (var item in items)
				_items.Add(Create(ItemTemplate, item, true));
			return;
		}
		foreach (var group in DataSource.Group(items))
		{
			_items.Add(Create(GroupHeaderTemplate, group, false));
			foreach (var item in group.Items)
				_items.Add(Create(ItemTemplate, item, true));
		}
	}

	View Create(DataTemplate? template, object item, bool tappable)
	{
		var chosen = template is DataTemplateSelector selector ? selector.SelectTemplate(item, this) : template;
		var view = chosen?.CreateContent() as View ?? new Label { Text = item.ToString() };
		var container = new ContentView { Content = view, BindingContext = item };
		if (tappable)
		{
			var tap = new TapGestureRecognizer();
			tap.Tapped += (_, _) => OnItemTapped(item);
			container.GestureRecognizers.Add(tap);
		}
		return container;
	}

	void OnItemTapped(object item)
	{
		ItemTapped?.Invoke(this, new ItemTappedEventArgs(item));
		var added = new List<object>();
		var removed = new List<object>();
		switch (SelectionMode)
		{
			case SelectionMode.Single when !Equals(SelectedItem, item):
				if (SelectedItem is { } previous)
					removed.Add(previous);
				added.Add(item);
				SelectedItem = item;
				break;
			case SelectionMode.Multiple:
				if (_selected.Remove(item))
					removed.Add(item);
				else
				{
					_selected.Add(item);
					added.Add(item);
				}
				SelectedItem = _selected.LastOrDefault();
				break;
			default:
				return;
		}
		SelectionChanged?.Invoke(this, new ItemSelectionChangedEventArgs(added, removed));
	}
}

public class ItemTappedEventArgs(object dataItem) : EventArgs
{
	public object DataItem { get; } = dataItem;
}

public class ItemSelectionChangedEventArgs(IList<object> addedItems, IList<object> removedItems) : EventArgs
{
	public IList<object> AddedItems { get; } = addedItems;

	public IList<object> RemovedItems { get; } = removedItems;
}
