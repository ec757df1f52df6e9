using MauiApp2.Pages;
using MauiApp2.Services.Licensing;

namespace MauiApp2;

public static class MauiProgram
{
	public static MauiApp CreateMauiApp()
	{
		var builder = MauiApp.CreateBuilder();
		builder.UseMauiApp<App>();

		builder.Services.AddSingleton<LannoTroLicenseClient>();
		builder.Services.AddSingleton<LicenseService>();
		builder.Services.AddTransient<LicenseGatePage>();

		return builder.Build();
	}
}
