/*
 * Runs the calculator app end to end through AppHost, each test on a new temporary data folder,
 * and drives it with text commands ("tap", "type", "tab") that return the rendered screen as text.
 * The tests pass the licence gate on the trial, then check fraction keypad arithmetic, the door
 * rail calculator and the help page; the gate tests seed preferences.json to move the trial start
 * into the past.
 */
using System.Globalization;

// The app and MAUI keep process-wide state (Application.Current, Essentials), so one app runs at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Calculator.Tests;

/// <summary>The calculator's jobs, run through the app as MauiProgram joins it, in the platform stand-in.</summary>
public class CalculatorJobs
{
	/// <summary>
	/// A fresh folder per call keeps tests from sharing preferences, and the file is written before
	/// AppHost.Start so the app finds it when it starts.
	/// </summary>
	static AppHost Start(string? preferences = null)
	{
		var data = Directory.CreateTempSubdirectory("calculator").FullName;
		if (preferences is not null)
			File.WriteAllText(Path.Combine(data, "preferences.json"), preferences);
		return AppHost.Start("calculator", data);
	}

	/// <summary>
	/// The display is read as the third line of the screen text, trimmed; a screen of fewer than
	/// three lines throws here.
	/// </summary>
	static string Display(string screen) => screen.Split('\n')[2].Trim();

	[Fact]
	public void LicenceGateOffersTheTrialAndRefusesKeysItCannotCheck()
	{
		using var app = Start();
		var gate = app.Screen();
		Assert.Contains("14 days remaining.", gate);
		Assert.Contains($"Trial period ends (UTC): {DateTime.UtcNow.AddDays(14):yyyy-MM-dd}", gate);

		Assert.Equal(gate, app.Run("tap Activate license"));
		app.Run("type KeyEntry Andromeda");
		Assert.Contains("no longer accepts unlock phrases", app.Run("tap Activate license"));
		// A plain word is refused outright, while text in the dashed key form gets as far as the
		// server check, which fails here.
		app.Run("type KeyEntry ABCD-1234-EFGH-5678");
		Assert.Contains("Could not reach the license server", app.Run("tap Activate license"));
		Assert.Contains("== Calculator ==", app.Run("tap Continue to app"));
	}

	[Fact]
	public void EndedTrialKeepsTheGateClosed()
	{
		// A start 14 days and one minute back puts the trial just past its end. The $$$ raw string
		// interpolates only with three braces, so the JSON braces stay literal.
		var started = DateTime.UtcNow.AddDays(-14).AddMinutes(-1).Ticks.ToString(CultureInfo.InvariantCulture);
		using var app = Start($$$"""{"":{"license_v1_trial_start_ticks":"{{{started}}}"}}""");
		var gate = app.Screen();
		Assert.Contains("Trial ended (14-day evaluation)", gate);
		Assert.Contains("[Continue to app] (disabled)", gate);
		Assert.Contains("! 'Continue to app' is disabled", app.Run("tap Continue to app"));
	}

	[Fact]
	public void LastTrialDayStillOpensTheApp()
	{
		// 13.5 days back leaves half a day, which the gate shows as 1 day remaining and still lets
		// through.
		var started = DateTime.UtcNow.AddDays(-13.5).Ticks.ToString(CultureInfo.InvariantCulture);
		using var app = Start($$$"""{"":{"license_v1_trial_start_ticks":"{{{started}}}"}}""");
		Assert.Contains("1 day remaining.", app.Screen());
		Assert.Contains("== Calculator ==", app.Run("tap Continue to app"));
	}

