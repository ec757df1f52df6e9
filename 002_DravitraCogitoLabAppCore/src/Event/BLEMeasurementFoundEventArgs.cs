namespace Dravitra.Cogito.Lab.App.Core.Event;

/// <summary>
/// A chunk of the headset's stream; a frame may be split across chunks.
/// </summary>
public class BLEMeasurementFoundEventArgs(byte[] values) : EventArgs
{
    public byte[] Values { get; } = values;
}
