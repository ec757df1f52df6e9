// Stand-in for Android's views and input method manager: a tree of views under the activity's content
// root; no screen shows them and no soft keyboard opens. Only the members PrayerJourney uses.
using Android.Content;

namespace Android.Util
{
	public interface IAttributeSet;
}

namespace Android.Views
{
	public class View(Context context)
	{
		public Context Context { get; } = context;
		/// <summary>
		/// A view without an id has 0 here; Android gives it View.NO_ID, which is -1.
		/// </summary>
		public int Id { get; set; }
		public ViewGroup.LayoutParams? LayoutParameters { get; set; }

		/// <summary>Set while the view is attached to a window.</summary>
		public object? WindowToken { get; internal set; }

		public event EventHandler? Click;

		public bool PerformClick()
		{
			Click?.Invoke(this, EventArgs.Empty);
			return Click is not null;
		}

		/// <summary>
		/// Any view in a window takes focus here; Android also refuses one that is not focusable or
		/// not visible.
		/// </summary>
		public bool RequestFocus()
		{
			if (WindowToken is null || Context is not Android.App.Activity activity)
				return false;
			activity.CurrentFocus = this;
			return true;
		}

		public virtual View? FindViewById(int id) => Id == id ? this : null;
	}

	public class ViewGroup(Context context) : View(context)
	{
		readonly List<View> _children = new();

		/// <summary>
		/// Android throws if the child already has a parent; this stub adds it anyway.
		/// </summary>
		public void AddView(View child)
		{
			_children.Add(child);
			Attach(child, WindowToken);
		}

		public void RemoveView(View child)
		{
			_children.Remove(child);
			Attach(child, null);
		}

		public override View? FindViewById(int id) => base.FindViewById(id) ?? _children.Select(c => c.FindViewById(id)).FirstOrDefault(v => v is not null);

		internal static void Attach(View view, object? windowToken)
		{
			view.WindowToken = windowToken;
			if (view is ViewGroup group)
				foreach (var child in group._children)
					Attach(child, windowToken);
		}

		public class LayoutParams(int width, int height)
		{
			public const int MatchParent = -1;
			public const int WrapContent = -2;

			public int Width { get; set; } = width;
			public int Height { get; set; } = height;
		}
	}
}

namespace Android.Views.InputMethods
{
	public enum HideSoftInputFlags { None = 0 }

	public enum ShowFlags { Implicit = 1, Forced = 2 }

	/// <summary>No soft keyboard exists here: showing and hiding report whether a window holds the view.</summary>
	public class InputMethodManager
	{
		public bool ShowSoftInput(Views.View view, ShowFlags flags) => view.WindowToken is not null;

		public bool HideSoftInputFromWindow(object? windowToken, HideSoftInputFlags flags) => windowToken is not null;
	}
}

namespace Android.Widget
{
	using Android.Views;

	public enum Orientation { Horizontal = 0, Vertical = 1 }

	public class LinearLayout : ViewGroup
	{
		public LinearLayout(Context context) : base(context)
		{
		}

		public LinearLayout(Context context, Android.Util.IAttributeSet attrs) : base(context)
		{
		}

		public Orientation Orientation { get; set; }

		public new class LayoutParams(int width, int height) : ViewGroup.LayoutParams(width, height);
	}

	public class TextView(Context context) : View(context)
	{
		public string Text { get; set; } = string.Empty;
	}

	public class EditText(Context context) : TextView(context);

	public class Button(Context context) : TextView(context);
}
