// The platform's "screen": the visible page read as indented text, one line per control a user can
// see, each line remembering the element it stands for so that commands can reach it.
using System.Collections;
using System.Runtime.CompilerServices;
using System.Text;

namespace MauiHost;

public sealed record ScreenLine(int Indent, string Text, string? Key, Element? Target);

sealed class Screen
{
	static readonly ConditionalWeakTable<ItemsView, Dictionary<object, View>> ItemViews = new();
	readonly List<ScreenLine> _lines = new();
	readonly List<Element> _elements = new();

	public IReadOnlyList<ScreenLine> Lines => _lines;

	/// <summary>Every visible element, in screen order.</summary>
	public IReadOnlyList<Element> Elements => _elements;

	public static Screen Read(Window window, DialogRequest? dialog)
	{
		var screen = new Screen();
		var page = window.Navigation.ModalStack.LastOrDefault() ?? window.Page;
		if (page is not null)
			screen.ReadPage(page, 0);
		if (dialog is not null)
		{
			screen.Add(0, $"** {dialog.Kind}: {dialog.Title}", null, null);
			if (!string.IsNullOrEmpty(dialog.Message))
				screen.Add(1, dialog.Message, null, null);
			foreach (var button in dialog.Buttons)
				screen.Add(1, $"[{button}]", button, null);
		}
		screen.Number();
		return screen;
	}

	public override string ToString()
	{
		var text = new StringBuilder();
		foreach (var line in _lines)
		{
			var indent = new string(' ', line.Indent * 2);
			text.Append(indent).AppendLine(line.Text.Replace("\n", "\n" + indent + "  "));
		}
		return text.ToString();
	}

	void Add(int indent, string text, string? key, Element? target) => _lines.Add(new(indent, text, key, target));

	/// <summary>Lines that share a key are numbered (#1, #2 …) so that each can be named.</summary>
	void Number()
	{
		foreach (var group in _lines.Select((l, i) => (l, i)).Where(x => x.l.Key is not null).GroupBy(x => (x.l.Key, x.l.Target is Button or ImageButton)).Where(g => g.Count() > 1))
		{
			var n = 0;
			foreach (var (line, i) in group)
				_lines[i] = line with { Text = $"{line.Text} #{++n}", Key = $"{line.Key}#{n}" };
		}
	}

	void ReadPage(Page page, int indent)
	{
		switch (page)
		{
			case Shell shell:
				var items = shell.Items.Where(i => i.IsVisible).SelectMany(i => i.Items).Where(s => s.IsVisible).ToList();
				if (items.Count > 1)
					Add(indent, "Tabs: " + string.Join(" | ", items.Select(s => s == shell.CurrentItem?.CurrentItem ? $"*{s.Title}*" : s.Title)), null, null);
				var current = shell.CurrentPage;
				if (current is not null)
				{
					var back = shell.CurrentItem?.CurrentItem?.Stack.Count > 1;
					ReadTitle(current, indent, back, Shell.GetTitleView(current));
					ReadContent(current, indent + 1);
				}
				return;
			case NavigationPage navigation:
				if (navigation.CurrentPage is { } top)
				{
					var bar = NavigationPage.GetHasNavigationBar(top) && NavigationPage.GetHasNavigationBar(navigation);
					ReadTitle(top, indent, bar && navigation.Navigation.NavigationStack.Count > 1 && NavigationPage.GetHasBackButton(top), bar ? NavigationPage.GetTitleView(top) : null);
					ReadContent(top, indent + 1);
				}
				return;
			case TabbedPage tabbed:
				Add(indent, "Tabs: " + string.Join(" | ", tabbed.Children.Select(c => c == tabbed.CurrentPage ? $"*{c.Title}*" : c.Title)), null, null);
				if (tabbed.CurrentPage is not null)
					ReadPage(tabbed.CurrentPage, indent);
				return;
			case FlyoutPage flyout:
				if (flyout.IsPresented)
					ReadPage(flyout.Flyout, indent);
				ReadPage(flyout.Detail, indent);
				return;
			default:
				ReadTitle(page, indent, false, null);
				ReadContent(page, indent + 1);
				return;
		}
	}

	void ReadTitle(Page page, int indent, bool back, View? titleView)
	{
		Add(indent, $"== {(string.IsNullOrEmpty(page.Title) ? page.GetType().Name : page.Title)} ==" + (back ? "  [<]" : string.Empty), null, page);
		if (titleView is not null)
			ReadView(titleView, indent + 1);
		foreach (var item in page.ToolbarItems)
			Add(indent + 1, $"[{item.Text}]" + (item.IsEnabled ? string.Empty : " (disabled)"), item.Text, item);
	}

	void ReadContent(Page page, int indent)
	{
		if (page is ContentPage { Content: { } content })
			ReadView(content, indent);
		else if (page is TemplatedPage)
			ReadChildren(page, indent);
	}

