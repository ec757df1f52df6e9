using Dravitra.Cogito.Lab.App.Core.Data;
using Dravitra.Cogito.Lab.App.Core.Event;
using Dravitra.Cogito.Lab.App.Core.Interface;
using Dravitra.Cogito.Lab.App.Core.Simulation;
using CommunityToolkit.Mvvm.ComponentModel;
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;

namespace Dravitra.Cogito.Lab.App.Core.Service;

/// <summary>
/// The headset's Bluetooth LE link, run on the app's simulation of it: a scan reports the simulated
/// devices, connecting sets a device's state, and the packet generator's chunks arrive as measurements.
/// One headset is connected at a time, so connecting another loses the current link.
/// </summary>
public partial class BLEService : BaseService, IBLEService
{
    readonly IDatabaseService _data;
    PacketGenerator _generator;

    public BLEService(IDatabaseService data)
    {
        _data = data;
    }

    public event EventHandler<BLEMeasurementFoundEventArgs> MeasurementsFound;
    public event EventHandler<BLEDeviceEventArgs> MyDeviceDiscovered;
    public event EventHandler<BLEDeviceEventArgs> MyDeviceConnectionLost;

    [ObservableProperty]
    BLEDevice connectedDevice;

    /// <summary>
    /// The simulated adapter is always on.
    /// </summary>
    public bool IsStateOn => true;

    public Task StartScan(ScanMode scanMode)
    {
        return SimulationHelper.SimulateDeviceDiscoveryAsync(this, (sender, e) =>
        {
            // A device that advertises no name shows its id.
            var device = new BLEDevice { Id = e.Device.Id, Name = string.IsNullOrEmpty(e.Device.Name) ? e.Device.Id.ToString() : e.Device.Name, Device = e.Device };
            MyDeviceDiscovered?.Invoke(sender, new BLEDeviceEventArgs(device));
        });
    }

    public async Task Connect(BLEDevice device)
    {
        if (ConnectedDevice != null && ConnectedDevice.Id != device.Id)
        {
            var lost = ConnectedDevice;
            SetState(lost, DeviceState.Disconnected);
            MyDeviceConnectionLost?.Invoke(this, new BLEDeviceEventArgs(lost));
            SendToast($"Connection lost with '{lost.Name}'");
        }

        device.Device ??= new FakeDevice(device.Name, device.Id);
        SetState(device, DeviceState.Connected);
        ConnectedDevice = device;
        await _data.SaveLastBLEDevice(device);
        SendToast($"Connected to '{device.Name}'");
    }

    public async Task Disconnect(BLEDevice device)
    {
        _generator?.Stop();
        SetState(device, DeviceState.Disconnected);
        if (ConnectedDevice?.Id == device.Id)
        {
            ConnectedDevice = null;
        }
    }

    public async Task AutoConnectDevice()
    {
        var device = await _data.GetLastBLEDevice();
        if (device != null)
        {
            await Connect(device);
        }
    }

    public async Task InitService()
    {
        _generator ??= new PacketGenerator(chunk => MeasurementsFound?.Invoke(this, new BLEMeasurementFoundEventArgs(chunk)));
    }

    public async Task StartService()
    {
        _generator.Start();
    }

    public async Task StopService()
    {
        _generator?.Stop();
    }

    static void SetState(BLEDevice device, DeviceState state)
    {
        if (device.Device is FakeDevice fake)
        {
            fake.State = state;
        }
        device.Update();
    }
}
