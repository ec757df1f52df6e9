/*
 * Lists Bluetooth LE devices for a page and lets the user connect to or disconnect from them. On
 * load it reads the exclude-GUID setting, resubscribes to the BLE service's discovery and
 * connection-lost events, and seeds the list with the connected device or else the last stored
 * one. After that, discovery adds devices and a lost connection refreshes the matching entry.
 * Later settings messages keep the exclude flag current, and SetDevice applies it to every device
 * that reaches it. Devices stays null until Initialize runs.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Dravitra.Cogito.Lab.App.Core.Data;
using Dravitra.Cogito.Lab.App.Core.Event;
using Dravitra.Cogito.Lab.App.Core.Infrastructure;
using Dravitra.Cogito.Lab.App.Core.Message;
using Dravitra.Cogito.Lab.App.Core.Service;
using Plugin.BLE.Abstractions.Contracts;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Dravitra.Cogito.Lab.App.Core.ViewModel
{
    public partial class ConnectionPageViewModel : ContentBaseViewModel
    {
        /// <summary>
        /// Mirrors the ExcludeGuid setting; while true, devices whose name is a GUID string are
        /// kept out of Devices.
        /// </summary>
        bool _excludeGuid;
        ObservableCollection<BLEDevice> _devices;

        public ConnectionPageViewModel(IAppService appService) 
            : base(appService)
        {   
            _excludeGuid = false;

            // Messages
            WeakReferenceMessenger.Default.Register<SettingsChangedMessage>(this, (r, m) =>
            {
                // Update ExcludeGUID
                _excludeGuid = m.Settings.ExcludeGuid;
            });
        }

        /// <summary>
        /// Exposed as the generated ViewLoadedCommand; each load rebuilds the list from scratch.
        /// </summary>
        [RelayCommand]
        private async Task ViewLoaded()
        {
            await Initialize();
        }

        public ObservableCollection<BLEDevice> Devices
        {
            get => _devices;
            set => SetProperty(ref _devices, value);
        }

        public async Task Initialize()
        {
            try
            {
                // Get Cogito Settings
                var settings = Task.Run(() => AppService.Data.GetSettings()).Result;

                // The freshly read setting overrides any value taken earlier from a
                // SettingsChangedMessage.
                _excludeGuid = settings.ExcludeGuid;

                // BLE: each load subscribes once, so handlers from an earlier load are removed first
                AppService.BLE.MyDeviceDiscovered -= BLE_MyDeviceDiscovered;
                AppService.BLE.MyDeviceConnectionLost -= BLE_MyDeviceConnectionLost;
                AppService.BLE.MyDeviceDiscovered += BLE_MyDeviceDiscovered;
                AppService.BLE.MyDeviceConnectionLost += BLE_MyDeviceConnectionLost;

                // Devices
                Devices = [];

                // A live connection wins over the stored last device, so the list shows the device
                // actually in use; either way it is added as a new entry, not as an update.
                if (AppService.BLE.ConnectedDevice == null)
                {
                    // Falls back to the last device kept by the data service; SetDevice ignores a
                    // null result.
                    var device = Task.Run(() => AppService.Data.GetLastBLEDevice()).Result;

                    SetDevice(device, false);
                }
                else
                {
                    SetDevice(AppService.BLE.ConnectedDevice, false);
                }

                // The warning comes after the list is seeded, so a stored device stays listed even
                // with Bluetooth off.
                if (!AppService.BLE.IsStateOn)
                {
                    await Application.Current.MainPage.DisplayAlert("Error", $"Blutooth is turned off. Please activate it", "OK");
                }
            }
            catch (Exception ex)
            {
                // Failures from the settings or device lookups end here as an alert instead of
                // escaping the load command.
                await Application.Current.MainPage.DisplayAlert("Error", $"Unexpected Error: {ex.Message}", "OK");
            }
        }

        /// <summary>
        /// The lost device's entry is refreshed rather than removed, so it stays listed.
        /// </summary>
        private void BLE_MyDeviceConnectionLost(object sender, BLEDeviceEventArgs e)
        {
            SetDevice(e.Device, true);
        }

        /// <summary>
        /// Discovered devices pass through the same filter and de-duplication as the device seeded
        /// on load.
        /// </summary>
        private void BLE_MyDeviceDiscovered(object sender, BLEDeviceEventArgs e)
        {
            SetDevice(e.Device, false);
        }

        /// <summary>
        /// Adds a device or, with update set, refreshes its existing entry, matching by Id. Null
        /// devices and those with an empty Id are dropped, and with update a device that is not
        /// already listed is not added. Example: discovering the same Id twice leaves one entry.
        /// </summary>
        private void SetDevice(BLEDevice device, bool update)
        {
            if (device != null && device.Id != Guid.Empty)
            {
                // The filter is checked before the lookup, so it blocks refreshes as well as adds.
                if (_excludeGuid && device.Name.StringIsGuid())
                {
                    // Don't add
                    return;
                }

                // Matching by Id rather than by reference keeps a new BLEDevice object for a known
                // device from being added twice.
                BLEDevice item = Devices.FirstOrDefault(y => y.Id == device.Id);

                if (update)
                {
                    item?.Update();
                }
                else
                {
                    if (item == null)
                    {
                        Devices.Add(device);
                    }
                }
            }
        }

        /// <summary>
        /// A new Command is built on each read; clearing first means the list holds only devices
        /// reported after this scan starts.
        /// </summary>
        public ICommand StartScan
        {
            get
            {
                return new Command(async () =>
                {
                    try
                    {
                        Devices.Clear();

                        await AppService.BLE.StartScan(ScanMode.LowLatency);
                    }
                    catch (Exception ex)
                    {
                        ShowLoading(false);
                        await Application.Current.MainPage.DisplayAlert("Error", $"Unexpected Error: {ex.Message}", "OK");
                    }
                });
            }
        }

        /// <summary>
        /// Toggles the connection: a disconnected device is offered a connect and a connected one a
        /// disconnect, each after a Yes/No prompt; a null or empty-Id argument does nothing.
        /// </summary>
        public ICommand SelectDevice
        {
            get
            {
                return new Command<BLEDevice>(async x =>
                {
                    try
                    {
                        if (x != null && x.Id != Guid.Empty)
                        {
                            // Loading is shown before the prompt and hidden in finally, so it
                            // clears whether the user declines, the call succeeds or it throws.
                            ShowLoading(true);

                            if (!x.IsConnected)
                            {
                                bool connect = await Application.Current.MainPage.DisplayAlert("Info", $"Do you want to connect to '{x.Name}' service ?", "Yes", "No");

                                if (connect)
                                {
                                    await AppService.BLE.Connect(x);
                                }
                            }
                            else
                            {
                                bool disconnect = await Application.Current.MainPage.DisplayAlert("Info", $"Do you want to disconnect to '{x.Name}' service ?", "Yes", "No");

                                if (disconnect)
                                {
                                    await AppService.BLE.Disconnect(x);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        await Application.Current.MainPage.DisplayAlert("Error", $"Unexpected Error: {ex.Message}", "OK");
                    }
                    finally
                    {
                        ShowLoading(false);
                    }
                });
            }
        }
    }
}
