namespace Dravitra.Cogito.Lab.App.Core.Data;

/// <summary>
/// A point of the line chart: the attention and meditation levels of a wave at its time.
/// </summary>
public class EEGTimeChart
{
    public DateTime Time { get; set; }

    public int Attention { get; set; }

    public int Meditation { get; set; }
}
