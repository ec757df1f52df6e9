/*
 * Hides the on-screen keyboard, or shows it with a dismiss button.
 */
namespace PrayerJourney.Interfaces
{
    public interface IKeyboardService
    {
        void HideKeyboard();
        void ShowKeyboardWithDismissButton();
    }
}
