/*
 * Lets code run an asynchronous action on the app's main thread.
 */
namespace Dravitra.Cogito.Lab.App.Core.Interface;

public interface IUiDispatcher
{
    Task RunOnMainThreadAsync(Func<Task> action);
}
