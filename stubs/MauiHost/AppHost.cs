// The platform stand-in's core: starts an app through its own MauiProgram, gives it a window, and
// delivers a user's typed commands (taps, text, selections, tabs, back, dialog answers) the way a
// phone or desktop platform would, returning the visible screen as text after each.
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Dispatching;

namespace MauiHost;

public sealed record DialogRequest(string Kind, string Title, string? Message, IReadOnlyList<string> Buttons, string? CancelButton, Action<string?> Complete);

public sealed partial class AppHost : IDisposable
{
	static readonly MethodInfo SendTapped = typeof(TapGestureRecognizer).GetMethod("SendTapped", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)!;
	static readonly MethodInfo SendLoaded = typeof(VisualElement).GetMethod("SendLoaded", BindingFlags.Instance | BindingFlags.NonPublic, System.Type.EmptyTypes)!;
	static readonly PropertyInfo IsLoadedFired = typeof(VisualElement).GetProperty("IsLoadedFired", BindingFlags.Instance | BindingFlags.NonPublic)!;
	static readonly MethodInfo FlushPendingActions = typeof(Page).GetMethod("FlushPendingActions", BindingFlags.Instance | BindingFlags.NonPublic)!;
	static readonly Lazy<UiThread> SharedUi = new(() => new UiThread());

	readonly List<string> _events = new();
	readonly List<DialogRequest> _dialogs = new();
	MauiContext _context = null!;
	VisualElement? _focused;
	bool _attached;

	AppHost(AppProfile profile, string dataDirectory)
	{
		Profile = profile;
		DataDirectory = dataDirectory;
	}

	public AppProfile Profile { get; }
	public string DataDirectory { get; }
	public UiThread Ui => SharedUi.Value;
	public MauiApp MauiApp { get; private set; } = null!;
	public IServiceProvider Services => MauiApp.Services;
	public Window Window { get; private set; } = null!;
	public IReadOnlyList<string> Events { get { lock (_events) return _events.ToList(); } }
	public DialogRequest? Dialog { get { lock (_dialogs) return _dialogs.FirstOrDefault(); } }

