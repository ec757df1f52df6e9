using System.Globalization;

namespace Dravitra.Cogito.Lab.App.Core.Infrastructure.Converter;

/// <summary>
/// An expanded item shows the collapse chevron, a collapsed one the expand chevron (MaterialDesignIcons).
/// </summary>
public class IsExpandedConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return value is true ? "\uF143" : "\uF140";
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
