/*
 * Alert dialogs: a confirmation with OK and cancel labels, or a plain message.
 */
namespace PrayerJourney.Interfaces
{
    public interface IDialogService
    {
        Task<bool> ShowConfirmAsync(string title, string message, string ok, string cancel);
        Task ShowAsync(string title, string message, string ok);
    }
}
