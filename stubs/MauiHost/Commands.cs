// The typed commands: what a user does with a touch screen, mouse or keyboard, delivered to the app.
using System.Collections;
using System.Globalization;

namespace MauiHost;

public sealed partial class AppHost
{
	public const string Help = """
		commands: show | tap <text|name>[#n] | doubletap <text|name> | type <name|placeholder> <text> | select <name> <index|text>
		          drag <text|name> <text|name> | tab <title> | back | answer <button|text> | wait <seconds> | notify | notify tap <id> | quit
		""";

	/// <summary>Runs one typed command and returns what the screen shows afterwards.</summary>
	public string Run(string line)
	{
		line = line.Trim();
		var space = line.IndexOf(' ');
		var verb = space < 0 ? line : line[..space];
		var rest = space < 0 ? string.Empty : line[(space + 1)..].Trim();
		string? error;
		try
		{
			error = verb switch
			{
				"" or "show" => null,
				"tap" => Ui.Invoke(() => Tap(rest, 1)),
				"doubletap" => Ui.Invoke(() => Tap(rest, 2)),
				"type" => Ui.Invoke(() => Type(rest)),
				"select" => Ui.Invoke(() => Select(rest)),
				"drag" => Ui.Invoke(() => Drag(rest)),
				"tab" => Ui.Invoke(() => Tab(rest)),
				"back" => Ui.Invoke(Back),
				"answer" => Answer(rest),
				"wait" => Wait(rest),
				"notify" => Notify(rest),
				"help" => Help,
				_ => $"unknown command '{verb}'\n{Help}",
			};
		}
		catch (Exception e)
		{
			error = $"{e.GetType().Name}: {e.Message}";
		}
		Settle();
		return (error is null ? string.Empty : $"! {error}\n") + Screen();
	}

	static string? Wait(string seconds)
	{
		Thread.Sleep(TimeSpan.FromSeconds(double.Parse(seconds, CultureInfo.InvariantCulture)));
		return null;
	}

	string? Notify(string rest) => Profile.Notifications is { } notifications ? notifications(this, rest) : "this platform shows no notifications";

	/// <summary>Finds the visible line a user means: its text (a button before a label of the same text), its x:Name, or a unique part of its text.</summary>
	ScreenLine? Find(Screen screen, string query, Func<ScreenLine, bool>? filter = null)
	{
		var lines = screen.Lines.Where(l => l.Target is not null && (filter is null || filter(l))).ToList();
		return lines.Where(l => l.Key == query).OrderBy(l => l.Target is Button or ImageButton ? 0 : 1).FirstOrDefault()
			?? lines.FirstOrDefault(l => l.Target!.StyleId == query || l.Target.AutomationId == query)
			?? (lines.Where(l => l.Text.Contains(query, StringComparison.Ordinal)).ToList() is { Count: 1 } one ? one[0] : null);
	}

	/// <summary>Splits "name rest of text" where the name itself may hold spaces: the longest name on screen wins.</summary>
	(ScreenLine line, string text)? FindWithArgument(Screen screen, string rest, Func<ScreenLine, bool> filter)
	{
		var words = rest.Split(' ');
		for (var i = words.Length; i >= 1; i--)
		{
			var name = string.Join(' ', words[..i]).Trim('"');
			if (Find(screen, name, filter) is { } line)
				return (line, string.Join(' ', words[i..]));
		}
		return null;
	}

	string? Tap(string query, int taps)
	{
		if (Dialog is not null)
			return "a dialog is open: answer it first";
		var line = Find(ReadScreen(), query);
		if (line is null)
			return $"no '{query}' on screen";
		var target = line.Target!;
		Focus(target as VisualElement);
		switch (target)
		{
			// A double tap on a button does not click it here, because it falls through to the
			// gesture search below; on a device, each of the two taps clicks it.
			case Button or ImageButton when taps == 1:
				if (!((VisualElement)target).IsEnabled)
					return $"'{query}' is disabled";
				((IButtonController)target).SendClicked();
				return null;
			case CheckBox check:
				// The checkbox flips even when it is disabled, and the switch and radio button
				// below do the same; a device control ignores taps while IsEnabled is false.
				check.IsChecked = !check.IsChecked;
				return null;
			case Switch toggle:
				toggle.IsToggled = !toggle.IsToggled;
				return null;
			case RadioButton radio:
				radio.IsChecked = true;
				return null;
			case SwipeItem swipe:
				((Microsoft.Maui.ISwipeItem)swipe).OnInvoked();
				return null;
			case MenuItem menu:
				((IMenuItemController)menu).Activate();
				return null;
			case InputView:
				return null;
			default:
				return TapGesture(target, taps) ? null : $"'{query}' does not respond to a tap";
		}
	}

