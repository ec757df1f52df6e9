/*
 * Stands in for a Plugin.BLE device so discovery and connection flows can run without hardware. It
 * reports a fixed name and id, exposes no services, and answers every request with a fixed or
 * successful result.
 */
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.EventArgs;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Dravitra.Cogito.Lab.App.Core.Simulation
{
    public class FakeDevice : IDevice
    {
        public Guid Id { get; private set; } = Guid.NewGuid();
        public string Name { get; private set; } = "Fake BLE Device";
        public int Rssi { get; private set; } = -60;
        public object NativeDevice => null;
        public IReadOnlyList<AdvertisementRecord> AdvertisementRecords { get; private set; }
            = new List<AdvertisementRecord>();
        public DeviceState State { get; set; }
        public bool IsConnectable => true;

        /// <summary>
        /// When no id is passed, the device gets its own new Guid. Each instance starts in the
        /// Disconnected state.
        /// </summary>
        public FakeDevice(string name = "Fake BLE Device", Guid? id = null)
        {
            Name = name;
            Rssi = -60;
            Id = id ?? Guid.NewGuid();
            State = DeviceState.Disconnected;

        }
        public bool SupportsIsConnectable => true;
        public DeviceBondState BondState => DeviceBondState.NotBonded;

        public void Dispose() { }

        public Task<IReadOnlyList<IService>> GetServicesAsync(CancellationToken cancellationToken = default)
            => Task.FromResult<IReadOnlyList<IService>>(new List<IService>());

        public Task<IService> GetServiceAsync(Guid id, CancellationToken cancellationToken = default)
            => Task.FromResult<IService>(null);

        /// <summary>
        /// Simulates a new reading: Random.Next excludes its upper bound, so Rssi lands between -90
        /// and -31. It always reports success.
        /// </summary>
        public Task<bool> UpdateRssiAsync()
        {
            Rssi = new Random().Next(-90, -30); 
            return Task.FromResult(true);
        }

        /// <summary>
        /// Ignores the requested value and always reports 23.
        /// </summary>
        public Task<int> RequestMtuAsync(int requestValue)
            => Task.FromResult(23);

        public bool UpdateConnectionInterval(ConnectionInterval interval) => true;
        public bool UpdateConnectionParameters(ConnectParameters connectParameters = default) => true;
    }

}
