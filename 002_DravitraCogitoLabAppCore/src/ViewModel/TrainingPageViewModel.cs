/*
 * Drives the training page: the user picks a sentiment and a name, then EEG measurements from the
 * BLE device are recorded into a work session for a timed run, charted live and saved. Appear
 * subscribes to the BLE measurement event, and each batch passes through the Brain service into
 * the session and the chart collections on the main thread. The Record command toggles between
 * start and stop. When the Brain timer completes, it runs the stop branch, plays a sound, stores
 * the session in the database and announces it on the messenger.
 */
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Dravitra.Cogito.Lab.App.Core.Data;
using Dravitra.Cogito.Lab.App.Core.Event;
using Dravitra.Cogito.Lab.App.Core.Interface;
using Dravitra.Cogito.Lab.App.Core.Service;
using Syncfusion.Maui.Toolkit.SegmentedControl;
using System.CodeDom.Compiler;
using CommunityToolkit.Mvvm.Messaging;
using Dravitra.Cogito.Lab.App.Core.Infrastructure;
using Newtonsoft.Json;
using Dravitra.Cogito.Lab.Data;

namespace Dravitra.Cogito.Lab.App.Core.ViewModel;

public partial class TrainingPageViewModel : ContentBaseViewModel, IAppareanceView
{
    /// <summary>
    /// True between a successful start and the next stop; it decides which branch Record runs.
    /// </summary>
    private bool _isRecording;
    /// <summary>
    /// Created fresh on each start and kept after stop, so StoreData can still read it.
    /// </summary>
    WorkSession _workSession;       

    /// <summary>
    /// Starts in the idle state, with empty chart collections so bindings have instances from the
    /// first render.
    /// </summary>
    public TrainingPageViewModel(IAppService appService) : base(appService)
    {       
        SetExecutionState(false);
        RadialChartSeries = new ObservableCollection<EEGChart>();
        LineChartSeries = new ObservableCollection<EEGTimeChart>();
        SetChartBrush();
        SetSegmentedItems();   
    }

    /// <summary>
    /// Hands the raw values to the Brain service, whose callback may yield a wave. A null wave, or
    /// a wave that arrives before any session exists, is dropped. Collection updates are marshalled
    /// to the main thread because those collections are bound to the UI.
    /// </summary>
    private void BLE_MeasurementsFound(object? sender, BLEMeasurementFoundEventArgs e)
    {
        AppService.Brain.BuildWave(e.Values, async (eeg) =>
        {
            if (eeg != null && _workSession != null)
            {
                await AppService.UiDispatcher.RunOnMainThreadAsync(async () =>
                {
                    _workSession.Waves.Add(eeg);
                    MeasurementText = _workSession.Waves.Count.ToString();

                    var eegChart = AppService.Brain.BuildChart(eeg);
                    // The radial chart is replaced wholesale with the latest wave's data, while
                    // the line chart grows by one entry per wave.
                    RadialChartSeries = new ObservableCollection<EEGChart>(eegChart);
                    var eegTimeChart = AppService.Brain.BuildTimeChart(eeg);
                    if (eegTimeChart != null)
                    {
                        LineChartSeries.Add(eegTimeChart);
                    }
                });               
            }
        });
    }

    [RelayCommand]
    async Task ViewLoaded()
    {
        await Initialize();
    }

    [RelayCommand]
    async Task GenerateName()
    {
        SelectedName = AppService.GenerateName();
    }

    #region Binding
    public List<Brush> CustomBrushes { get; set; }
    public List<Brush> LineBrushes { get; set; }
    public List<SfSegmentItem> SegmentItems { get; set; }

    private int selectedSegmentIndex;
    public int SelectedSegmentIndex
    {
        get { return selectedSegmentIndex; }
        set
        {
            SetProperty(ref selectedSegmentIndex, value);
        }
    }

    private string _measurementText;
    public string MeasurementText
    {
        get { return _measurementText; }
        set
        {
            SetProperty(ref _measurementText, value);
        }
    }

    private string _timerText;
    public string TimerText
    {
        get { return _timerText; }
        set
        {
            SetProperty(ref _timerText, value);
        }
    }

    private string _recodButtonText;
    public string RecodButtonText
    {
        get { return _recodButtonText; }
        set
        {
            SetProperty(ref _recodButtonText, value);
        }
    }

    private SentimentInfo _selectedSentiment;
    public SentimentInfo SelectedSentiment
    {
        get { return _selectedSentiment; }
        set
        {
            SetProperty(ref _selectedSentiment, value);
        }
    }

