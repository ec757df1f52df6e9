using System.Globalization;

namespace Dravitra.Cogito.Lab.App.Core.Infrastructure.Converter;

/// <summary>
/// A session sent to the Cogito server shows green, one not sent yet grey.
/// </summary>
public class IsSentSessionConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return value is true ? Colors.Green : Colors.Gray;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
