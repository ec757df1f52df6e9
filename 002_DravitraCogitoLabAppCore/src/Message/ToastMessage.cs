namespace Dravitra.Cogito.Lab.App.Core.Message;

/// <summary>
/// A short notice for the user.
/// </summary>
public record ToastMessage(string Message);
