/*
 * Runs an action on the MAUI main thread and returns a task that completes when the action does.
 */
using Dravitra.Cogito.Lab.App.Core.Interface;

namespace Dravitra.Cogito.Lab.App.Core.Service;

public class UiDispatcher : IUiDispatcher
{
    public Task RunOnMainThreadAsync(Func<Task> action)
    {
        return MainThread.InvokeOnMainThreadAsync(action);
    }
}
