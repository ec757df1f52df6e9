/*
 * Turns a connection flag into a colour, one way only.
 */
using System.Globalization;

namespace Dravitra.Cogito.Lab.App.Core.Infrastructure.Converter;

/// <summary>
/// On (connected) shows green, off shows red.
/// </summary>
public class StateChangedConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Only a boxed true gives green; false, null or any non-bool value gives red.
        return value is true ? Colors.Green : Colors.Red;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
