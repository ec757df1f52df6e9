// Stand-in for Syncfusion's SfBottomSheet: shows its Content, and while IsOpen the sheet below it: a
// grabber button (named "Grabber"; tapping it closes the sheet, as dragging it down does) and
// BottomSheetContent. Show and Close open and close it. HeightRatio, the part of the screen the open
// sheet covers, is kept and changes nothing here. Background and GrabberBackground are bindable, so
// 004's SfBottomSheetStyle applies to it.
namespace Syncfusion.Maui.Toolkit.BottomSheet;

public class SfBottomSheet : Grid
{
	public static readonly BindableProperty ContentProperty =
		BindableProperty.Create(nameof(Content), typeof(View), typeof(SfBottomSheet), propertyChanged: OnContentChanged);

	public static readonly BindableProperty BottomSheetContentProperty =
		BindableProperty.Create(nameof(BottomSheetContent), typeof(View), typeof(SfBottomSheet), propertyChanged: OnBottomSheetContentChanged);

	public static readonly BindableProperty IsOpenProperty =
		BindableProperty.Create(nameof(IsOpen), typeof(bool), typeof(SfBottomSheet), false, BindingMode.TwoWay, propertyChanged: OnIsOpenChanged);

	public static readonly BindableProperty GrabberBackgroundProperty =
		BindableProperty.Create(nameof(GrabberBackground), typeof(Brush), typeof(SfBottomSheet));

	readonly VerticalStackLayout _sheet = new();

	public SfBottomSheet()
	{
		var grabber = new Button { StyleId = "Grabber" };
		grabber.SetBinding(BackgroundProperty, new Binding(nameof(GrabberBackground), source: this));
		grabber.Clicked += (_, _) => Close();
		_sheet.Add(grabber);
	}

	public View? Content
	{
		get => (View?)GetValue(ContentProperty);
		set => SetValue(ContentProperty, value);
	}

	public View? BottomSheetContent
	{
		get => (View?)GetValue(BottomSheetContentProperty);
		set => SetValue(BottomSheetContentProperty, value);
	}

	public bool IsOpen
	{
		get => (bool)GetValue(IsOpenProperty);
		set => SetValue(IsOpenProperty, value);
	}

	public Brush? GrabberBackground
	{
		get => (Brush?)GetValue(GrabberBackgroundProperty);
		set => SetValue(GrabberBackgroundProperty, value);
	}

	/// <summary>The part of the screen's height the open sheet covers (0 to 1).</summary>
	public double HeightRatio { get; set; }

	public void Show() => IsOpen = true;

	public void Close() => IsOpen = false;

	static void OnContentChanged(BindableObject bindable, object? oldValue, object? newValue)
	{
		var sheet = (SfBottomSheet)bindable;
		if (oldValue is View old)
			sheet.Remove(old);
		if (newValue is View content)
			sheet.Insert(0, content);
	}

	static void OnBottomSheetContentChanged(BindableObject bindable, object? oldValue, object? newValue)
	{
		var sheet = (SfBottomSheet)bindable;
		if (oldValue is View old)
			sheet._sheet.Remove(old);
		if (newValue is View content)
			sheet._sheet.Add(content);
	}

	static void OnIsOpenChanged(BindableObject bindable, object? oldValue, object? newValue)
	{
		var sheet = (SfBottomSheet)bindable;
		if (newValue is true)
			sheet.Add(sheet._sheet);
		else
			sheet.Remove(sheet._sheet);
	}
}
