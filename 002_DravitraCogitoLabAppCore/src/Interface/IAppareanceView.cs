namespace Dravitra.Cogito.Lab.App.Core.Interface;

/// <summary>
/// A tab's view model, told when its view is shown and hidden.
/// </summary>
public interface IAppareanceView
{
    void Appear();

    void Disappear();
}
