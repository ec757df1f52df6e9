// Stand-in for CommunityToolkit.Maui's TextValidationBehavior: the text of the attached input view is
// valid when it matches RegexPattern.
using System.Text.RegularExpressions;

namespace CommunityToolkit.Maui.Behaviors;

public class TextValidationBehavior : ValidationBehavior
{
	public static readonly BindableProperty RegexPatternProperty =
		BindableProperty.Create(nameof(RegexPattern), typeof(string), typeof(TextValidationBehavior));

	public string? RegexPattern
	{
		get => (string?)GetValue(RegexPatternProperty);
		set => SetValue(RegexPatternProperty, value);
	}

	protected override bool Validate(VisualElement view) =>
		RegexPattern is null || Regex.IsMatch((view as InputView)?.Text ?? string.Empty, RegexPattern);
}
