/*
 * Drives the main screen: it keeps the unanswered prayers, filters them by a search query, and
 * marks which days of the current week have a prayer session. The constructor reads the help
 * preference, loads the quote list from a packaged JSON file, and subscribes to prayer-delete
 * messages. Refresh rebuilds the full prayer list and the weekly day flags. FilterPrayerList then
 * derives FilteredPrayerList from the full list. Refresh must run before Filter or any delete
 * message, because both read CompletePrayerList.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Storage;
using PrayerJourney.Interfaces;
using PrayerJourney.Messages;
using PrayerJourney.Misc;
using PrayerJourney.Models;
using System.Text.Json;
namespace PrayerJourney.ViewModels
{
    public partial class MainViewModel : ObservableObject
    {
        private readonly IPrayerService _prayerService;
        private readonly IPrayerSessionService _prayerSessionService;
        private readonly ITagService _tagService;
        private readonly IPreferenceService _preferenceService;
        /// <summary>
        /// Holds the quote texts read from quotes.json; it stays unassigned when the asset text
        /// comes back empty.
        /// </summary>
        private List<string> quotes;

        [ObservableProperty] private bool displayHelp;

        public GridLength TopRowHeight
        {
            // The row is 80 units tall while help is shown and 70 otherwise; OnDisplayHelpChanged
            // raises the change notification for this computed property.
            get => DisplayHelp ? new GridLength(80) : new GridLength(70);
        }

        /// <summary>
        /// Holds the unfiltered source for FilteredPrayerList. It is a deferred LINQ chain, so each
        /// enumeration reruns the Where/Select steps and builds new PrayerViewModel objects.
        /// </summary>
        private IEnumerable<PrayerViewModel> CompletePrayerList;
        [ObservableProperty] private ISearchAnimator searchAnimator;
        [ObservableProperty] private bool isSearchVisible;
        /// <summary>
        /// Starts empty, so the first filter pass shows the complete list.
        /// </summary>
        [ObservableProperty] private string searchQuery = "";
        [ObservableProperty] private IEnumerable<PrayerViewModel> filteredPrayerList;
        [ObservableProperty] private bool sundayPrayer;
        [ObservableProperty] private bool mondayPrayer;
        [ObservableProperty] private bool tuesdayPrayer;
        [ObservableProperty] private bool wednesdayPrayer;
        [ObservableProperty] private bool thursdayPrayer;
        [ObservableProperty] private bool fridayPrayer;
        [ObservableProperty] private bool saturdayPrayer;
        /// <summary>
        /// Holds the screen height in device-independent units, set on every filter pass.
        /// </summary>
        [ObservableProperty] private double displayHeightInDp;
        /// <summary>
        /// Becomes true once any prayer session exists in the current Sunday-to-Saturday week.
        /// </summary>
        [ObservableProperty] public bool displayDashBoard;

        public MainViewModel(IPrayerService prayerService, 
            IPrayerSessionService prayerSessionService,
            ITagService tagService,
            IPreferenceService preferenceService) 
        {
           
            _prayerService = prayerService;
            _prayerSessionService = prayerSessionService;
            _tagService = tagService;
            _preferenceService = preferenceService;

            SundayPrayer = false;
            MondayPrayer = false;
            TuesdayPrayer = false;
            WednesdayPrayer = false;
            ThursdayPrayer = false;
            FridayPrayer = false;
            SaturdayPrayer = false;

            DisplayHelp = preferenceService.GetBoolPreference(PreferenceIdentifiers.DISPLAY_HELP, true);
           
            // Waits synchronously for the asset text; LoadMauiAsset returns "" on any failure, and
            // then no quotes are parsed.
            var json = LoadMauiAsset().Result;
            if (!string.IsNullOrEmpty(json))
            {
                var quotesData = System.Text.Json.JsonSerializer.Deserialize<QuotesData>(json);
                quotes = quotesData.Quotes;
            }

            // The weak registration lets the view model be collected without unregistering. On
            // delete, the prayer is removed from the full list by Id, and the search is reapplied
            // so the filtered list drops it too.
            WeakReferenceMessenger.Default.Register<MainViewModel, PrayerDeleteMessage>(this, (recipient, message) =>
            {
                var prayerToDelete = message.Prayer;
                CompletePrayerList = CompletePrayerList.Where(prayerViewModel => prayerViewModel.Id != prayerToDelete.Id);
                FilterPrayerList();
            });
        }

        public void Refresh()
        {
            try
            {
                // Recomputes the day flags and dashboard visibility before the prayer list is
                // rebuilt.
                PopulateWeeklyPrayerIndicators();

                // Keeps only prayers whose Status equals NotAnswered, wraps each one with the tag
                // service, and sorts them by StartDate, oldest first.
                CompletePrayerList = _prayerService.FindAll().Where(prayer => prayer.Status == (int)PrayerStatus.NotAnswered)
                    .Select(prayer => new PrayerViewModel(prayer, _tagService)).OrderBy(p => p.StartDate);
                FilterPrayerList();
            }
            catch(Exception e)
            {
                // On failure the error goes to the console, and the lists keep their previous
                // values.
                Console.WriteLine(e);
            }
        }

        private void FilterPrayerList()
        {
            var mainDisplayInfo = DeviceDisplay.MainDisplayInfo;
            // For example, a display 2400 pixels tall at density 3 gives 800.
            DisplayHeightInDp = mainDisplayInfo.Height / mainDisplayInfo.Density;

            //expanding list should apply search query if present.
            if (!string.IsNullOrEmpty(SearchQuery))
            {
                // The match is case-insensitive under the current culture, so the query "heal"
                // matches "Healing".
                FilteredPrayerList = CompletePrayerList.Where(prayer => 
                    prayer.Text.Contains(SearchQuery, StringComparison.CurrentCultureIgnoreCase));
            }
            else
            {
                FilteredPrayerList = CompletePrayerList;
            }
        }

        private void PopulateWeeklyPrayerIndicators()
        {
            var now = DateTime.Now;
            // DayOfWeek counts from Sunday = 0 to Saturday = 6, so on a Wednesday (3) the offset
            // is -3, landing on Sunday.
            int offsetToBeginningOfWeek = 0 - (int) now.DayOfWeek;
            // Taking .Date truncates to midnight, so sessions from any hour of Sunday pass the
            // filter.
            var sunday = now.AddDays(offsetToBeginningOfWeek).Date;
            // StartDate is converted to device local time so day boundaries match DateTime.Now.
            // The filter keeps anything from Sunday's midnight, the seven dates the day flags
            // below match.
            var allPrayerSessionsThisWeek = _prayerSessionService.FindAll()
                .ToList()
                .Where(x => x.StartDate.LocalDateTime >= sunday)
                .Select(x => x.StartDate.LocalDateTime)
                .ToList();

            var hasAnyPrayer = allPrayerSessionsThisWeek.Any();
            
            // Each flag compares a session's calendar date with one day of the week, where
            // AddDays(0) through AddDays(6) cover Sunday to Saturday.
            SundayPrayer = allPrayerSessionsThisWeek.Any(x =>  x.Date == sunday.AddDays(0));
            MondayPrayer = allPrayerSessionsThisWeek.Any(x => x.Date == sunday.AddDays(1));
            TuesdayPrayer = allPrayerSessionsThisWeek.Any(x => x.Date == sunday.AddDays(2));
            WednesdayPrayer = allPrayerSessionsThisWeek.Any(x => x.Date == sunday.AddDays(3));
            ThursdayPrayer = allPrayerSessionsThisWeek.Any(x => x.Date == sunday.AddDays(4));
            FridayPrayer = allPrayerSessionsThisWeek.Any(x => x.Date == sunday.AddDays(5));
            SaturdayPrayer = allPrayerSessionsThisWeek.Any(x => x.Date == sunday.AddDays(6));

            DisplayDashBoard = hasAnyPrayer;

        }

        /// <summary>
        /// The source generator calls this hook whenever DisplayHelp changes, so bindings to
        /// TopRowHeight update as well.
        /// </summary>
        partial void OnDisplayHelpChanged(bool value)
        {
            OnPropertyChanged(nameof(TopRowHeight));
        }

        public string QuoteOfTheDay
        {
            get
            {
                var rand = new Random();
                // Next(Count) yields an index from 0 to Count - 1. Because a new Random is made on
                // each read, every read may return a different quote.
                int randomIndex = rand.Next(quotes.Count);
                return quotes[randomIndex];
            }
        }

        public string Greeting
        {
            get
            {
                // Hour runs from 0 to 23: before 12 gives morning, 12 to 17 gives afternoon, and
                // 18 or later gives evening, so 17:59 is still afternoon.
                var timeofday = DateTime.Now.Hour;
                string greeting;

                if (timeofday < 12)
                {
                    greeting = "Good Morning";
                }
                else if (timeofday < 18)
                {
                    greeting = "Good Afternoon";
                }
                else
                {
                    greeting = "Good Evening";
                }
                
                return greeting;
            }
        }

        async Task<string> LoadMauiAsset()
        {
            try
            {
                // Opens quotes.json from the app package; any exception while opening or reading
                // yields "".
                using var stream = await FileSystem.OpenAppPackageFileAsync("quotes.json");
                using var reader = new StreamReader(stream);

                return reader.ReadToEnd();
            }
            catch (Exception)
            {
                return "";
            }
        }
        
        #region Commands
        
        [RelayCommand]
        async Task Add()
        {
            // Navigates to the route registered as AddPrayerPage, relative to the current Shell
            // location.
            await Shell.Current.GoToAsync("AddPrayerPage");
        }
        
        [RelayCommand]
        void Search()
        {
            // The animation and visibility change run on the UI thread; with no animator assigned,
            // only IsSearchVisible changes.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                SearchAnimator?.Animate(true);
                IsSearchVisible = true;
            });
        }

        [RelayCommand]
        void Chevron()
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                // Clears the query before hiding the search bar.
                SearchQuery = "";
                SearchAnimator?.Animate(false);
                IsSearchVisible = false;
            });
        }
        
        [RelayCommand]
        void Filter()
        {
            // Reapplies the current SearchQuery to the full list.
            FilterPrayerList();
        }
        
        #endregion
    }
}
