// Stand-in for the platform's handlers: pages and the window get a handler that creates no native
// view, answers navigation and scroll requests at once, and lets MAUI's dialogs reach the host.
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Handlers;

namespace MauiHost;

sealed class HostViewHandler : ViewHandler<IView, object>
{
	static readonly CommandMapper<IView, HostViewHandler> Commands = new()
	{
		["RequestNavigation"] = (handler, view, arg) =>
		{
			var request = (NavigationRequest)arg!;
			foreach (var page in request.NavigationStack.OfType<Page>())
				handler.Host.Attach(page);
			handler.Host.Ui.Post(() => ((IStackNavigation)view).NavigationFinished(request.NavigationStack));
		},
		["RequestScrollTo"] = (handler, view, arg) =>
		{
			if (view is ScrollView scroll && arg is ScrollToRequest request)
				handler.Host.Ui.Post(() =>
				{
					((IScrollView)scroll).HorizontalOffset = request.HorizontalOffset;
					((IScrollView)scroll).VerticalOffset = request.VerticalOffset;
					((IScrollView)scroll).ScrollFinished();
				});
		},
	};

	/// <summary>
	/// The property mapper is empty, so no property change reaches a native view, unlike platform
	/// handlers, which map properties such as Text onto native controls.
	/// </summary>
	public HostViewHandler(AppHost host) : base(new PropertyMapper<IView, HostViewHandler>(), Commands) => Host = host;

	public AppHost Host { get; }

	protected override object CreatePlatformView() => new object();
}

sealed class HostWindowHandler() : ElementHandler<IWindow, object>(new PropertyMapper<IWindow, HostWindowHandler>()), IWindowHandler
{
	protected override object CreatePlatformElement() => new object();
}

/// <summary>The app's services, plus the three dialog services MAUI asks the platform for.</summary>
sealed class HostServices(IServiceProvider inner, AppHost host) : IKeyedServiceProvider, IServiceScopeFactory
{
	public object? GetService(Type serviceType) =>
		serviceType == typeof(IServiceScopeFactory) ? this : inner.GetService(serviceType);

	public object? GetKeyedService(Type serviceType, object? serviceKey) => serviceKey switch
	{
		"Microsoft.Maui.Controls.DisplayAlert" => (Func<Page, AlertArguments, Task<bool>>)host.ShowAlert,
		"Microsoft.Maui.Controls.DisplayActionSheet" => (Func<Page, ActionSheetArguments, Task<string>>)host.ShowActionSheet,
		"Microsoft.Maui.Controls.DisplayPrompt" => (Func<Page, PromptArguments, Task<string>>)host.ShowPrompt,
		_ => (inner as IKeyedServiceProvider)?.GetKeyedService(serviceType, serviceKey),
	};

	public object GetRequiredKeyedService(Type serviceType, object? serviceKey) =>
		GetKeyedService(serviceType, serviceKey) ?? throw new InvalidOperationException($"No service for {serviceType} ({serviceKey}).");

	public IServiceScope CreateScope() => inner.GetRequiredService<IServiceScopeFactory>().CreateScope();
}

sealed class HostPlatformApplication(IServiceProvider services, IApplication application) : IPlatformApplication
{
	public IServiceProvider Services => services;
	public IApplication Application => application;
}
