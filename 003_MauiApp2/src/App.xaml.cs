using MauiApp2.Pages;
using MauiApp2.Services.Licensing;

namespace MauiApp2;

public partial class App : Application
{
	// The calculator's layout is 326 px wide; the window adds room for the frame and the scroll bar.
	const double CalculatorWindowWidth = 360;
	const double CalculatorWindowHeight = 820;

	readonly LicenseService _license;
	readonly IServiceProvider _services;

	public App(LicenseService license, IServiceProvider services)
	{
		InitializeComponent();
		_license = license;
		_services = services;
	}

	public static void ApplyCalculatorWindowSize(Window window)
	{
		window.Width = CalculatorWindowWidth;
		window.MinimumWidth = CalculatorWindowWidth;
		window.Height = CalculatorWindowHeight;
	}

	protected override Window CreateWindow(IActivationState? activationState)
	{
		// The licence gate shows until the app is activated. An activated app rechecks its stored
		// licence first; a failed check clears it and leaves the gate in place.
		var window = new Window(_services.GetRequiredService<LicenseGatePage>());
		if (!_license.ShouldShowLicenseGate())
		{
			window.Dispatcher.Dispatch(async () =>
			{
				await _license.ValidateStoredLicenseAsync();
				if (_license.ShouldShowLicenseGate())
					return;
				ApplyCalculatorWindowSize(window);
				window.Page = new AppShell();
			});
		}
		return window;
	}
}
