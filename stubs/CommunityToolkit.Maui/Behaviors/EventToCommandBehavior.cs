// Stand-in for CommunityToolkit.Maui's EventToCommandBehavior: runs a command when the attached
// element raises the named event. It shares the element's BindingContext, so its bindings resolve
// against the page's view model.
using System.Reflection;
using System.Windows.Input;

namespace CommunityToolkit.Maui.Behaviors;

public class EventToCommandBehavior : Behavior<VisualElement>
{
	public static readonly BindableProperty EventNameProperty =
		BindableProperty.Create(nameof(EventName), typeof(string), typeof(EventToCommandBehavior), propertyChanged: OnEventNameChanged);

	public static readonly BindableProperty CommandProperty =
		BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommandBehavior));

	public static readonly BindableProperty CommandParameterProperty =
		BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(EventToCommandBehavior));

	static readonly MethodInfo Handler = typeof(EventToCommandBehavior).GetMethod(nameof(OnEvent), BindingFlags.Instance | BindingFlags.NonPublic)!;

	VisualElement? _element;
	EventInfo? _event;
	Delegate? _handler;

	public string? EventName
	{
		get => (string?)GetValue(EventNameProperty);
		set => SetValue(EventNameProperty, value);
	}

	public ICommand? Command
	{
		get => (ICommand?)GetValue(CommandProperty);
		set => SetValue(CommandProperty, value);
	}

	public object? CommandParameter
	{
		get => GetValue(CommandParameterProperty);
		set => SetValue(CommandParameterProperty, value);
	}

	protected override void OnAttachedTo(VisualElement bindable)
	{
		base.OnAttachedTo(bindable);
		_element = bindable;
		BindingContext = bindable.BindingContext;
		bindable.BindingContextChanged += OnElementBindingContextChanged;
		Subscribe();
	}

	protected override void OnDetachingFrom(VisualElement bindable)
	{
		Unsubscribe();
		bindable.BindingContextChanged -= OnElementBindingContextChanged;
		_element = null;
		base.OnDetachingFrom(bindable);
	}

	/// <summary>The value handed to the command when no CommandParameter is set.</summary>
	protected virtual object? Resolve(object? eventArgs) => eventArgs;

	void OnElementBindingContextChanged(object? sender, EventArgs e) => BindingContext = _element?.BindingContext;

	static void OnEventNameChanged(BindableObject bindable, object oldValue, object newValue)
	{
		var behavior = (EventToCommandBehavior)bindable;
		behavior.Unsubscribe();
		behavior.Subscribe();
	}

	void Subscribe()
	{
		if (_element is null || string.IsNullOrEmpty(EventName))
			return;
		_event = _element.GetType().GetEvent(EventName) ?? throw new ArgumentException($"{_element.GetType().Name} has no event '{EventName}'.");
		_handler = Handler.CreateDelegate(_event.EventHandlerType!, this);
		_event.AddEventHandler(_element, _handler);
	}

	void Unsubscribe()
	{
		if (_element is not null && _event is not null && _handler is not null)
			_event.RemoveEventHandler(_element, _handler);
		_event = null;
		_handler = null;
	}

	void OnEvent(object? sender, object? eventArgs)
	{
		// The toolkit also passes the event arguments through an EventArgsConverter when one is
		// set; this stub has no converter and hands them on unchanged.
		var parameter = CommandParameter ?? Resolve(eventArgs);
		if (Command?.CanExecute(parameter) == true)
			Command.Execute(parameter);
	}
}

/// <summary>Hands the command the event's arguments as <typeparamref name="TType"/>.</summary>
public class EventToCommandBehavior<TType> : EventToCommandBehavior
{
	protected override object? Resolve(object? eventArgs) => eventArgs is TType typed ? typed : default;
}
