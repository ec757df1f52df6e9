/*
 * Turns three measurements, entered in millimeters, fractional inches or decimal inches, into a
 * rail cut length for a cabinet door. The unit radio buttons set the field labels, placeholders
 * and keyboards. The same radio state is read again at calculate time to pick the parser and the
 * result layout, so hints, parsing and output always follow one unit choice. Values are converted
 * to inches and validated before ComputeRailCutLength runs, and the result is shown in the
 * selected unit with the other forms beside it.
 */
using MauiApp2.Utilities;

namespace MauiApp2.Pages;

/// <summary>
/// Rail cut length for a cabinet door: door width − both stiles + 2 × tenon (one tenon per end).
/// </summary>
public partial class DoorCutRailIntroPage : ContentPage
{
    /// <summary>
    /// The hint updates must run after InitializeComponent, because the named controls do not exist
    /// before it; running them here makes the labels match whichever radios the markup checks at
    /// startup.
    /// </summary>
    public DoorCutRailIntroPage()
    {
        InitializeComponent();
        UpdateJoineryHint();
        UpdateFieldHints();
    }

    /// <summary>
    /// Both updates depend only on the current checked state, so a second call from the radio being
    /// unchecked gives the same text.
    /// </summary>
    void OnJoineryOrUnitChanged(object? sender, CheckedChangedEventArgs e)
    {
        UpdateJoineryHint();
        UpdateFieldHints();
    }

    /// <summary>
    /// Only the cope radio is tested, so any other state, including none checked, shows the mortise
    /// and tenon text.
    /// </summary>
    void UpdateJoineryHint()
    {
        bool cope = JoineryCopeRadio.IsChecked;
        JoineryHintLabel.Text = cope
            ? "Cope & stick: measure tenon length to match groove depth into the stile.\n" +
              "Shoulder opening + twin tenons."
            : "Mortise & tenon: tenon length is how deep each rail tenon sits\ninto the stile mortise.";
    }

    /// <summary>
    /// Millimeters win over fractions, and anything else falls back to decimal inches;
    /// TryParseToInches and FormatParseHint use the same order so the hints match the parser.
    /// Fraction mode uses the default keyboard so a space and slash, as in 15 3/4, can be typed.
    /// </summary>
    void UpdateFieldHints()
    {
        if (UnitsMmRadio.IsChecked)
        {
            DoorWidthFieldLabel.Text = "Door width (mm)\nOutside left stile to outside right";
            BothStilesFieldLabel.Text = "Both stiles combined (mm)\nLeft + right stile widths";
            TenonFieldLabel.Text = "Tenon length (mm)\nInto stile / groove, each end";
            DoorWidthEntry.Placeholder = "e.g. 400";
            BothStilesEntry.Placeholder = "e.g. 140";
            TenonEntry.Placeholder = "e.g. 9.5";
            DoorWidthEntry.Keyboard = Keyboard.Numeric;
            BothStilesEntry.Keyboard = Keyboard.Numeric;
            TenonEntry.Keyboard = Keyboard.Numeric;
        }
        else if (UnitsFractionRadio.IsChecked)
        {
            DoorWidthFieldLabel.Text = "Door width\nOutside stiles (fraction or decimal inches)";
            BothStilesFieldLabel.Text = "Both stiles combined\nLeft + right (fraction or decimal inches)";
            TenonFieldLabel.Text = "Tenon length, per end\nFraction or decimal inches";
            DoorWidthEntry.Placeholder = "e.g. 15 3/4 or 15.75";
            BothStilesEntry.Placeholder = "e.g. 5 1/2 or 5.5";
            TenonEntry.Placeholder = "e.g. 3/8 or 0.375";
            DoorWidthEntry.Keyboard = Keyboard.Default;
            BothStilesEntry.Keyboard = Keyboard.Default;
            TenonEntry.Keyboard = Keyboard.Default;
        }
        else
        {
            DoorWidthFieldLabel.Text = "Door width\nOutside stiles (decimal inches)";
            BothStilesFieldLabel.Text = "Both stiles combined\nLeft + right (decimal inches)";
            TenonFieldLabel.Text = "Tenon length, per end\nDecimal inches";
            DoorWidthEntry.Placeholder = "e.g. 15.75";
            BothStilesEntry.Placeholder = "e.g. 5.5";
            TenonEntry.Placeholder = "e.g. 0.375";
            DoorWidthEntry.Keyboard = Keyboard.Numeric;
            BothStilesEntry.Keyboard = Keyboard.Numeric;
            TenonEntry.Keyboard = Keyboard.Numeric;
        }
    }

    async void OnHelpClicked(object? sender, EventArgs e)
    {
        await Navigation.PushAsync(new CalculatorHelpPage("RailCalculatorHelp.txt"));
    }

