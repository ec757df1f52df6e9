/*
 * Lets a binding take the event's arguments and get just the device from them. It converts one way
 * only.
 */
using System.Globalization;
using Dravitra.Cogito.Lab.App.Core.Event;

namespace Dravitra.Cogito.Lab.App.Core.Infrastructure.Converter;

/// <summary>
/// Hands on the device an event is about.
/// </summary>
public class BLEDeviceEventArgsConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Any other value, null included, gives null.
        return (value as BLEDeviceEventArgs)?.Device;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
