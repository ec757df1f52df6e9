// Stand-in for Syncfusion's SfSwitch: a MAUI Switch whose state is also IsOn (a bool? where null is
// the undecided state, shown as off). A change of IsOn, by a tap or from code, raises StateChanged.
namespace Syncfusion.Maui.Buttons;

public class SfSwitch : Switch
{
	public static readonly BindableProperty IsOnProperty =
		BindableProperty.Create(nameof(IsOn), typeof(bool?), typeof(SfSwitch), false, BindingMode.TwoWay, propertyChanged: OnIsOnChanged);

	public SfSwitch() => Toggled += (_, e) => IsOn = e.Value;

	public event EventHandler<SwitchStateChangedEventArgs>? StateChanged;

	public bool? IsOn
	{
		get => (bool?)GetValue(IsOnProperty);
		set => SetValue(IsOnProperty, value);
	}

	static void OnIsOnChanged(BindableObject bindable, object? oldValue, object? newValue)
	{
		var toggle = (SfSwitch)bindable;
		toggle.IsToggled = newValue is true;
		toggle.StateChanged?.Invoke(toggle, new SwitchStateChangedEventArgs((bool?)oldValue, (bool?)newValue));
	}
}

public class SwitchStateChangedEventArgs(bool? oldValue, bool? newValue) : EventArgs
{
	public bool? OldValue { get; } = oldValue;

	public bool? NewValue { get; } = newValue;
}
