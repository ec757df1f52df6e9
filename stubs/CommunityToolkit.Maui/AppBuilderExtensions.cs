// Stand-in for CommunityToolkit.Maui's AppBuilderExtensions: an app calls UseMauiCommunityToolkit() at
// start. These stand-ins need no services or handlers; the call loads the toolkit's assembly, so XAML
// inflated at run time finds the toolkit's XAML namespace.
namespace CommunityToolkit.Maui;

public static class AppBuilderExtensions
{
	public static MauiAppBuilder UseMauiCommunityToolkit(this MauiAppBuilder builder) => builder;
}
