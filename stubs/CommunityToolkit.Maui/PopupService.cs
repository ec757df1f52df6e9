// Stand-in for CommunityToolkit.Maui's popup service and the builder call an app makes at start, which
// registers it (and loads the toolkit's assembly, so XAML inflated at run time finds its namespace). The
// apps only store the service; nothing here shows popups.
using CommunityToolkit.Maui.Core;

namespace CommunityToolkit.Maui;

public class PopupService : IPopupService
{
}

public static class AppBuilderExtensions
{
	public static MauiAppBuilder UseMauiCommunityToolkit(this MauiAppBuilder builder)
	{
		builder.Services.AddSingleton<IPopupService, PopupService>();
		return builder;
	}
}
