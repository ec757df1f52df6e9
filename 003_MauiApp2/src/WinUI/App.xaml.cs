/*
 * Windows host application that hands MAUI app construction to the shared
 * MauiProgram.CreateMauiApp.
 */
namespace MauiApp2.WinUI;

public partial class App : MauiWinUIApplication
{
	public App()
	{
		InitializeComponent();
	}

	protected override MauiApp CreateMauiApp()
	{
		return global::MauiApp2.MauiProgram.CreateMauiApp();
	}
}
