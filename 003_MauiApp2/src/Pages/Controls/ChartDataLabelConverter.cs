using System.Globalization;
using MauiApp2.Models;

namespace MauiApp2.Pages.Controls;

/// <summary>Gives a chart label's part of its item: parameter "title" or "count".</summary>
public class ChartDataLabelConverter : IValueConverter
{
	public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
		value is not CategoryChartData data ? null : parameter switch
		{
			"title" => data.Title,
			"count" => data.Count.ToString(culture),
			_ => null,
		};

	public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) =>
		throw new NotSupportedException();
}