    private string _selectedName;
    public string SelectedName
    {
        get { return _selectedName; }
        set
        {
            SetProperty(ref _selectedName, value);
        }
    }

    private Color _recordBackgroundColor;
    public Color RecordBackgroundColor
    {
        get { return _recordBackgroundColor; }
        set
        {
            SetProperty(ref _recordBackgroundColor, value);
        }
    }

    private ObservableCollection<EEGChart> _radialChartSeries;
    public ObservableCollection<EEGChart> RadialChartSeries
    {
        get { return _radialChartSeries; }
        set
        {
            SetProperty(ref _radialChartSeries, value);
        }
    }

    private ObservableCollection<EEGTimeChart> _lineChartSeries;
    public ObservableCollection<EEGTimeChart> LineChartSeries
    {
        get { return _lineChartSeries; }
        set
        {
            SetProperty(ref _lineChartSeries, value);
        }
    }

    private ObservableCollection<SentimentInfo> _sentimentInfos;
    public ObservableCollection<SentimentInfo> SentimentInfos
    {
        get { return _sentimentInfos; }
        set
        {
            SetProperty(ref _sentimentInfos, value);
        }
    }

    /// <summary>
    /// Evaluated from the BLE service state on every read; no property-change notification is
    /// raised for it.
    /// </summary>
    public bool IsDeviceConnected
    {
        get { return AppService.BLE.IsStateOn && AppService.BLE.ConnectedDevice != null && AppService.BLE.ConnectedDevice.IsConnected; }
    }

    #endregion


    #region Function
    /// <summary>
    /// Loads the sentiment choices first, then tries to auto-connect only if no device is
    /// connected. A failure in either step is shown as an alert and not rethrown.
    /// </summary>
    public async Task Initialize()
    {
        try
        {
            var sentiments = await AppService.Cogito.GetSentimentInfos();
            SentimentInfos = new ObservableCollection<SentimentInfo>(sentiments);

            if (!IsDeviceConnected)
            {
                await AppService.BLE.AutoConnectDevice();
            }
        }
        catch (Exception ex)
        {
            await Application.Current.MainPage.DisplayAlert("Error", $"Unexpected Error: {ex.Message}", "OK");
        }
    }

    /// <summary>
    /// Only the recording state resets the measurement counter to 0; stopping leaves the last count
    /// visible.
    /// </summary>
    private void SetExecutionState(bool isRecording)
    {
        if (!isRecording)
        {
            RecordBackgroundColor = Color.FromHex("#EF3D55");
            RecodButtonText = "Start Record Training";
            TimerText = "";
        }
        else
        {
            RecordBackgroundColor = Color.FromHex("#4B60D8");
            RecodButtonText = "Recording... Press to stop it !";
            TimerText = "";
            MeasurementText = "0";
        }
    }

    /// <summary>
    /// The getter builds a new Command on every read. Every instance checks the same _isRecording
    /// flag, so any of them toggles the same state.
    /// </summary>
    public ICommand Record => new Command(async () =>
    {
        try
        {
            if (_isRecording)
            {
                // Stopping halts the timer and ends the session before the BLE service is stopped.
                // The session object itself is kept for StoreData.
                AppService.Brain.StopTimer();

                _workSession?.End();

                await AppService.BLE.StopService();

                _isRecording = false;
                SetExecutionState(_isRecording);
            }
            else
            {
                // Both checks return before anything is cleared or started, so a refused start
                // leaves the previous chart and session untouched.
                if (!IsDeviceConnected)
                {
                    await Application.Current.MainPage.DisplayAlert("Error", "Please connect to device before to start the recording", "OK");
                    return;
                }

                if (SelectedSentiment == null || string.IsNullOrEmpty(SelectedName))
                {
                    await Application.Current.MainPage.DisplayAlert("Error", "Please select a sentiment or write a name before to start the recording", "OK");
                    return;
                }

                LineChartSeries.Clear();

                await AppService.BLE.InitService();
                // The session exists before StartService runs, so measurements that arrive right
                // away have a session to go into.
                _workSession = new();
                _workSession.Start();

                await AppService.BLE.StartService();
                // The tick callback writes its text to TimerText. The completion callback acts
                // only when it is given true.
                AppService.Brain.StartTimer(60, (text) =>
                {
                    TimerText = text;
                }, async (res) =>
                {
                    if (res)
                    {
                        // _isRecording is still true here, so this call runs the stop branch.
                        // Execute does not wait for that branch to finish before the sound plays
                        // and the data is stored.
                        Record.Execute(null);
                        await Play();
                        await StoreData();
                    }
                });

                _isRecording = true;
                SetExecutionState(_isRecording);
            }
        }
        catch (Exception ex)
        {
            // A failure in either branch leaves _isRecording unchanged and is shown as an alert.
            ShowLoading(false);
            await Application.Current.MainPage.DisplayAlert("Error", $"Unexpected Error: {ex.Message}", "OK");
        }
    });

