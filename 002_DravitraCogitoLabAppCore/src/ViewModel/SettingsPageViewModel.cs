/*
 * Backs a three-tab settings page. It reads the stored Cogito settings through the app service's
 * data layer and copies them into bindable properties. It then fetches sentiment infos and ML
 * models from the Cogito service at the loaded URL and marks the model whose version matches the
 * stored one. Toggle keeps the model selection exclusive and mirrors the chosen model's version
 * into Version. SaveSettings writes Version back with the URL, API key and exclude flag, reloads
 * sentiment infos and broadcasts a SettingsChangedMessage. Each async command wraps its work in
 * ShowLoading and shows exceptions in an alert instead of rethrowing them.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Dravitra.Cogito.Lab.App.Core.Data;
using Dravitra.Cogito.Lab.App.Core.Message;
using Dravitra.Cogito.Lab.App.Core.Service;
using System.Collections.ObjectModel;
using Syncfusion.Maui.Toolkit.SegmentedControl;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace Dravitra.Cogito.Lab.App.Core.ViewModel
{
    public partial class SettingsPageViewModel : ContentBaseViewModel
    {
        // --------------------
        // Private fields
        // --------------------
        private CogitoSettings _settings;
        /// <summary>
        /// Index of the visible tab; 0 is the first item built by SetSegmentedItems.
        /// </summary>
        private int selectedSegmentIndex = 0;
        /// <summary>
        /// Null means no model version is chosen; SetSelectedVersion then leaves every model
        /// unselected.
        /// </summary>
        private int? _version;
        private string _url;
        private bool _excludeGuid;
        private string _apiKey;
        private ObservableCollection<SentimentInfo> _sentimentInfos;
        private ObservableCollection<MLModel> _models;

        // --------------------
        // Constructor
        // --------------------
        public SettingsPageViewModel(IAppService appService) : base(appService)
        {
            // SegmentItems is built here so the tabs exist before the view binds, independent of
            // the later data load.
            SetSegmentedItems();
        }

        /// <summary>
        /// Splits the control's width evenly among its items, e.g. width 300 with three items gives
        /// segments of 100. It does nothing when the control is null, its items source is not an
        /// IList of SfSegmentItem, the list is empty (which avoids dividing by zero) or the width
        /// is not yet positive.
        /// </summary>
        [RelayCommand]
        private void OnSegmentedControlSizeChanged(SfSegmentedControl seg)
        {
            if (seg?.ItemsSource is System.Collections.Generic.IList<SfSegmentItem> items && items.Count > 0 && seg.Width > 0)
            {
                seg.SegmentWidth = seg.Width / items.Count;
            }
        }

        /// <summary>
        /// Bound to the view's loaded event, so all data loading waits until the page is shown.
        /// </summary>
        [RelayCommand]
        private async Task ViewLoaded()
        {
            await this.Initialize();
        }

        // --------------------
        // Properties
        // --------------------
        public List<SfSegmentItem> SegmentItems { get; set; }
        public int SelectedSegmentIndex
        {
            get => selectedSegmentIndex;
            set => SetProperty(ref selectedSegmentIndex, value);
        }

        /// <summary>
        /// Order matters: Url must be set before both loads because each passes it to UpdateUrl,
        /// and models must be loaded before SetSelectedVersion can mark one. Any exception stops
        /// the remaining steps and is shown in an alert, and finally always clears the loading
        /// indicator.
        /// </summary>
        private async Task Initialize()
        {
            try
            {
                this.ShowLoading(true);

                // Blocks until the stored settings are read; a null result leaves _settings null,
                // and SaveSettings handles that by creating a new object.
                this._settings = Task.Run(async () => { return await this.AppService.Data.GetSettings(); }).Result;

                // With no stored settings the fields fall back to empty strings, false and a null
                // version, so the form starts blank.
                Url = this._settings?.Url ?? string.Empty;
                ApiKey = this._settings?.ApiKey ?? string.Empty;
                ExcludeGuid = this._settings?.ExcludeGuid ?? false;
                Version = this._settings?.Version;
                await LoadSentimentInfo();
                await LoadMLModels();
                SetSelectedVersion(Version);
            }
            catch (Exception ex)
            {
                await Microsoft.Maui.Controls.Application.Current.MainPage.DisplayAlert("Error", "Unexpected Error: " + ex.Message, "OK");
            }
            finally
            {
                this.ShowLoading(false);
            }

        }

        /// <summary>
        /// Builds the tabs in display order: App Settings, Sentiments, Machine Learn. Their
        /// positions are the values SelectedSegmentIndex takes (0 to 2).
        /// </summary>
        private void SetSegmentedItems()
        {
            this.SegmentItems = new()
            {
                new SfSegmentItem()
                {
                    ImageSize=25,
                    ImageSource=new Microsoft.Maui.Controls.FontImageSource()
                    {
                        Glyph="\uF35B",
                        FontFamily= "MaterialDesignIcons",
                        Size = 40,
                        Color = Colors.Black
                    },
                    Text = "App Settings",
                },
                new SfSegmentItem()
                {
                    ImageSize=25,
                    ImageSource=new Microsoft.Maui.Controls.FontImageSource()
                    {
                        Glyph="\uF1F5",
                        FontFamily= "MaterialDesignIcons",
                        Size = 40,
                        Color = Colors.Black
                    },
                    Text = "Sentiments",
                },
                new SfSegmentItem()
                {
                    ImageSize=25,
                    ImageSource=new Microsoft.Maui.Controls.FontImageSource()
                    {
                        Glyph="\uF6E7",
                        FontFamily= "MaterialDesignIcons",
                        Size = 40,
                        Color = Colors.Black
                    },
                    Text = "Machine Learn.",
                },
            };
        }

        /// <summary>
        /// Runs when a model's selection changes. Clearing a selection returns early, so Version
        /// keeps the last chosen value even if no model shows as selected. Setting one clears every
        /// other model, which makes the choice exclusive.
        /// </summary>
        [RelayCommand]
        private async Task Toggle(MLModel model)
        {
            if (!model.IsSelected)
            {
                return;
            }

            // Ensure only the one with IsSelected = true can be selected
            foreach (MLModel m in this.Models)
            {
                m.IsSelected = (m == model);
            }

            // The loop has just left only the passed model selected, so this yields that model's
            // Version.
            this.Version = this.Models.FirstOrDefault(m => { return m.IsSelected; })?.Version;
        }

        /// <summary>
        /// Marks the first model whose Version equals the given one. A null version, an empty or
        /// null list, or no match leaves every model unchanged.
        /// </summary>
        private void SetSelectedVersion(int? version)
        {
            if (version == null)
            {
                return;
            }

            if (this.Models == null || this.Models.Count == 0)
            {
                return;
            }
            MLModel model = this.Models.FirstOrDefault(m => { return m.Version == version; });
            if (model != null)
            {
                model.IsSelected = true;
            }
        }

        /// <summary>
        /// Points the Cogito client at the current Url before querying, so infos come from the
        /// address in the form rather than necessarily the saved one.
        /// </summary>
        private async Task LoadSentimentInfo()
        {
            this.AppService.Cogito.UpdateUrl(this.Url);

            List<SentimentInfo> infos = await this.AppService.Cogito.GetSentimentInfos();
            this.SentimentInfos = new ObservableCollection<SentimentInfo>(infos);
        }

        /// <summary>
        /// Also calls UpdateUrl first, for the same reason as LoadSentimentInfo.
        /// </summary>
        private async Task LoadMLModels()
        {
            this.AppService.Cogito.UpdateUrl(this.Url);

            List<MLModel> models = await this.AppService.Cogito.GetMLModels();

            if (models != null && models.Count > 0)
            {
                // Expands the first model so its details are visible when the tab opens.
                models.First().IsExpanded = true;
            }

            this.Models = new ObservableCollection<MLModel>(models);
        }

        /// <summary>
        /// Chosen model version, set by Initialize and Toggle and persisted by SaveSettings.
        /// </summary>
        public int? Version
        {
            get => _version;
            set => SetProperty(ref _version, value);
        }

        public string Url
        {
            get => _url;
            set => SetProperty(ref _url, value);
        }

        public bool ExcludeGuid
        {
            get => _excludeGuid;
            set => SetProperty(ref _excludeGuid, value);
        }

        public string ApiKey
        {
            get => _apiKey;
            set => SetProperty(ref _apiKey, value);
        }

        public ObservableCollection<SentimentInfo> SentimentInfos
        {
            get => _sentimentInfos;
            set => SetProperty(ref _sentimentInfos, value);
        }

        public ObservableCollection<MLModel> Models
        {
            get => _models;
            set => SetProperty(ref _models, value);
        }

        // --------------------
        // Commands
        // --------------------
        [RelayCommand]
        private async Task Train()
        {
            // Train needs both a URL and an API key. If either is blank it shows an alert and
            // returns without training, and finally still hides the loader.
            try
            {
                this.ShowLoading(true);

                if (string.IsNullOrWhiteSpace(this.Url))
                {
                    await Microsoft.Maui.Controls.Application.Current.MainPage.DisplayAlert("Error", "Please enter a valid URL", "OK");
                    return;
                }

                if (string.IsNullOrWhiteSpace(this.ApiKey))
                {
                    await Microsoft.Maui.Controls.Application.Current.MainPage.DisplayAlert("Error", "Please enter a valid ApiKey", "OK");
                    return;
                }

                //  running in a background thread and waiting for its completion synchronously
                Task.Run(async () => { return await this.AppService.Cogito.TrainAsync(); }).Wait();

                // The model list is reloaded after training so the models returned after training
                // are shown.
                await this.LoadMLModels();

                await Microsoft.Maui.Controls.Application.Current.MainPage.DisplayAlert("Info", "Train run successfully", "OK");
            }
            catch (Exception ex)
            {
                await Microsoft.Maui.Controls.Application.Current.MainPage.DisplayAlert("Error", "Unexpected Error: " + ex.Message, "OK");
            }
            finally
            {
                this.ShowLoading(false);
            }
        }

        /// <summary>
        /// Checks the same two fields as Train before writing anything.
        /// </summary>
        [RelayCommand]
        private async Task SaveSettings()
        {
            try
            {
                this.ShowLoading(true);

                if (string.IsNullOrWhiteSpace(this.Url))
                {
                    await Microsoft.Maui.Controls.Application.Current.MainPage.DisplayAlert("Error", "Please enter a valid URL", "OK");
                    return;
                }

                if (string.IsNullOrWhiteSpace(this.ApiKey))
                {
                    await Microsoft.Maui.Controls.Application.Current.MainPage.DisplayAlert("Error", "Please enter a valid ApiKey", "OK");
                    return;
                }

                // Creates a settings object only when none was loaded; otherwise the existing
                // instance is updated in place, so later saves reuse it.
                if (this._settings == null)
                {
                    this._settings = new CogitoSettings()
                    {
                        Url = this.Url,
                        ApiKey = this.ApiKey,
                        ExcludeGuid = this.ExcludeGuid,
                        Version = this.Version,
                    };
                }
                else
                {
                    this._settings.Url = this.Url;
                    this._settings.ApiKey = this.ApiKey;
                    this._settings.ExcludeGuid = this.ExcludeGuid;
                    this._settings.Version = this.Version;
                }

                // Blocks until the save finishes, so the reload and the message below run only
                // after the settings are saved.
                Task.Run(async () => { await this.AppService.Data.SaveSettings(_settings); }).Wait();

                // Sentiment infos are reloaded because the saved URL may differ from the one used
                // at load time.
                await this.LoadSentimentInfo();

                // Recipients registered with the default weak-reference messenger for
                // SettingsChangedMessage receive the updated settings.
                WeakReferenceMessenger.Default.Send(new SettingsChangedMessage(this._settings));

                await Microsoft.Maui.Controls.Application.Current.MainPage.DisplayAlert("Info", "Setting saved successfully", "OK");
            }
            catch (Exception ex)
            {
                await Microsoft.Maui.Controls.Application.Current.MainPage.DisplayAlert("Error", "Unexpected Error: " + ex.Message, "OK");
            }
            finally
            {
                this.ShowLoading(false);
            }
        }
    }
}