	[Fact]
	public void CalculatesWithMixedFractions()
	{
		using var app = Start();
		app.Run("tap Continue to app");
		foreach (var key in new[] { "2#1", "1#2", "4#3", "+", "1#1", "3/8" })
			app.Run($"tap {key}");
		Assert.Equal("2 1/4 + 1 3/8", Display(app.Screen()));
		Assert.Equal("2 1/4 + 1 3", Display(app.Run("tap ⌫")));
		app.Run("tap 3/8");
		// 2 1/4 + 1 3/8 is 18/8 + 11/8 = 29/8, shown as 3 5/8 and by DEC as 3.625; ⌫ after DEC
		// still edits the fraction form.
		Assert.Equal("3 5/8", Display(app.Run("tap =#3")));
		Assert.Equal("3.625", Display(app.Run("tap DEC")));
		Assert.Equal("3 5", Display(app.Run("tap ⌫")));
		Assert.Equal("0", Display(app.Run("tap C")));
		// Constant keys enter fixed fractions, shown unreduced; after the whole number 1 they fill
		// only the fraction part, which φ then replaces while the 1 stays.
		Assert.Equal("314/100", Display(app.Run("tap π")));
		app.Run("tap 1#1");
		Assert.Equal("1 142/100", Display(app.Run("tap √2")));
		Assert.Equal("1 618/382", Display(app.Run("tap φ")));
	}

	/// <summary>
	/// Each row gives the expected display and the keys tapped before =#3: 3/4 ÷ 0 shows 0, 1/4 - 2
	/// gives -1 3/4, 1/4 - 1/2 gives -1/4, and 1/2 × 1/2 × 2 chains to 1/2.
	/// </summary>
	[Theory]
	[InlineData("0", "3/4", "÷", "0#1")]
	[InlineData("-1 3/4", "1/4", "-", "2#1")]
	[InlineData("-1/4", "1/4", "-", "1/2")]
	[InlineData("1/2", "1/2", "×", "1/2", "×", "2#1")]
	[InlineData("3/4", "2#2", "4#3", "+", "1/4")]
	public void ArithmeticEdgeCases(string expected, params string[] keys)
	{
		using var app = Start();
		app.Run("tap Continue to app");
		foreach (var key in keys)
			app.Run($"tap {key}");
		Assert.Equal(expected, Display(app.Run("tap =#3")));
	}

	[Fact]
	public void DoorRailCalculatorGivesTheRailLengthAndItsErrors()
	{
		// 15 3/4 - 5 1/2 gives the 10 1/4 shoulder; adding 2 × 3/8 makes 11 inches, and 11 × 25.4
		// = 279.40 mm. The stile width is typed in the dashed form 5-1/2.
		using var app = Start();
		app.Run("tap Continue to app");
		app.Run("tap Door Rail Calculator");
		app.Run("tap Fraction");
		app.Run("type DoorWidthEntry 15 3/4");
		app.Run("type BothStilesEntry 5-1/2");
		app.Run("type TenonEntry 3/8");
		var result = app.Run("tap Calculate rail cut length");
		Assert.Contains("Rail cut length ≈ 11\"", result);
		Assert.Contains("Shoulder 10 1/4\" + 2 × tenon 3/8\" = 11.0000 in · 279.40 mm", result);

		app.Run("tap Millimeters");
		Assert.Contains("Could not read one or more values. Enter millimeters (decimals OK).", app.Run("tap Calculate rail cut length"));
		app.Run("type DoorWidthEntry 400");
		app.Run("type BothStilesEntry 140");
		app.Run("type TenonEntry -9.5");
		Assert.Contains("must be greater than zero", app.Run("tap Calculate rail cut length"));
		// Stiles of 400 on a 400 door are refused, so the combined width must be strictly less
		// than the door.
		app.Run("type BothStilesEntry 400");
		app.Run("type TenonEntry 9.5");
		Assert.Contains("Combined stile width must be less than overall door width.", app.Run("tap Calculate rail cut length"));

		Assert.Contains("Rail cut length = door width - both stiles + 2 × tenon length.", app.Run("tap Help"));
		Assert.Contains("Combined stile width", app.Run("tap Done"));
		Assert.Contains("== Calculator ==", app.Run("tap Done"));
	}

	[Fact]
	public void HelpPageShowsTheCalculatorHelp()
	{
		using var app = Start();
		app.Run("tap Continue to app");
		var help = app.Run("tab Help");
		Assert.Contains("== Help ==", help);
		Assert.Contains("DEC shows the current number as a decimal.", help);
	}
}
