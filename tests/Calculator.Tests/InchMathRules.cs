/*
 * Checks InchMath directly, without the app: rounding inches to reduced mixed fractions in 64ths,
 * and parsing fraction, decimal and millimetre text, with malformed text refused by all three
 * parsers.
 */
using MauiApp2.Utilities;

namespace Calculator.Tests;

public class InchMathRules
{
	/// <summary>
	/// 2.999 × 64 = 191.94 rounds to 192, a whole 3"; 5.12 × 64 = 327.68 rounds to 328, which is 5
	/// 8/64 = 5 1/8".
	/// </summary>
	[Theory]
	[InlineData(10.25, "10 1/4\"")]
	[InlineData(0.375, "3/8\"")]
	[InlineData(11.0, "11\"")]
	[InlineData(1.0 / 64, "1/64\"")]
	[InlineData(2.999, "3\"")]
	[InlineData(5.12, "5 1/8\"")]
	public void MixedFractionsRoundToTheNearest64th(double inches, string expected) =>
		Assert.Equal(expected, InchMath.ToMixedFractionInches(inches));

	[Theory]
	[InlineData("15 3/4", 15.75)]
	[InlineData("15-3/4", 15.75)]
	[InlineData("3/8", 0.375)]
	[InlineData("15.75", 15.75)]
	[InlineData(" 5 1/2 ", 5.5)]
	public void FractionalInchesParse(string text, double expected)
	{
		Assert.True(InchMath.TryParseFractionalInches(text, out var inches));
		Assert.Equal(expected, inches, 6);
	}

	[Theory]
	[InlineData(null)]
	[InlineData("")]
	[InlineData("abc")]
	[InlineData("3/0")]
	[InlineData("1 2 3/4")]
	public void JunkIsRefused(string? text)
	{
		Assert.False(InchMath.TryParseFractionalInches(text, out _));
		Assert.False(InchMath.TryParseInches(text, out _));
		Assert.False(InchMath.TryParseMillimeters(text, out _));
	}

	[Fact]
	public void MillimetersBecomeInchesAndNegativesParse()
	{
		// 279.4 / 25.4 = 11, and a negative millimetre value parses too.
		Assert.True(InchMath.TryParseMillimeters("279.4", out var inches));
		Assert.Equal(11, inches, 6);
		Assert.True(InchMath.TryParseMillimeters("-25.4", out var negative));
		Assert.Equal(-1, negative, 6);
		// TryParseInches refuses the fraction form.
		Assert.False(InchMath.TryParseInches("15 3/4", out _));
	}
}
