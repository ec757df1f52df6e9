/*
 * Simulates BLE discovery by passing five fake devices, one per second, to the given callback
 * along with the supplied sender.
 */
using Plugin.BLE.Abstractions.EventArgs;
using System;
using System.Threading.Tasks;

namespace Dravitra.Cogito.Lab.App.Core.Simulation;

public static class SimulationHelper
{
    public static async Task SimulateDeviceDiscoveryAsync(object sender, Action<object, DeviceEventArgs> action)
    {
        for (int i = 0; i < 5; i++) // Simulazione: emetto 5 dispositivi
        {
            var device = new FakeDevice(GetFakeName());
            var args = new DeviceEventArgs { Device = device };
            action(sender, args);

            await Task.Delay(1000); // Ritardo tra un device e l'altro
        }
    }

    /// <summary>
    /// Random.Next excludes 9999, so the suffix runs from 1000 to 9998, as in Sensor-1234. Names
    /// may repeat.
    /// </summary>
    private static string GetFakeName()
    {
        var names = new[] { "Tracker", "Sensor", "Beacon", "SmartTag", "Pulse" };
        var rand = new Random();
        return $"{names[rand.Next(names.Length)]}-{rand.Next(1000, 9999)}";
    }
}
