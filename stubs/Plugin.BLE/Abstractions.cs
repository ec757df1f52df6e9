// Stand-in for Plugin.BLE: the Bluetooth LE types the Cogito app's headset simulation (FakeDevice,
// SimulationHelper) and its BLE service use. No radio is reached; the app's own simulation plays the device.
namespace Plugin.BLE.Abstractions
{
	public enum DeviceState { Disconnected, Connecting, Connected, Limited }

	public enum DeviceBondState { NotBonded, Bonding, Bonded }

	public enum ConnectionInterval { Normal, High, Low }

	public struct ConnectParameters { }

	public class AdvertisementRecord { }
}

namespace Plugin.BLE.Abstractions.Contracts
{
	public enum ScanMode { Passive, LowPower, Balanced, LowLatency }

	public interface IService { }

	public interface IDevice
	{
		Guid Id { get; }
		string Name { get; }
		DeviceState State { get; }
	}
}

namespace Plugin.BLE.Abstractions.EventArgs
{
	public class DeviceEventArgs : System.EventArgs
	{
		public Contracts.IDevice Device { get; set; }
	}
}