	/// <summary>A tap reaches the nearest tap gesture above the element, else selects the list item it is in.</summary>
	static bool TapGesture(Element element, int taps)
	{
		for (var e = element; e is not null and not Page; e = e.Parent)
		{
			if (e is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault(g => g.NumberOfTapsRequired == taps) is { } gesture)
			{
				SendTapped.Invoke(gesture, [view, null]);
				return true;
			}
			if (e.Parent is SelectableItemsView items && e is View && items.SelectionMode != SelectionMode.None)
			{
				if (items.SelectionMode == SelectionMode.Single)
					items.SelectedItem = e.BindingContext;
				else if (!items.SelectedItems.Remove(e.BindingContext))
					items.SelectedItems.Add(e.BindingContext);
				return true;
			}
			if (e is Cell cell && cell.Parent is ListView list)
			{
				var index = ((ITemplatedItemsView<Cell>)list).TemplatedItems.IndexOf(cell);
				((IListViewController)list).NotifyRowTapped(index, cell);
				return true;
			}
		}
		return false;
	}

	/// <summary>Moves the keyboard focus, as a tap on another control does.</summary>
	void Focus(VisualElement? element)
	{
		if (_focused == element)
			return;
		if (_focused is not null)
			((IView)_focused).IsFocused = false;
		_focused = element is InputView ? element : null;
		if (_focused is not null)
			((IView)_focused).IsFocused = true;
	}

	/// <summary>Focuses the field, replaces its text, and presses Enter.</summary>
	string? Type(string rest)
	{
		if (Dialog is not null)
			return "a dialog is open: answer it first";
		var found = FindWithArgument(ReadScreen(), rest, l => l.Target is InputView);
		if (found is not { } f)
			return $"no text field in '{rest}'";
		var input = (InputView)f.line.Target!;
		if (!input.IsEnabled)
			return "the field is disabled";
		Focus(input);
		// The whole text is set in one assignment, so TextChanged fires once with the final value,
		// where keyboard typing changes it a character at a time. IsReadOnly is not checked,
		// unlike a device field, which refuses typing when it is read-only.
		input.Text = f.text;
		if (input is Entry entry)
			entry.SendCompleted();
		else if (input is SearchBar search)
			search.OnSearchButtonPressed();
		return null;
	}

	static readonly System.Reflection.MethodInfo SendDragStarting = typeof(DragGestureRecognizer).GetMethod("SendDragStarting", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)!;
	static readonly System.Reflection.MethodInfo SendDrop = typeof(DropGestureRecognizer).GetMethod("SendDrop", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)!;
	static readonly System.Reflection.MethodInfo SendDropCompleted = typeof(DragGestureRecognizer).GetMethod("SendDropCompleted", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)!;

	/// <summary>Drags the first element onto the second: the drag gesture nearest above the one starts, the drop gesture nearest above the other takes it.</summary>
	string? Drag(string rest)
	{
		if (Dialog is not null)
			return "a dialog is open: answer it first";
		var screen = ReadScreen();
		var words = rest.Split(' ');
		for (var i = 1; i < words.Length; i++)
		{
			if (Find(screen, string.Join(' ', words[..i])) is not { } from || Find(screen, string.Join(' ', words[i..])) is not { } to)
				continue;
			if (Gesture<DragGestureRecognizer>(from.Target!) is not { } source || !source.gesture.CanDrag)
				return $"'{from.Text}' cannot be dragged";
			if (Gesture<DropGestureRecognizer>(to.Target!) is not { } target)
				return $"'{to.Text}' takes no drop";
			var starting = (DragStartingEventArgs)SendDragStarting.Invoke(source.gesture, [source.view, null, null])!;
			if (!starting.Cancel)
				_ = DropOn(source.gesture, target.gesture, starting.Data);
			return null;
		}
		return $"nothing to drag in '{rest}'";
	}

	static async Task DropOn(DragGestureRecognizer drag, DropGestureRecognizer drop, DataPackage data)
	{
		// DragOver is raised once, with no pointer position and no DragLeave; on a device it
		// repeats while the pointer moves.
		drop.SendDragOver(new DragEventArgs(data));
		await (Task)SendDrop.Invoke(drop, [new DropEventArgs(data.View)])!;
		SendDropCompleted.Invoke(drag, [new DropCompletedEventArgs()]);
	}

	static (View view, T gesture)? Gesture<T>(Element element) where T : GestureRecognizer
	{
		for (var e = element; e is not null and not Page; e = e.Parent)
			if (e is View view && view.GestureRecognizers.OfType<T>().FirstOrDefault() is { } gesture)
				return (view, gesture);
		return null;
	}

