namespace Dravitra.Cogito.Lab.App.Core.Data;

/// <summary>
/// A point of the radial chart: one band of a wave.
/// </summary>
public class EEGChart
{
    public string Band { get; set; }

    public double Value { get; set; }
}
