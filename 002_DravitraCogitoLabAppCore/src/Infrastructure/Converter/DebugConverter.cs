using System.Diagnostics;
using System.Globalization;

namespace Dravitra.Cogito.Lab.App.Core.Infrastructure.Converter;

/// <summary>
/// Passes a bound value through unchanged, writing it to the debug output.
/// </summary>
public class DebugConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        Debug.WriteLine($"Binding value: {value}");
        return value;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        Debug.WriteLine($"Binding value back: {value}");
        return value;
    }
}