	/// <summary>Starts an app by name (calculator, cogito, prayer); its data lives in <paramref name="dataDirectory"/>.</summary>
	public static AppHost Start(string app, string? dataDirectory = null)
	{
		var profile = Apps.Get(app);
		dataDirectory ??= Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "MauiHost", app);
		Directory.CreateDirectory(dataDirectory);
		var host = new AppHost(profile, dataDirectory);
		host.Launch();
		return host;
	}

	void Launch()
	{
		Ui.UnhandledException = e => Report($"! unhandled {e.GetType().Name}: {e.Message}\n{e.StackTrace}");
		DispatcherProvider.SetCurrent(new UiDispatcherProvider(Ui.Dispatcher));
		HostEssentials.Install(Profile, DataDirectory, Ui, Report);
		Profile.Prepare?.Invoke(DataDirectory);
		Ui.Invoke(() =>
		{
			MauiApp = Profile.Create();
			var services = new HostServices(MauiApp.Services, this);
			var application = MauiApp.Services.GetRequiredService<IApplication>();
			IPlatformApplication.Current = new HostPlatformApplication(services, application);
			_context = new MauiContext(services);
			var appHandler = new HostApplicationHandler();
			appHandler.SetMauiContext(_context);
			((Application)application).Handler = appHandler;
			Window = (Window)application.CreateWindow(new ActivationState(_context));
			var windowHandler = new HostWindowHandler();
			windowHandler.SetMauiContext(_context);
			Window.Handler = windowHandler;
			Window.DescendantAdded += (_, e) => { if (e.Element is Page page) Attach(page); };
			Window.PropertyChanged += (_, e) => { if (e.PropertyName == nameof(Window.Page)) Ui.Post(() => AttachAll()); };
			AttachAll();
			Profile.Launch?.Invoke(this);
		});
		Settle();
	}

	/// <summary>What the platform did for the app (links opened, sounds, notifications), as the user would notice.</summary>
	public void Report(string text)
	{
		lock (_events)
			_events.Add(text);
	}

	/// <summary>Waits until the app is idle, giving newly shown pages their handlers.</summary>
	public void Settle()
	{
		do
			Ui.WaitIdle(TimeSpan.FromMilliseconds(60), TimeSpan.FromSeconds(30));
		while (Ui.Invoke(() => AttachAll() | LoadAll()));
	}

	/// <summary>Raises Loaded on the shown page's elements that have not had it, as a platform does once it has built them.</summary>
	bool LoadAll()
	{
		var any = false;
		void Load(Element element)
		{
			if (element is VisualElement visual && !(bool)IsLoadedFired.GetValue(visual)!)
			{
				SendLoaded.Invoke(visual, null);
				any = true;
			}
			foreach (var child in ((IVisualTreeElement)element).GetVisualChildren().OfType<Element>().ToList())
				Load(child);
		}
		if ((Window.Navigation.ModalStack.LastOrDefault() ?? Window.Page) is { } page)
			Load(page);
		return any;
	}

	/// <summary>Gives a page its handler; true if it had none.</summary>
	internal bool Attach(Page page)
	{
		if (page.Handler is not null)
			return false;
		var handler = new HostViewHandler(this);
		handler.SetMauiContext(_context);
		page.Handler = handler;
		// What the app asked of the page before it was shown (an alert from an early Loaded) now reaches the screen.
		Ui.Post(() => FlushPendingActions.Invoke(page, [page, EventArgs.Empty]));
		return true;
	}

	bool AttachAll()
	{
		_attached = false;
		if (Window.Page is { } root)
			AttachTree(root);
		foreach (var modal in Window.Navigation.ModalStack)
			AttachTree(modal);
		return _attached;
	}

	void AttachTree(Page page)
	{
		_attached |= Attach(page);
		switch (page)
		{
			case Shell shell:
				foreach (var section in shell.Items.SelectMany(i => i.Items))
				{
					foreach (var pushed in section.Stack.OfType<Page>())
						AttachTree(pushed);
					if (section == shell.CurrentItem?.CurrentItem && section.CurrentItem is { } content)
						AttachTree(((IShellContentController)content).GetOrCreateContent());
				}
				break;
			case NavigationPage navigation:
				foreach (var pushed in navigation.Navigation.NavigationStack)
					AttachTree(pushed);
				break;
			case FlyoutPage flyout:
				AttachTree(flyout.Flyout);
				AttachTree(flyout.Detail);
				break;
			case MultiPage<Page> multi:
				foreach (var child in multi.Children)
					AttachTree(child);
				break;
		}
	}

	/// <summary>The visible screen as text, with what the platform did since the last call.</summary>
	public string Screen()
	{
		string[] events;
		lock (_events)
		{
			events = _events.ToArray();
			_events.Clear();
		}
		var screen = Ui.Invoke(() => MauiHost.Screen.Read(Window, Dialog).ToString());
		return string.Concat(events.Select(e => $"* {e}\n")) + screen;
	}

	internal Screen ReadScreen() => MauiHost.Screen.Read(Window, Dialog);

	public void Dispose()
	{
		Ui.Invoke(() =>
		{
			foreach (var window in Application.Current?.Windows.ToList() ?? [])
				(Application.Current as IApplication)?.CloseWindow(window);
		});
		Settle();
		(MauiApp as IDisposable)?.Dispose();
	}

	// Dialogs: MAUI hands them to the platform, which shows them until the user answers.
	internal Task<bool> ShowAlert(Page page, AlertArguments args)
	{
		var buttons = new[] { args.Accept, args.Cancel }.Where(b => b is not null).ToList();
		var result = new TaskCompletionSource<bool>();
		Enqueue(new("Alert", args.Title, args.Message, buttons!, args.Cancel, answer => result.TrySetResult(answer is not null && answer == args.Accept)));
		return result.Task;
	}

	internal Task<string> ShowActionSheet(Page page, ActionSheetArguments args)
	{
		var buttons = new[] { args.Destruction }.Concat(args.Buttons ?? []).Append(args.Cancel).Where(b => b is not null).ToList();
		var result = new TaskCompletionSource<string>();
		Enqueue(new("Choose", args.Title, null, buttons!, args.Cancel, answer => result.TrySetResult(answer!)));
		return result.Task;
	}

	internal Task<string> ShowPrompt(Page page, PromptArguments args)
	{
		var message = args.Message + (string.IsNullOrEmpty(args.Placeholder) ? string.Empty : $" ({args.Placeholder})")
			+ (string.IsNullOrEmpty(args.InitialValue) ? string.Empty : $" \"{args.InitialValue}\"");
		var result = new TaskCompletionSource<string>();
		Enqueue(new("Prompt", args.Title, message, [args.Accept, args.Cancel], args.Cancel, answer =>
			result.TrySetResult(answer == args.Cancel ? null! : answer == args.Accept ? args.InitialValue ?? string.Empty : answer!)));
		return result.Task;
	}

	void Enqueue(DialogRequest dialog)
	{
		lock (_dialogs)
			_dialogs.Add(dialog);
	}
}

sealed class HostApplicationHandler() : Microsoft.Maui.Handlers.ElementHandler<IApplication, object>(new PropertyMapper<IApplication, HostApplicationHandler>())
{
	protected override object CreatePlatformElement() => new object();
}