    /// <summary>
    /// Does nothing without a session. The sentiment is checked again because the selection may
    /// have been cleared during the recording.
    /// </summary>
    private async Task StoreData()
    {
        if (_workSession != null)
        {
            if (SelectedSentiment == null)
            {
                await Application.Current.MainPage.DisplayAlert("Error", "Please select a sentiment before saving the session", "OK");
                return;
            }

            StoredWorkSession storedWorkSession = new();
            storedWorkSession.Date = _workSession.StartDate;
            storedWorkSession.IsSent = false;
            // Waves are stored as JSON text passed through the ToBase64 extension. IsSent false
            // marks the row as not yet sent.
            storedWorkSession.Session = JsonConvert.SerializeObject(_workSession.Waves).ToBase64();
            storedWorkSession.Tag = SelectedSentiment.Sentiment;
            storedWorkSession.Name = SelectedName;
            await AppService.Data.SaveStoredWorkSessionAsync(storedWorkSession);

            // Sent only after the save completes, so receivers see a session that is already in
            // the database.
            WeakReferenceMessenger.Default.Send(new StoreWorkSessionEventArgs(storedWorkSession));
            await Application.Current.MainPage.DisplayAlert("Info", "Work Session saved succefully", "OK");
        }
    }

    /// <summary>
    /// Fills CustomBrushes with one three-stop gradient and LineBrushes with two solid colours; the
    /// constructor sets both lists once.
    /// </summary>
    void SetChartBrush()
    {
        CustomBrushes = new List<Brush>();

        var gradientBrush = new LinearGradientBrush
        {
            GradientStops = new GradientStopCollection
            {
                new GradientStop { Offset = 0.0f, Color = Color.FromArgb("#FFEF3D55") }, // red
                new GradientStop { Offset = 0.5f, Color = Color.FromArgb("#FFED7D8E") }, // middle red
                new GradientStop { Offset = 1.0f, Color = Color.FromArgb("#FFEAA6B1") }  // light pink
            }
        };

        CustomBrushes.Add(gradientBrush);

        LineBrushes =
        [
            new SolidColorBrush(Color.FromArgb("#FFEF3D55")),
            new SolidColorBrush(Color.FromArgb("#FF404040"))
        ];
    }
    /// <summary>
    /// Defines the two segments of the selector, each with an icon glyph from the
    /// MaterialDesignIcons font and a label.
    /// </summary>
    void SetSegmentedItems()
    {
        SegmentItems =
        [
            new SfSegmentItem() { ImageSize = 25, ImageSource = new FontImageSource { Glyph = "ﳳ", Size = 40, FontFamily = "MaterialDesignIcons", Color = Colors.Black }, Text = "Brain Waves" },
            new SfSegmentItem() { ImageSize = 25, ImageSource = new FontImageSource { Glyph = "ﶱ", Size = 40, FontFamily = "MaterialDesignIcons", Color = Colors.Black }, Text = "Mind Focus" },
        ];
    }

    /// <summary>
    /// Appear and Disappear must be paired. Each extra Appear adds another handler, and then every
    /// measurement batch is processed, and its wave added, once per handler.
    /// </summary>
    public void Appear()
    {
        AppService.BLE.MeasurementsFound += BLE_MeasurementsFound;
    }

    public void Disappear()
    {
        AppService.BLE.MeasurementsFound -= BLE_MeasurementsFound;
    }

    async Task Play()
    {
        // Plays the bundled end-of-session sound; the call returns without waiting for playback to
        // finish, and the player and its stream are released when playback ends.
        var stream = await FileSystem.OpenAppPackageFileAsync("train.wav");
        var player = AppService.Audio.CreatePlayer(stream);
        player.PlaybackEnded += (s, e) => { player.Dispose(); stream.Dispose(); };
        player.Play();
    }
    #endregion
}
