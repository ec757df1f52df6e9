/*
 * Carries the device that a scan found or whose link dropped.
 */
using Dravitra.Cogito.Lab.App.Core.Data;

namespace Dravitra.Cogito.Lab.App.Core.Event;

public class BLEDeviceEventArgs(BLEDevice device) : EventArgs
{
    public BLEDevice Device { get; } = device;
}
