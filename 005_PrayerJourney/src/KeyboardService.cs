/*
 * Shows and hides the soft keyboard for the activity held in MainActivity.Instance.
 * ShowKeyboardWithDismissButton attaches at most one CustomKeyboardView to the activity's content
 * root. HideKeyboard closes the keyboard for whatever view has focus and then detaches that custom
 * view. The _customKeyboardView field is the only record of whether a view is currently attached.
 */
namespace PrayerJourney;

using Android.Content;
using Android.Views;
using Android.Views.InputMethods;
using PrayerJourney.Interfaces;

public class KeyboardService: IKeyboardService
{
    private CustomKeyboardView _customKeyboardView;

    public void HideKeyboard ()
    {
        var activity = MainActivity.Instance;
        var inputMethodManager = (InputMethodManager)activity.GetSystemService(Context.InputMethodService);
        var view = activity.CurrentFocus;

        if (view is not null)
        {
            inputMethodManager.HideSoftInputFromWindow(view.WindowToken, HideSoftInputFlags.None);
        }

        // Clearing the field after removal lets the next show call build and attach a fresh view.
        if (_customKeyboardView is not null)
        {
            var rootView = activity.FindViewById(Android.Resource.Id.Content) as ViewGroup;
            rootView.RemoveView(_customKeyboardView);
            _customKeyboardView = null;
        }
    }

    public void ShowKeyboardWithDismissButton ()
    {
        var activity = MainActivity.Instance;

        // Reusing the attached view keeps repeated show calls from stacking several copies under
        // the content root.
        if (_customKeyboardView is null)
        {
            _customKeyboardView = new CustomKeyboardView(activity);
            var rootView = activity.FindViewById(Android.Resource.Id.Content) as ViewGroup;
            rootView.AddView(_customKeyboardView);
        }

        _customKeyboardView.ShowKeyboard();
    }
}
