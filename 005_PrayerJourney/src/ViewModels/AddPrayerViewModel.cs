/*
 * Backs a page for writing a new prayer. The entry text turns saving on or off, three chip
 * adaptors hold the chosen who, what and group tags, and an optional reminder comes back from a
 * bottom sheet. The page must call CreateTagAdaptor for all three tag types before saving, because
 * ExecuteCommand reads every adaptor directly. On save, a prayer is built from the trimmed text,
 * the chosen or default category, the selected tags and the reminder. It is then upserted and the
 * page navigates back. HostPage must be set for the info and reminder sheets to open.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using PrayerJourney.Extensions;
using PrayerJourney.Helpers;
using PrayerJourney.Interfaces;
using PrayerJourney.Misc;
using PrayerJourney.Models;
using PrayerJourney.Services;
using PrayerJourney.Views;
using PrayerJourney.Views.Utils;
using Syncfusion.Maui.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace PrayerJourney.ViewModels
{
    /// <summary>
    /// View model for adding a prayer.
    /// </summary>
    public partial class AddPrayerViewModel : ObservableObject
    {
        //Dependent Services
        private readonly IPrayerService _prayerService;
        private readonly ITagService _tagService;
        private readonly IDialogService _dialogService;
        private readonly IPreferenceService _preferenceService;
        private readonly IReminderService _reminderService;

        /// <summary>
        /// The page that bottom sheets attach to. ShowSheet returns early while it is null, and
        /// EditTags and EditReminder pass it to SubscriptionHelper.
        /// </summary>
        [ObservableProperty]
        ContentPage hostPage;

        // Control if the save button is enabled/disabled (store this config in the view model)
        [ObservableProperty]
        bool isSaveEnabled;

        [ObservableProperty]
        bool displayHelp;

        //Prayer entry field text.
        [ObservableProperty]
        string text;

        [ObservableProperty]
        Tag categoryTag;

        [ObservableProperty]
        Reminder reminder;

        [ObservableProperty]
        IEnumerable<Tag> categoryTags;

        [ObservableProperty]
        string reminderTitle;

        //Who tag adaptor
        protected TagChipAdaptor whoTagAdaptor;

        //What tag adaptor
        protected TagChipAdaptor whatTagAdaptor;

        //Group tag adaptor
        protected TagChipAdaptor groupTagAdaptor;

        /// <summary>
        /// Can execute only while IsSaveEnabled is true. OnTextChanged re-raises CanExecuteChanged
        /// so the button follows the text.
        /// </summary>
        public RelayCommand CreatePrayerCommand { get; }

        /// <summary>
        /// Shows the reminder start as abbreviated month, day, year and 12-hour time with AM/PM. It
        /// is computed, so its change notice is raised by hand from OnReminderChanged.
        /// </summary>
        public string ReminderDisplayText
            => Reminder == null
                ? "Set a reminder"
                : $"{Reminder.StartDate:MMM d, yyyy h:mm tt}";

        public bool HasReminder => Reminder != null;

        #region Chip Layout Initialization

        /// <summary>
        /// Builds the adaptor for one tag type from every stored tag of that type, replacing any
        /// adaptor made earlier for that type. Any other TagType value, such as Category, is
        /// ignored.
        /// </summary>
        public void CreateTagAdaptor(SfChipGroup chipLayout, TagType tagType)
        {
            switch (tagType)
            {
                case TagType.What:
                    whatTagAdaptor = new TagChipAdaptor(chipLayout, _tagService.FindAllByType(TagType.What));
                    break;
                case TagType.Who:
                    whoTagAdaptor = new TagChipAdaptor(chipLayout, _tagService.FindAllByType(TagType.Who));
                    break;
                case TagType.Group:
                    groupTagAdaptor = new TagChipAdaptor(chipLayout, _tagService.FindAllByType(TagType.Group));
                    break;
            }
        }

        #endregion Chip Layout Initialization

        #region Constructors

        /// <summary>Initializes a new instance of the <see cref="AddPrayerViewModel"/> class.</summary>
		public AddPrayerViewModel(IPrayerService prayerService
                                , ITagService tagService
                                , IDialogService dialogService
                                , IPreferenceService preferenceService
                                , IReminderService reminderService)
        {
            _prayerService = prayerService;
            _tagService = tagService;
            _dialogService = dialogService;
            _preferenceService = preferenceService;
            _reminderService = reminderService;

            // Category tags are loaded once here, and the save path picks its default category
            // from this list.
            CategoryTags = _tagService.FindAllByType(TagType.Category);
            // IsSaveEnabled starts false, so saving stays disabled until non-blank text is
            // entered.
            CreatePrayerCommand = new RelayCommand(ExecuteCommand, () => IsSaveEnabled);

            // Shows help when no preference has been stored.
            DisplayHelp = _preferenceService.GetBoolPreference(PreferenceIdentifiers.DISPLAY_HELP, true);
        }

        #endregion Constructors

        /// <summary>
        /// Re-reads the tags of one type from the service and passes them to the matching adaptor,
        /// for example after the tag editor closes. Nothing happens if that adaptor was never
        /// created.
        /// </summary>
        public void SyncTags(TagType tagType)
        {
            TagChipAdaptor tagAdaptor = null;
            var tags = _tagService.FindAllByType(tagType);

            if (tagType == TagType.What)
                tagAdaptor = whatTagAdaptor;
            if (tagType == TagType.Who)
                tagAdaptor = whoTagAdaptor;
            if (tagType == TagType.Group)
                tagAdaptor = groupTagAdaptor;

            tagAdaptor?.SyncChips(tags);
        }

        #region ExecuteCommand

        ///<summary>Button Handler to save the prayer.</summary>
        public async void ExecuteCommand()
        {
            try
            {
                // default aka Request tag
                CategoryTag ??= CategoryTags.First(tag => tag.Text == "Request");

                // Through the command this runs only while IsSaveEnabled is true, which
                // OnTextChanged sets only for non-blank text.
                var prayer = new Prayer(Text.Trim(), CategoryTag.Id);
                prayer.WhatTags.AddRange(whatTagAdaptor.SelectedTags(), RealmManager.Instance);
                prayer.WhoTags.AddRange(whoTagAdaptor.SelectedTags(), RealmManager.Instance);
                prayer.GroupTags.AddRange(groupTagAdaptor.SelectedTags(), RealmManager.Instance);

                // The reminder service is given the prayer before the prayer itself is upserted.
                if (Reminder != null)
                {
                    prayer.Reminder = Reminder;
                    _reminderService.Update(prayer);
                }

                _prayerService.Upsert(prayer);

                // Reached only when every step above succeeds. Any exception skips navigation and
                // keeps the user on the page with the error dialog.
                await Dismiss();
            }
            catch (Exception)
            {
                await _dialogService.ShowAsync("Error", "Unable to save prayer.", "OK");
            }
        }

        #endregion ExecuteCommand

        #region Overrides

        /// <summary>
        /// Whitespace-only or null text disables saving.
        /// </summary>
        partial void OnTextChanged(string value)
        {
            IsSaveEnabled = !string.IsNullOrWhiteSpace(value);
            CreatePrayerCommand.NotifyCanExecuteChanged();
        }

        /// <summary>
        /// HasReminder and ReminderDisplayText are derived from Reminder, so their change notices
        /// must be raised here or bindings would go stale.
        /// </summary>
        partial void OnReminderChanged(Reminder oldValue, Reminder newValue)
        {
            OnPropertyChanged(nameof(HasReminder));
            OnPropertyChanged(nameof(ReminderDisplayText));
        }

        #endregion Overrides

        #region Commands

        [RelayCommand]
        async Task CancelCreatePrayer()
        {
            await Dismiss();
        }

        async Task Dismiss()
        {
            await Shell.Current.GoToAsync("..");
        }

        #endregion Commands

        [RelayCommand]
        async Task ShowSheet(InfoParameters infoParameters)
        {
            if (HostPage == null) { System.Console.WriteLine("🚫 HostPage not set."); return; }

            var sheet = new InfoSheet(infoParameters.Title, infoParameters.Text);
            await BottomSheetLauncher.ShowAsync(sheet, HostPage, 0.45);
        }


        [RelayCommand]
        async Task EditTags(string tagType)
        {
            // The tag editor opens only through RunIfSubscribed on the host page. The editor's
            // view model receives the tag type as a string.
            await SubscriptionHelper.RunIfSubscribed(
                 HostPage,
                async () =>
                {
                    var viewModel = new TagsViewModel(_tagService) { TagTypeString = tagType };
                    var tagPage = new TagEditPage(viewModel);
                    await Shell.Current.Navigation.PushAsync(tagPage);
                }
            );
        }

        [RelayCommand]
        private void DeleteReminder()
        {
            // Setting null runs OnReminderChanged, so the display text goes back to "Set a
            // reminder".
            Reminder = null;
        }


        [RelayCommand]
        private async Task EditReminder()
        {
            await SubscriptionHelper.RunIfSubscribed(
                HostPage,
                async () =>
                {
                    // The sheet completes this task. The save callback below sets its result at
                    // most once through hasResult, and the view is also handed tcs.
                    var tcs = new TaskCompletionSource<Reminder>();
                    var reminderViewModel = new ReminderViewModel(Reminder);
                    bool hasResult = false;

                    reminderViewModel.OnSave = reminder =>
                    {
                        if (!hasResult)
                        {
                            hasResult = true;
                            tcs.TrySetResult(reminder);
                        }
                    };

                    var sheet = new ReminderContentView(reminderViewModel, tcs);
                    await BottomSheetLauncher.ShowAsync(sheet, HostPage, 0.8);

                    // Waits until the callback or the view completes the task, then hides the
                    // sheet. A null result leaves the current reminder unchanged.
                    var result = await tcs.Task;
                    await BottomSheetLauncher.HideAsync();

                    if (result != null)
                    {
                        Reminder = result;
                        System.Console.WriteLine($"✅ Set: {result.StartDate} {result.Frequency}");
                    }
                }
            );
        }

    }
}
