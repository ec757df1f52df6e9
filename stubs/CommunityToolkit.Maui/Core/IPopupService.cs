// Stand-in for CommunityToolkit.Maui's popup service interface. The apps only store it; nothing here
// shows popups.
namespace CommunityToolkit.Maui.Core;

public interface IPopupService
{
}
