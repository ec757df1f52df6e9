// Stand-in for Syncfusion's circular chart: no drawing; the chart lists its series one under another.
namespace Syncfusion.Maui.Toolkit.Charts;

public class SfCircularChart : ContentView
{
	readonly VerticalStackLayout _series = new();

	public SfCircularChart() => Content = _series;

	public IList<IView> Series => _series.Children;
}
