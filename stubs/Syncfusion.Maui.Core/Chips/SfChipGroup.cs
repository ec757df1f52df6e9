// Stand-in for Syncfusion's chip group: one chip (a button) per item of ItemsSource, laid out in
// ChipLayout (a horizontal stack until the app sets another layout). Tapping a chip selects or
// deselects its item and raises SelectionChanged; a selected chip shows "✓ " before its text.
// ChipType Choice keeps one item in SelectedItem; ChipType Filter keeps the selected items in an
// ObservableCollection<object> there. Setting SelectedItem, SelectedIndex or SelectedChips from code
// selects the chips and raises no event.
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using SelectionChangedEventArgs = Syncfusion.Maui.Core.Chips.SelectionChangedEventArgs;

namespace Syncfusion.Maui.Core;

public enum SfChipsType
{
	Choice,
	Filter,
}

public class SfChipGroup : ContentView
{
	public static readonly BindableProperty ItemsSourceProperty =
		BindableProperty.Create(nameof(ItemsSource), typeof(IList), typeof(SfChipGroup), propertyChanged: (b, _, _) => ((SfChipGroup)b).Build());

	public static readonly BindableProperty SelectedItemProperty =
		BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(SfChipGroup), defaultBindingMode: BindingMode.TwoWay, propertyChanged: (b, _, _) => ((SfChipGroup)b).ShowSelection());

	readonly List<SfChip> _chips = new();
	Layout _chipLayout = new HorizontalStackLayout();
	SfChipsType _chipType;
	string? _displayMemberPath;
	bool _showing;

	public SfChipGroup()
	{
		Content = _chipLayout;
		SelectedChips.CollectionChanged += OnSelectedChipsChanged;
	}

	/// <summary>Raised when a tap selects or deselects a chip.</summary>
	public event EventHandler<SelectionChangedEventArgs>? SelectionChanged;

	public IList? ItemsSource
	{
		get => (IList?)GetValue(ItemsSourceProperty);
		set => SetValue(ItemsSourceProperty, value);
	}

	public object? SelectedItem
	{
		get => GetValue(SelectedItemProperty);
		set => SetValue(SelectedItemProperty, value);
	}

	public SfChipsType ChipType
	{
		get => _chipType;
		set { _chipType = value; ShowSelection(); }
	}

	/// <summary>The item property a chip shows; the item itself when none is named.</summary>
	public string? DisplayMemberPath
	{
		get => _displayMemberPath;
		set { _displayMemberPath = value; Build(); }
	}

	public Layout ChipLayout
	{
		get => _chipLayout;
		set { _chipLayout = value; Build(); }
	}

	public IReadOnlyList<SfChip> Items => _chips;

	public ObservableCollection<SfChip> SelectedChips { get; } = new();

	public int SelectedIndex
	{
		get => _chips.FindIndex(c => c.IsSelected);
		set => SelectedItem = ItemsSource is { } items && value >= 0 && value < items.Count
			? ChipType == SfChipsType.Filter ? new ObservableCollection<object> { items[value]! } : items[value]
			: null;
	}

	void Build()
	{
		_chips.Clear();
		_chipLayout.Clear();
		foreach (var item in ItemsSource ?? Array.Empty<object>())
		{
			var text = (_displayMemberPath is { Length: > 0 } path ? item?.GetType().GetProperty(path)?.GetValue(item) : item)?.ToString();
			var chip = new SfChip(item, text ?? string.Empty);
			chip.Tapped += (_, _) => OnChipTapped(chip);
			_chips.Add(chip);
			_chipLayout.Add(chip);
		}
		Content = _chipLayout;
		ShowSelection();
	}

	bool IsSelected(object? item) => ChipType == SfChipsType.Filter
		? SelectedItem is IList selected && selected.Contains(item)
		: SelectedItem is not null && Equals(SelectedItem, item);

	void ShowSelection()
	{
		_showing = true;
		SelectedChips.Clear();
		foreach (var chip in _chips)
		{
			chip.IsSelected = IsSelected(chip.DataItem);
			if (chip.IsSelected)
				SelectedChips.Add(chip);
		}
		_showing = false;
	}

	void OnSelectedChipsChanged(object? sender, NotifyCollectionChangedEventArgs e)
	{
		if (_showing)
			return;
		var items = SelectedChips.Where(c => c is not null).Select(c => c.DataItem);
		SelectedItem = ChipType == SfChipsType.Filter ? new ObservableCollection<object>(items!) : items.LastOrDefault();
	}

	void OnChipTapped(SfChip chip)
	{
		var item = chip.DataItem!;
		var removed = new List<object>();
		object? added = null;
		if (ChipType == SfChipsType.Filter)
		{
			var selected = new ObservableCollection<object>(SelectedItem as IEnumerable<object> ?? []);
			if (selected.Remove(item))
				removed.Add(item);
			else
				selected.Add(added = item);
			SelectedItem = selected;
		}
		else
		{
			if (SelectedItem is { } previous)
				removed.Add(previous);
			added = chip.IsSelected ? null : item;
			SelectedItem = added;
		}
		SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(added, removed));
	}
}

/// <summary>One chip: a button showing the item's text, marked "✓ " while selected.</summary>
public class SfChip : ContentView
{
	readonly Button _button = new();
	bool _isSelected;

	internal SfChip(object? item, string text)
	{
		DataItem = item;
		Text = text;
		Content = _button;
		_button.Clicked += (_, _) => Tapped?.Invoke(this, EventArgs.Empty);
		IsSelected = false;
	}

	public string Text { get; }

	internal object? DataItem { get; }

	internal event EventHandler? Tapped;

	internal bool IsSelected
	{
		get => _isSelected;
		set
		{
			_isSelected = value;
			_button.Text = (value ? "✓ " : string.Empty) + Text;
		}
	}
}
