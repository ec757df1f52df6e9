// Stand-in for Syncfusion.Maui.Core's start-up registration. The stand-in controls are built from
// plain MAUI views and need no handlers of their own, so there is nothing to register.
namespace Syncfusion.Maui.Core.Hosting;

public static class CoreHostingExtensions
{
	public static MauiAppBuilder ConfigureSyncfusionCore(this MauiAppBuilder builder) => builder;
}
