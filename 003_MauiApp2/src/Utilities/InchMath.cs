/*
 * Every parser trims its input, uses invariant culture and rejects blank text. TryParseMillimeters
 * and TryParseInches go straight through TryParseDecimal. TryParseFractionalInches tries
 * TryParseDecimal first and splits a mixed fraction only if that fails. ToMixedFractionInches
 * turns the value into a whole count of 64ths, then halves the fraction until it is reduced.
 */
using System.Globalization;

namespace MauiApp2.Utilities;

/// <summary>
/// Reads door-rail measurements in millimetres, decimal inches or mixed fractions, and shows
/// inches as a mixed fraction rounded to the nearest 1/64 inch. Invariant culture throughout.
/// </summary>
public static class InchMath
{
    public const double MillimetersPerInch = 25.4;
    const int FinestDenominator = 64;

    /// <summary>Millimetres (decimals allowed) converted to inches. A negative number parses; callers reject it.</summary>
    public static bool TryParseMillimeters(string? text, out double inches)
    {
        inches = 0;
        if (!TryParseDecimal(text, out var mm))
            return false;
        // For example, 381 mm / 25.4 gives 15 inches.
        inches = mm / MillimetersPerInch;
        return true;
    }

    /// <summary>Decimal inches: "15.75", "0.375".</summary>
    public static bool TryParseInches(string? text, out double inches) => TryParseDecimal(text, out inches);

    /// <summary>Mixed fractions or decimals: "15 3/4", "15-3/4", "3/8", "15.75", "0.375".</summary>
    public static bool TryParseFractionalInches(string? text, out double inches)
    {
        inches = 0;
        if (string.IsNullOrWhiteSpace(text))
            return false;
        var trimmed = text.Trim();
        if (TryParseDecimal(trimmed, out inches))
            return true;

        // Splitting on spaces and hyphens, with empty entries dropped, lets "15 3/4", "15-3/4" and
        // "15  3/4" all give the same two parts.
        var parts = trimmed.Split([' ', '-'], StringSplitOptions.RemoveEmptyEntries);
        double whole = 0;
        string fraction;
        if (parts.Length == 1)
            fraction = parts[0];
        else if (parts.Length == 2 && int.TryParse(parts[0], NumberStyles.None, CultureInfo.InvariantCulture, out var w))
        {
            whole = w;
            fraction = parts[1];
        }
        else
            return false;

        var slash = fraction.Split('/');
        if (slash.Length != 2
            || !int.TryParse(slash[0], NumberStyles.None, CultureInfo.InvariantCulture, out var numerator)
            || !int.TryParse(slash[1], NumberStyles.None, CultureInfo.InvariantCulture, out var denominator)
            || denominator == 0)
            return false;

        // For example, "15 3/4" gives 15 + 3/4 = 15.75. The numerator may exceed the denominator:
        // "5/4" gives 1.25.
        inches = whole + (double)numerator / denominator;
        return true;
    }

    /// <summary>Inches to the nearest 1/64, reduced, with an inch mark: 10.25 → 10 1/4", 0.375 → 3/8", 11 → 11".</summary>
    public static string ToMixedFractionInches(double inches)
    {
        // For example, 10.25 × 64 = 656, which is whole 10 with remainder 16, and 16/64 reduces to
        // 1/4. Midpoints round away from zero, so 1/128 inch (0.5 sixty-fourths) becomes 1/64".
        var sixtyFourths = (long)Math.Round(Math.Abs(inches) * FinestDenominator, MidpointRounding.AwayFromZero);
        // The sign is dropped when the value rounds to zero, so -0.001 shows as 0" and not -0".
        var sign = inches < 0 && sixtyFourths > 0 ? "-" : string.Empty;
        var whole = sixtyFourths / FinestDenominator;
        long numerator = sixtyFourths % FinestDenominator;
        long denominator = FinestDenominator;
        // Because 64 is a power of two, halving while the numerator is even fully reduces the
        // fraction. The numerator > 0 guard stops an endless loop on 0.
        while (numerator > 0 && numerator % 2 == 0)
        {
            numerator /= 2;
            denominator /= 2;
        }

        if (numerator == 0)
            return string.Create(CultureInfo.InvariantCulture, $"{sign}{whole}\"");
        if (whole == 0)
            return string.Create(CultureInfo.InvariantCulture, $"{sign}{numerator}/{denominator}\"");
        return string.Create(CultureInfo.InvariantCulture, $"{sign}{whole} {numerator}/{denominator}\"");
    }

    static bool TryParseDecimal(string? text, out double value)
    {
        value = 0;
        // Only a leading sign and a decimal point are allowed, so thousands separators and
        // exponents fail. IsFinite then rejects any infinite or NaN result.
        return !string.IsNullOrWhiteSpace(text)
            && double.TryParse(text.Trim(), NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint,
                CultureInfo.InvariantCulture, out value)
            && double.IsFinite(value);
    }
}
