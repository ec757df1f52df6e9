using System.ComponentModel;
using Dravitra.Cogito.Lab.App.Core.Data;
using Dravitra.Cogito.Lab.App.Core.Event;
using Plugin.BLE.Abstractions.Contracts;

namespace Dravitra.Cogito.Lab.App.Core.Interface;

/// <summary>
/// The headset's Bluetooth LE link; IsStateOn and ConnectedDevice notify their changes.
/// </summary>
public interface IBLEService : INotifyPropertyChanged
{
    /// <summary>
    /// Raw chunks of the headset's stream, as they arrive.
    /// </summary>
    event EventHandler<BLEMeasurementFoundEventArgs> MeasurementsFound;

    event EventHandler<BLEDeviceEventArgs> MyDeviceDiscovered;

    event EventHandler<BLEDeviceEventArgs> MyDeviceConnectionLost;

    BLEDevice ConnectedDevice { get; }

    /// <summary>
    /// True while Bluetooth is on.
    /// </summary>
    bool IsStateOn { get; }

    Task StartScan(ScanMode scanMode);

    Task Connect(BLEDevice device);

    Task Disconnect(BLEDevice device);

    /// <summary>
    /// Connects the device last connected, if there is one.
    /// </summary>
    Task AutoConnectDevice();

    Task InitService();

    Task StartService();

    Task StopService();
}
