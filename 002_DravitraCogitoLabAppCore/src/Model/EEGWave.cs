namespace Dravitra.Cogito.Lab.App.Core.Model;

/// <summary>
/// One measurement of the headset: the power of the eight EEG bands and the attention and meditation
/// levels (0-100), which a frame may leave out.
/// </summary>
public class EEGWave
{
    public DateTime Date { get; set; }

    public int Delta { get; set; }

    public int Theta { get; set; }

    public int LowAlpha { get; set; }

    public int HighAlpha { get; set; }

    public int LowBeta { get; set; }

    public int HighBeta { get; set; }

    public int LowGamma { get; set; }

    public int MidGamma { get; set; }

    public int? Attention { get; set; }

    public int? Meditation { get; set; }
}
