using Dravitra.Cogito.Lab.Data;

namespace Dravitra.Cogito.Lab.App.Core.Event;

/// <summary>
/// Sent when a recorded session has been stored.
/// </summary>
public class StoreWorkSessionEventArgs(StoredWorkSession workSession) : EventArgs
{
    public StoredWorkSession WorkSession { get; } = workSession;
}
