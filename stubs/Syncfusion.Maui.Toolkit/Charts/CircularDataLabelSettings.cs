// Stand-in for Syncfusion's data label settings of a circular series: where labels sit and how they
// are joined to their segment. Kept as set; nothing is drawn.
namespace Syncfusion.Maui.Toolkit.Charts;

public class CircularDataLabelSettings
{
	public ChartDataLabelPosition LabelPosition { get; set; }
	public SmartLabelAlignment SmartLabelAlignment { get; set; }
	public ConnectorLineStyle? ConnectorLineSettings { get; set; }
}

public class ConnectorLineStyle
{
	public ConnectorType ConnectorType { get; set; }
	public double StrokeWidth { get; set; }
}

public enum ChartDataLabelPosition { Outside }

public enum SmartLabelAlignment { Shift }

public enum ConnectorType { Line }