	string? Select(string rest)
	{
		var screen = ReadScreen();
		var words = rest.Split(' ');
		for (var i = words.Length - 1; i >= 1; i--)
		{
			var name = string.Join(' ', words[..i]);
			var choice = string.Join(' ', words[i..]);
			var target = screen.Elements.FirstOrDefault(e => e.StyleId == name)
				?? (Element?)screen.Elements.OfType<Picker>().FirstOrDefault(p => p.Title == name);
			if (target is not null)
				return SelectIn(target, choice);
		}
		return $"nothing named in '{rest}'";
	}

	static string? SelectIn(Element target, string choice)
	{
		int.TryParse(choice, NumberStyles.Integer, CultureInfo.InvariantCulture, out var index);
		bool Matches(object? item, int i) => i == index && choice == i.ToString(CultureInfo.InvariantCulture) || item?.ToString() == choice || Text(item) == choice;
		switch (target)
		{
			case Picker picker:
				var at = Enumerable.Range(0, picker.Items.Count).FirstOrDefault(i => Matches(picker.Items[i], i), -1);
				if (at < 0)
					return $"no '{choice}' in {target.StyleId}";
				picker.SelectedIndex = at;
				return null;
			case DatePicker date:
				date.Date = DateTime.Parse(choice, CultureInfo.InvariantCulture);
				return null;
			case TimePicker time:
				time.Time = TimeSpan.Parse(choice, CultureInfo.InvariantCulture);
				return null;
			case SelectableItemsView items:
				var item = (items.ItemsSource?.Cast<object>() ?? []).Where((x, i) => Matches(x, i)).FirstOrDefault();
				if (item is null)
					return $"no '{choice}' in {target.StyleId}";
				items.SelectedItem = item;
				return null;
			default:
				var property = target.GetType().GetProperty("SelectedIndex");
				if (property?.CanWrite != true)
					return $"{target.StyleId} takes no selection";
				var source = (target.GetType().GetProperty("ItemsSource") ?? target.GetType().GetProperty("Items"))?.GetValue(target) as IEnumerable;
				var position = source?.Cast<object>().Select((x, i) => (x, i)).FirstOrDefault(p => Matches(p.x, p.i), (null!, -1)).Item2 ?? index;
				if (position < 0)
					return $"no '{choice}' in {target.StyleId}";
				property.SetValue(target, position);
				return null;
		}
	}

	/// <summary>The shown text of an item: its Text, Title, Header or Name.</summary>
	static string? Text(object? item) => item is null ? null
		: new[] { "Text", "Title", "Header", "Name" }.Select(p => item.GetType().GetProperty(p)?.GetValue(item)?.ToString()).FirstOrDefault(t => t is not null);

	string? Tab(string title)
	{
		switch (Window.Navigation.ModalStack.LastOrDefault() ?? Window.Page)
		{
			case Shell shell:
				var section = shell.Items.SelectMany(i => i.Items).FirstOrDefault(s => s.IsVisible && s.Title == title);
				if (section is null)
					return $"no tab '{title}'";
				var item = (ShellItem)section.Parent;
				if (section.CurrentItem is { } content)
					Attach(((IShellContentController)content).GetOrCreateContent());
				if (shell.CurrentItem != item)
					shell.CurrentItem = item;
				item.CurrentItem = section;
				return null;
			case TabbedPage tabbed:
				var child = tabbed.Children.FirstOrDefault(c => c.Title == title);
				if (child is null)
					return $"no tab '{title}'";
				tabbed.CurrentPage = child;
				return null;
			default:
				return Tap(title, 1);
		}
	}

	/// <summary>The system back key: an open dialog is cancelled, else the page is asked, else the top page is popped.</summary>
	string? Back()
	{
		lock (_dialogs)
			if (_dialogs.Count > 0)
			{
				var dialog = _dialogs[0];
				_dialogs.RemoveAt(0);
				dialog.Complete(dialog.CancelButton);
				return null;
			}
		if (Window.Navigation.ModalStack.LastOrDefault() is { } modal)
		{
			if (!modal.SendBackButtonPressed())
				_ = Window.Navigation.PopModalAsync();
			return null;
		}
		// On Android, a back key that no page handles closes the activity; here it only reports
		// that nothing is left.
		return Window.Page?.SendBackButtonPressed() == true ? null : "nothing to go back to";
	}

	string? Answer(string text)
	{
		DialogRequest dialog;
		lock (_dialogs)
		{
			if (_dialogs.Count == 0)
				return "no dialog is open";
			dialog = _dialogs[0];
			if (dialog.Kind != "Prompt" && !dialog.Buttons.Contains(text))
				return $"the dialog has no '{text}'";
			_dialogs.RemoveAt(0);
		}
		Ui.Invoke(() => dialog.Complete(text));
		return null;
	}
}