    /// <summary>
    /// PopModalAsync closes this page only when it was presented modally, while Help pushes onto
    /// this page's own navigation stack.
    /// </summary>
    async void OnDoneClicked(object? sender, EventArgs e)
    {
        await Navigation.PopModalAsync();
    }

    bool TryParseToInches(string? text, out double inches)
    {
        if (UnitsMmRadio.IsChecked)
            return InchMath.TryParseMillimeters(text, out inches);
        if (UnitsFractionRadio.IsChecked)
            return InchMath.TryParseFractionalInches(text, out inches);
        return InchMath.TryParseInches(text, out inches);
    }

    string FormatParseHint()
    {
        if (UnitsMmRadio.IsChecked) return "Enter millimeters (decimals OK).";
        if (UnitsFractionRadio.IsChecked)
            return "Use decimals or fractions like 15 3/4 or 15-3/4.";
        return "Enter decimal inches.";
    }

    /// <summary>
    /// Hiding both results and the error first means a failed run never leaves an earlier result
    /// showing.
    /// </summary>
    void OnCalculateClicked(object? sender, EventArgs e)
    {
        ValidationLabel.IsVisible = false;
        ResultLabel.IsVisible = false;
        ResultDecimalLabel.IsVisible = false;

        // Parsing stops at the first field that fails, and the message does not say which field it
        // was.
        if (!TryParseToInches(DoorWidthEntry.Text, out double door) ||
            !TryParseToInches(BothStilesEntry.Text, out double stiles) ||
            !TryParseToInches(TenonEntry.Text, out double tenon))
        {
            ShowError("Could not read one or more values. " + FormatParseHint());
            return;
        }

        if (door <= 0 || stiles <= 0 || tenon <= 0)
        {
            ShowError("Door width, both stiles, and tenon length must be greater than zero.");
            return;
        }

        // This keeps the shoulder above zero; equal values would give a shoulder of 0 and a rail
        // made only of tenons.
        if (stiles >= door)
        {
            ShowError("Combined stile width must be less than overall door width.");
            return;
        }

        // All math is in inches; for example, door 15.75, stiles 5.5 and tenon 0.375 give shoulder
        // 10.25 and rail 11.
        var (shoulder, rail) = ComputeRailCutLength(door, stiles, tenon);
        double rawMm = rail * InchMath.MillimetersPerInch;
        string tenonMixed = InchMath.ToMixedFractionInches(tenon);
        string breakdown =
            $"Shoulder {InchMath.ToMixedFractionInches(shoulder)} + 2 × tenon {tenonMixed}";

        ValidationLabel.IsVisible = false;

        // The first label shows the selected unit and the second shows the breakdown plus the two
        // other forms; for example, 400, 140 and 9.5 mm give about 279.00 mm.
        if (UnitsMmRadio.IsChecked)
        {
            ResultLabel.Text = $"Rail cut length ≈ {rawMm:F2} mm";
            ResultDecimalLabel.Text = $"{breakdown} = {InchMath.ToMixedFractionInches(rail)} · {rail:F4} in";
        }
        else if (UnitsFractionRadio.IsChecked)
        {
            ResultLabel.Text = "Rail cut length ≈ " + InchMath.ToMixedFractionInches(rail);
            ResultDecimalLabel.Text = $"{breakdown} = {rail:F4} in · {rawMm:F2} mm";
        }
        else
        {
            ResultLabel.Text = $"Rail cut length ≈ {rail:F4} in";
            ResultDecimalLabel.Text =
                $"{breakdown} = {InchMath.ToMixedFractionInches(rail)} · {rawMm:F2} mm";
        }

        ResultLabel.IsVisible = true;
        ResultDecimalLabel.IsVisible = true;
    }

    /// <summary>Returns shoulder-to-shoulder length and total rail blank length (inches).</summary>
    internal static (double shoulder, double rail) ComputeRailCutLength(
        double doorWidth,
        double bothStiles,
        double tenonPerEnd)
    {
        // Shoulder is the visible opening between the stiles. For example, 15.75 − 5.5 = 10.25 in.
        // The stiles >= door check in OnCalculateClicked keeps it above zero.
        double shoulder = doorWidth - bothStiles;
        // One tenon per end: 10.25 + 2 × 0.375 = 11.00 in.
        double rail = shoulder + 2.0 * tenonPerEnd;
        return (shoulder, rail);
    }

    /// <summary>
    /// Only the error label is set here; OnCalculateClicked has already hidden the result labels.
    /// </summary>
    void ShowError(string message)
    {
        ValidationLabel.Text = message;
        ValidationLabel.IsVisible = true;
    }
}
