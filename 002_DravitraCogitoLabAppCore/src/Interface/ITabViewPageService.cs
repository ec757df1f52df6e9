namespace Dravitra.Cogito.Lab.App.Core.Interface;

/// <summary>
/// The page that shows the view of a tab.
/// </summary>
public interface ITabViewPageService
{
    void SetPage(int index);
}
