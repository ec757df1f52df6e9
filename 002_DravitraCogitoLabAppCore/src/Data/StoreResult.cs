namespace Dravitra.Cogito.Lab.App.Core.Data;

/// <summary>
/// The Cogito server's answer to a stored session.
/// </summary>
public class StoreResult
{
    public bool IsCompleted { get; set; }
}
