// Stand-in for CommunityToolkit.Maui's ValidationBehavior: checks the attached view's value when the
// flags ask for it and gives the view InvalidStyle while the value fails, its own style otherwise.
namespace CommunityToolkit.Maui.Behaviors;

[Flags]
public enum ValidationFlags
{
	None = 0,
	/// <summary>Validate when the view loses focus.</summary>
	ValidateOnUnfocusing = 1,
}

public abstract class ValidationBehavior : Behavior<VisualElement>
{
	public static readonly BindableProperty InvalidStyleProperty =
		BindableProperty.Create(nameof(InvalidStyle), typeof(Style), typeof(ValidationBehavior));

	public static readonly BindableProperty FlagsProperty =
		BindableProperty.Create(nameof(Flags), typeof(ValidationFlags), typeof(ValidationBehavior), ValidationFlags.None);

	VisualElement? _view;
	Style? _validStyle;

	public Style? InvalidStyle
	{
		get => (Style?)GetValue(InvalidStyleProperty);
		set => SetValue(InvalidStyleProperty, value);
	}

	public ValidationFlags Flags
	{
		get => (ValidationFlags)GetValue(FlagsProperty);
		set => SetValue(FlagsProperty, value);
	}

	/// <summary>Whether the view's current value passes.</summary>
	protected abstract bool Validate(VisualElement view);

	protected override void OnAttachedTo(VisualElement bindable)
	{
		base.OnAttachedTo(bindable);
		_view = bindable;
		_validStyle = bindable.Style;
		bindable.Unfocused += OnUnfocused;
	}

	protected override void OnDetachingFrom(VisualElement bindable)
	{
		bindable.Unfocused -= OnUnfocused;
		_view = null;
		base.OnDetachingFrom(bindable);
	}

	void OnUnfocused(object? sender, FocusEventArgs e)
	{
		if (_view is not null && Flags.HasFlag(ValidationFlags.ValidateOnUnfocusing))
			_view.Style = Validate(_view) ? _validStyle : InvalidStyle;
	}
}
