// Stand-in for Syncfusion.Maui.Toolkit's start-up registration. The stand-in controls are built from
// plain MAUI views and need no handlers of their own, so there is nothing to register.
namespace Syncfusion.Maui.Toolkit.Hosting;

public static class ToolkitHostingExtensions
{
	public static MauiAppBuilder ConfigureSyncfusionToolkit(this MauiAppBuilder builder) => builder;
}
