/*
 * A vertical layout that holds a text field and a "Dismiss" button and serves as a host for the
 * soft keyboard. ShowKeyboard gives the field focus and forces the input method open for it. The
 * button closes that input method using the field's window token. Both constructors run
 * Initialize, so the children exist whether the view is built in code or inflated with attributes.
 */
using Android.Content;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Button = Android.Widget.Button;

namespace PrayerJourney;

public class CustomKeyboardView : LinearLayout
{
    private EditText _editText;
    private Button _dismissButton;

    public CustomKeyboardView (Context context) : base(context)
    {
        Initialize(context);
    }

    public CustomKeyboardView (Context context, Android.Util.IAttributeSet attrs) : base(context, attrs)
    {
        Initialize(context);
    }

    private void Initialize (Context context)
    {
        Orientation = Orientation.Vertical;

        _editText = new EditText(context);
        _editText.LayoutParameters = new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);

        _dismissButton = new Button(context) { Text = "Dismiss" };
        _dismissButton.LayoutParameters = new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
        _dismissButton.Click += (sender, e) =>
        {
            // The context captured here is the one passed to the constructor, and the field's
            // WindowToken only exists while this view is attached to a window.
            var inputMethodManager = (InputMethodManager)context.GetSystemService(Context.InputMethodService);
            inputMethodManager.HideSoftInputFromWindow(_editText.WindowToken, HideSoftInputFlags.None);
        };

        AddView(_editText);
        AddView(_dismissButton);
    }

    public void ShowKeyboard ()
    {
        // Focus must move to the field before ShowSoftInput; the input method attaches to the
        // focused view, and Forced opens it even without a user touch.
        _editText.RequestFocus();
        var inputMethodManager = (InputMethodManager)Context.GetSystemService(Context.InputMethodService);
        inputMethodManager.ShowSoftInput(_editText, ShowFlags.Forced);
    }
}
