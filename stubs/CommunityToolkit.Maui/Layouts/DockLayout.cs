// Stand-in for CommunityToolkit.Maui's DockLayout with only what the apps use: children docked at the
// top (the default dock position), one under another.
namespace CommunityToolkit.Maui.Layouts;

public class DockLayout : VerticalStackLayout
{
}
