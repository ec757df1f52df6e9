using CommunityToolkit.Mvvm.ComponentModel;
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;
using SQLite;

namespace Dravitra.Cogito.Lab.App.Core.Data;

/// <summary>
/// A headset as the lists show it; the last one connected is stored.
/// </summary>
public partial class BLEDevice : ObservableObject
{
    [PrimaryKey]
    public Guid Id { get; set; }

    public string Name { get; set; }

    [ObservableProperty]
    [property: Ignore]
    bool isConnected;

    /// <summary>
    /// The device found by a scan or connected, if any.
    /// </summary>
    [Ignore]
    public IDevice Device { get; set; }

    /// <summary>
    /// Reads the connection state again from the device.
    /// </summary>
    public void Update()
    {
        IsConnected = Device?.State == DeviceState.Connected;
    }
}