	void ReadChildren(Element element, int indent)
	{
		var children = ((IVisualTreeElement)element).GetVisualChildren().OfType<Element>().ToList();
		var visible = children.Count(c => c is not VisualElement v || v.IsVisible);
		foreach (var child in children)
			ReadView(child, visible > 1 && element is not Page ? indent + 1 : indent);
	}

	static string Name(Element e) => string.IsNullOrEmpty(e.StyleId) ? string.Empty : e.StyleId;

	static string Named(Element e, string kind) => Name(e) is { Length: > 0 } n ? $"{kind} {n}" : kind;

	void ReadView(Element element, int indent)
	{
		// Only IsVisible hides an element. One that is scrolled out of view, clipped, covered or
		// fully transparent is still listed, though a device screen would not show it.
		if (element is VisualElement { IsVisible: false })
			return;
		_elements.Add(element);
		switch (element)
		{
			case Label label:
				// Text is shown whole; MaxLines and LineBreakMode, which truncate it on a device,
				// are not applied.
				var text = Glyphs(label.FormattedText is { } formatted ? string.Concat(formatted.Spans.Select(s => s.Text)) : label.Text);
				if (!string.IsNullOrEmpty(text))
					Add(indent, text, text, label);
				return;
			case Button button:
				var caption = !string.IsNullOrEmpty(button.Text) ? Glyphs(button.Text) : Name(button) is { Length: > 0 } n ? n : Describe(button.ImageSource) ?? "button";
				Add(indent, $"[{caption}]" + (button.IsEnabled ? string.Empty : " (disabled)"), caption, button);
				return;
			case ImageButton imageButton:
				var icon = Name(imageButton) is { Length: > 0 } m ? m : Describe(imageButton.Source) ?? "image button";
				Add(indent, $"[{icon}]" + (imageButton.IsEnabled ? string.Empty : " (disabled)"), icon, imageButton);
				return;
			case Entry or Editor or SearchBar:
				var input = (InputView)element;
				var placeholder = string.IsNullOrEmpty(input.Placeholder) ? string.Empty : $" ({input.Placeholder})";
				// A text colour that the field's own style sets (e.g. a validation style) is shown.
				var colour = input.Style?.Setters.Any(s => s.Property == InputView.TextColorProperty) == true && input.TextColor is { } c ? $" (text {c.ToHex()})" : string.Empty;
				Add(indent, $"{Named(input, input.GetType().Name)}: \"{input.Text}\"{placeholder}{colour}" + (input.IsEnabled ? string.Empty : " (disabled)"), Name(input) is { Length: > 0 } k ? k : input.Placeholder, input);
				return;
			case Switch toggle:
				Add(indent, $"{Named(toggle, "Switch")}: {(toggle.IsToggled ? "on" : "off")}", Name(toggle), toggle);
				return;
			case CheckBox check:
				Add(indent, $"[{(check.IsChecked ? "x" : " ")}] {Name(check)}".TrimEnd(), Name(check), check);
				return;
			case RadioButton radio:
				var content = radio.Content?.ToString() ?? Name(radio);
				Add(indent, $"({(radio.IsChecked ? "o" : " ")}) {content}", content, radio);
				return;
			case Picker picker:
				var choices = Enumerable.Range(0, picker.Items.Count).Select(i => picker.Items[i]);
				Add(indent, $"{Named(picker, "Picker")}: \"{picker.SelectedItem switch { null => string.Empty, var s => picker.Items.ElementAtOrDefault(picker.SelectedIndex) ?? s.ToString() }}\" of [{string.Join(" | ", choices)}]", Name(picker) is { Length: > 0 } p ? p : picker.Title, picker);
				return;
			case DatePicker date:
				// The date is always written yyyy-MM-dd, and the time below hh:mm, whatever the
				// picker's Format property says; a device formats them with that property.
				Add(indent, $"{Named(date, "Date")}: {date.Date:yyyy-MM-dd}", Name(date), date);
				return;
			case TimePicker time:
				Add(indent, $"{Named(time, "Time")}: {time.Time:hh\\:mm}", Name(time), time);
				return;
			case Slider slider:
				Add(indent, $"{Named(slider, "Slider")}: {slider.Value}", Name(slider), slider);
				return;
			case Stepper stepper:
				Add(indent, $"{Named(stepper, "Stepper")}: {stepper.Value}", Name(stepper), stepper);
				return;
			case ProgressBar progress:
				Add(indent, $"{Named(progress, "Progress")}: {progress.Progress:P0}", Name(progress), progress);
				return;
			case WebView web:
				Add(indent, $"(web page {(web.Source as UrlWebViewSource)?.Url})", null, web);
				return;
			case ActivityIndicator busy:
				if (busy.IsRunning)
					Add(indent, "(busy)", null, busy);
				return;
			case Image image:
				if (image.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
				{
					var label = Name(image) is { Length: > 0 } i ? i : Describe(image.Source) ?? "image";
					Add(indent, $"[{label}]", label, image);
				}
				return;
			case CarouselView carousel:
				var all = Items(carousel.ItemsSource).ToList();
				if (all.Count > 0)
				{
					var position = Math.Clamp(carousel.Position, 0, all.Count - 1);
					Add(indent, $"{Named(carousel, "Carousel")} {position + 1} of {all.Count}", Name(carousel), carousel);
					// Only the item at Position is listed; a device carousel can also show parts
					// of the neighbouring items when peek insets are set.
					ReadItem(carousel, all[position], carousel.ItemTemplate, indent + 1);
				}
				return;
			case ItemsView items:
				ReadItemsView(items, indent);
				return;
			case ListView list:
				ReadListView(list, indent);
				return;
			case SwipeView swipe:
				if (swipe.Content is not null)
					ReadView(swipe.Content, indent);
				var actions = new[] { swipe.LeftItems, swipe.RightItems, swipe.TopItems, swipe.BottomItems }
					.SelectMany(i => i.OfType<SwipeItem>()).Where(i => i.IsVisible).ToList();
				foreach (var action in actions)
				{
					// An item with no text shows its name, else its icon.
					var label = !string.IsNullOrEmpty(action.Text) ? action.Text : Name(action) is { Length: > 0 } a ? a : Describe(action.IconImageSource) ?? "swipe";
					Add(indent + 1, $"<swipe [{label}]>", label, action);
				}
				return;
			default:
				ReadChildren(element, indent);
				return;
		}
	}

	/// <summary>An icon font's glyphs (Unicode's private use area) have no shape here: they show as their code, e.g. U+F055.</summary>
	static string Glyphs(string? text) =>
		string.Concat((text ?? string.Empty).Select(c => c is >= '\uE000' and <= '\uF8FF' ? $"U+{(int)c:X4}" : c.ToString()));

	static string? Describe(ImageSource? source) => source switch
	{
		FileImageSource file => file.File,
		FontImageSource font => Glyphs(font.Glyph),
		_ => null,
	};

	static IEnumerable<object> Items(IEnumerable? source) => source?.Cast<object>() ?? [];

	void ReadItemsView(ItemsView view, int indent)
	{
		if (view is StructuredItemsView { Header: { } header })
			ReadObject(header, view, indent);
		var items = Items(view.ItemsSource).ToList();
		if (items.Count == 0)
		{
			if (view.EmptyView is { } empty)
				ReadObject(empty, view, indent);
		}
		else if (view is GroupableItemsView { IsGrouped: true } grouped)
		{
			foreach (var group in items)
			{
				if (grouped.GroupHeaderTemplate is not null)
					ReadItem(view, group, grouped.GroupHeaderTemplate, indent);
				else
					Add(indent, group.ToString() ?? string.Empty, null, null);
				foreach (var item in Items(group as IEnumerable))
					ReadItem(view, item, view.ItemTemplate, indent + 1);
			}
		}
		else
		{
			var selected = (view as SelectableItemsView)?.SelectedItem;
			foreach (var item in items)
			{
				if (item == selected)
					Add(indent, "(selected)", null, null);
				ReadItem(view, item, view.ItemTemplate, indent);
			}
		}
		if (view is StructuredItemsView { Footer: { } footer })
			ReadObject(footer, view, indent);
	}

	void ReadObject(object value, ItemsView owner, int indent)
	{
		if (value is View view)
		{
			if (view.Parent is null)
				view.Parent = owner;
			ReadView(view, indent);
		}
		else
			Add(indent, value.ToString() ?? string.Empty, value.ToString(), owner);
	}

	/// <summary>One view per item, kept, so that what is shown is what a tap reaches.</summary>
	void ReadItem(ItemsView owner, object item, DataTemplate? template, int indent)
	{
		if (template is null)
		{
			Add(indent, item.ToString() ?? string.Empty, item.ToString(), owner);
			return;
		}
		// Views are kept per item and never recycled, and every item gets one however long the
		// list is; a device list creates views only near the visible rows and reuses them as it
		// scrolls.
		var views = ItemViews.GetOrCreateValue(owner);
		if (!views.TryGetValue(item, out var view))
		{
			var chosen = template is DataTemplateSelector selector ? selector.SelectTemplate(item, owner) : template;
			view = (View)chosen.CreateContent();
			view.BindingContext = item;
			view.Parent = owner;
			views[item] = view;
		}
		ReadView(view, indent);
	}

	void ReadListView(ListView list, int indent)
	{
		// Every cell is listed whatever the scroll position, unlike a device list, which shows
		// only the rows in its viewport.
		var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
		foreach (var cell in cells.Cast<Cell>())
		{
			switch (cell)
			{
				case TextCell textCell:
					Add(indent, textCell.Text + (string.IsNullOrEmpty(textCell.Detail) ? string.Empty : $" — {textCell.Detail}"), textCell.Text, textCell);
					break;
				case SwitchCell switchCell:
					Add(indent, $"{switchCell.Text}: {(switchCell.On ? "on" : "off")}", switchCell.Text, switchCell);
					break;
				case ViewCell { View: { } cellView }:
					ReadView(cellView, indent);
					break;
			}
		}
	}
}
