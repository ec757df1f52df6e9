namespace Dravitra.Cogito.Lab.App.Core.Message;

/// <summary>
/// Shows or hides the busy overlay.
/// </summary>
public record ShowLoadingMessage(bool IsBusy);
