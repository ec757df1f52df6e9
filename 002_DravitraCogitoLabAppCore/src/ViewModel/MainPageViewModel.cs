using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Dravitra.Cogito.Lab.App.Core.Interface;
using Dravitra.Cogito.Lab.App.Core.Message;
using Dravitra.Cogito.Lab.App.Core.Service;
using Syncfusion.Maui.Toolkit.TabView;

namespace Dravitra.Cogito.Lab.App.Core.ViewModel;

/// <summary>
/// The main page: its tabs, the connection status in the title, the busy overlay and the toasts.
/// </summary>
public partial class MainPageViewModel : ObservableObject
{
    ITabViewPageService _tabViewPageService;

    [ObservableProperty]
    bool isBusy;

    readonly List<string> _toasts = new();

    /// <summary>
    /// The toasts of the last few seconds, one a line.
    /// </summary>
    [ObservableProperty]
    string toastText;

    public MainPageViewModel(IAppService appService)
    {
        AppService = appService;
        AppService.BLE.PropertyChanged += (s, e) => OnPropertyChanged(nameof(IsDeviceConnected));
        WeakReferenceMessenger.Default.Register<ShowLoadingMessage>(this, (r, m) => IsBusy = m.IsBusy);
        WeakReferenceMessenger.Default.Register<ToastMessage>(this, async (r, m) =>
        {
            _toasts.Add(m.Message);
            ToastText = string.Join("\n", _toasts);
            await Task.Delay(3000);
            _toasts.Remove(m.Message);
            ToastText = _toasts.Count > 0 ? string.Join("\n", _toasts) : null;
        });
    }

    public IAppService AppService { get; }

    public bool IsDeviceConnected
    {
        get { return AppService.BLE.IsStateOn && AppService.BLE.ConnectedDevice != null && AppService.BLE.ConnectedDevice.IsConnected; }
    }

    /// <summary>
    /// The tab view is ready: the page shows the first tab's view.
    /// </summary>
    [RelayCommand]
    void TabViewLoaded(object page)
    {
        _tabViewPageService = page as ITabViewPageService;
        _tabViewPageService?.SetPage(0);
    }

    [RelayCommand]
    void TabViewSelecting(SelectionChangingEventArgs e)
    {
        _tabViewPageService?.SetPage(e.Index);
    }

    [RelayCommand]
    async Task IconTapped()
    {
        var device = AppService.BLE.ConnectedDevice;
        var status = IsDeviceConnected ? $"'{device.Name}' connected" : "not connected";
        await Application.Current.MainPage.DisplayAlert("Info", $"Device: {status}\nBluetooth: {(AppService.BLE.IsStateOn ? "on" : "off")}", "OK");
    }
}
