// Stand-in for Syncfusion's SfCheckBox: a MAUI CheckBox with its Text in a label beside it. Tapping
// the box or the text toggles IsChecked (a bool?, null being the undecided state, shown unchecked);
// each change raises StateChanged.
namespace Syncfusion.Maui.Buttons;

public class SfCheckBox : ContentView
{
	public static readonly BindableProperty IsCheckedProperty =
		BindableProperty.Create(nameof(IsChecked), typeof(bool?), typeof(SfCheckBox), false, BindingMode.TwoWay, propertyChanged: OnIsCheckedChanged);

	readonly CheckBox _box = new();
	readonly Label _text = new() { IsVisible = false, VerticalOptions = LayoutOptions.Center };

	public SfCheckBox()
	{
		_box.CheckedChanged += (_, e) => IsChecked = e.Value;
		var tap = new TapGestureRecognizer();
		tap.Tapped += (_, _) => IsChecked = IsChecked != true;
		GestureRecognizers.Add(tap);
		Content = new HorizontalStackLayout { Children = { _box, _text } };
	}

	public event EventHandler<StateChangedEventArgs>? StateChanged;

	public bool? IsChecked
	{
		get => (bool?)GetValue(IsCheckedProperty);
		set => SetValue(IsCheckedProperty, value);
	}

	public string? Text
	{
		get => _text.Text;
		set
		{
			_text.Text = value;
			_text.IsVisible = !string.IsNullOrEmpty(value);
		}
	}

	static void OnIsCheckedChanged(BindableObject bindable, object? oldValue, object? newValue)
	{
		var check = (SfCheckBox)bindable;
		check._box.IsChecked = newValue is true;
		check.StateChanged?.Invoke(check, new StateChangedEventArgs((bool?)newValue));
	}
}

public class StateChangedEventArgs(bool? isChecked) : EventArgs
{
	public bool? IsChecked { get; } = isChecked;
}
