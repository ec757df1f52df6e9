/*
 * Drives the preferences screen. It persists the display-help toggle through the preference
 * service and builds the list of preference items: the system settings for the app, plus web pages
 * that open in a bottom sheet. It also keeps a subscription message that tracks the subscription
 * service's IsActive, and offers subscribe and email-logs commands. The view must set HostPage
 * before the URL items or Subscribe can show anything; without it they write a console message and
 * return. The constructor hooks the service's PropertyChanged and loads the saved help flag, and
 * its generated change handler writes later toggles back.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using PrayerJourney.Helpers;
using PrayerJourney.Interfaces;
using PrayerJourney.Misc;
using PrayerJourney.ViewModels.Models;
using PrayerJourney.Views;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;

namespace PrayerJourney.ViewModels
{
    public partial class PrefViewModel : ObservableObject
    {
        private readonly IPreferenceService _preferenceService;
        private readonly ISubscriptionService _subscriptionService;
        private readonly IReceiptService _receiptService;
        private readonly ILoggerService _loggerService;

        /// <summary>
        /// Read straight from the service, so change notification for it is raised by hand in
        /// OnSubscriptionServicePropertyChanged.
        /// </summary>
        public bool IsSubscriptionActive => _subscriptionService.IsActive;

        /// <summary>
        /// Page that bottom sheets are shown over; set by the view.
        /// </summary>
        [ObservableProperty]
        private ContentPage? hostPage;
                
        [RelayCommand]
        private static async Task GoBack()
        {
            // ".." tells Shell to navigate back one level.
            await Shell.Current.GoToAsync("..");
        }

        /// <summary>
        /// Each access returns a new Command that calls Execute with the item's CommandParameter as
        /// the URL.
        /// </summary>
        private ICommand UrlCommand => new Command<string>(Execute);

        /// <summary>
        /// Declared async void so it fits the Action&lt;string&gt; that Command&lt;string&gt;
        /// takes.
        /// </summary>
        private async void Execute(string url) {
            if (HostPage == null)
            {
                Console.WriteLine("🚫 HostPage not set.");
                return;
            }

            var sheet = new WebSheet(url);
            await BottomSheetLauncher.ShowAsync(sheet, HostPage, 0.85);
        }

        [ObservableProperty]
        private bool displayHelp = false;

        /// <summary>
        /// Taken from VersionTracking when the view model is created.
        /// </summary>
        [ObservableProperty]
        private string appVersion = VersionTracking.CurrentVersion;

        [ObservableProperty]
        private string _subscriptionMessage = string.Empty;

        /// <summary>
        /// Opens the operating system's settings page for this app.
        /// </summary>
        private readonly ICommand settingsCommand = new Command(_ => AppInfo.ShowSettingsUI());

        public PrefViewModel(IPreferenceService preferenceService,
                             ISubscriptionService subscriptionService,
                             IReceiptService receiptService,
                             ILoggerService loggerService)
        {
            _preferenceService = preferenceService;
            _subscriptionService = subscriptionService;
            _receiptService = receiptService;
            _loggerService = loggerService;

            // Lets IsSubscriptionActive and the message follow later changes of IsActive on the
            // service.
            _subscriptionService.PropertyChanged += OnSubscriptionServicePropertyChanged;
            
            // Defaults to true when nothing is saved; a stored true differs from the field's
            // default false, so the generated change handler writes it back once.
            DisplayHelp = _preferenceService.GetBoolPreference(PreferenceIdentifiers.DISPLAY_HELP, true);
            SetSubscriptionMessage();
        }

        private void OnSubscriptionServicePropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            // Only IsActive changes are acted on; other property names are ignored.
            if (e.PropertyName == nameof(ISubscriptionService.IsActive))
            {
                OnPropertyChanged(nameof(IsSubscriptionActive));
                SetSubscriptionMessage();
            }
        }

        /// <summary>
        /// Each get builds a fresh collection; the first item opens system settings, and every
        /// other item passes its page address to UrlCommand.
        /// </summary>
        public ObservableCollection<PreferenceItem> PreferenceItems => new(){
            new(){
                Command = settingsCommand,
                Title = "App Configurations"
            },
            new(){
                Command = UrlCommand,
                CommandParameter = "https://app.example/quickstartapp",
                Title = "Quick Start"
            },
            new(){
                Command = UrlCommand,
                CommandParameter = "https://app.example/support",
                Title = "Support"
            },
            new(){
                Command = UrlCommand,
                CommandParameter = "https://app.example/legal#privacy",
                Title = "Privacy"
            },
            new(){
                Command = UrlCommand,
                CommandParameter = "https://app.example/legal#term",
                Title = "Terms of Service"
            },
            new(){
                Command = UrlCommand,
                CommandParameter = "https://app.example/legal#copyright",
                Title = "Copyrights"
            }
        };

        private void SetSubscriptionMessage()
        {
            if (IsSubscriptionActive)
            {
                // When active, the expiry comes from the receipt service and is formatted as a
                // long date in the current culture.
                var expires = _receiptService.SubscriptionExpires.ToLongDateString();
                SubscriptionMessage = $"Thank you for your {_subscriptionService.ProductNameWithStatus}. It will renew after {expires}";
            }
            else
            {
                // When inactive, the message shows the price from the subscription service, with a
                // blank line between its two paragraphs.
                SubscriptionMessage = $"The Prayer Journey subscription is only {_subscriptionService.ProductPrice} per year and gives you access to exclusive features designed to enhance your prayer life.{Environment.NewLine}{Environment.NewLine}Your subscription not only provides these added " +
                $" features, but also helps us continue improving Prayer Journey and delivering the best experience possible.";
            }
        }

        [RelayCommand]
        private async Task Subscribe()
        {
            if (HostPage == null)
            {
                Console.WriteLine("🚫 HostPage not set.");
                return;
            }

            // Both services are taken from the app's service provider for the sheet's view model,
            // and the null-forgiving operators assume both are registered.
            var _subscriptionService = App.ServiceProvider.GetService<ISubscriptionService>();
            var _receiptService = App.ServiceProvider.GetService<IReceiptService>();
            var subscriptionSheetViewModel = new SubscriptionSheetViewModel(_subscriptionService!, _receiptService!);
            var sheet = new SubscriptionSheet(subscriptionSheetViewModel);
            await BottomSheetLauncher.ShowAsync(sheet, HostPage, 0.85);
        }

        [RelayCommand]
        private async Task EmailLogs()
        {
            // Log emailing is handed to the logger service.
            await _loggerService.EmailLogAsync();
        }

        partial void OnDisplayHelpChanged(bool value)
        {
            // Each toggle is saved right away under the DISPLAY_HELP key.
            _preferenceService.SetBoolPreference(PreferenceIdentifiers.DISPLAY_HELP, value);
        }
    }
}
