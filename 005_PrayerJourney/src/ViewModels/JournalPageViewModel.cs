/*
 * Backs the journal page for one prayer. RetrievePrayer loads the prayer and fills the bound text,
 * category, date, tags and a list of JournalViewModel items; later edits write straight to the
 * Realm store through RealmManager. CreateTagAdaptor must run before AddJournalEntry, because
 * adding reads the selected stirring chips from the adaptor. Deleting is a round trip: an item's
 * command sends a JournalDeleteMessage, the constructor's handler accepts it only for items in
 * this list, and DeleteJournalItem asks for confirmation before removing the entry from both the
 * list and the store. Changing IsAnswered saves the prayer's status at once.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui.Controls;
using Microsoft.Maui.ApplicationModel;
using Syncfusion.Maui.Inputs;
using PrayerJourney.ViewModels.PrayerPage;
using System.Collections.ObjectModel;
using PrayerJourney.Models;
using PrayerJourney.Services;
using PrayerJourney.Messages;
using PrayerJourney.Views.Utils;
using PrayerJourney.Interfaces;
using PrayerJourney.Misc;
using System.Threading.Tasks;
using System;
using System.Collections.Generic;
using System.Linq;
using PrayerJourney.Views;
using Syncfusion.Maui.Core;
using System.Diagnostics.CodeAnalysis;
using PrayerJourney.Extensions;
using PrayerJourney.Helpers;


namespace PrayerJourney.ViewModels
{
    public partial class JournalPageViewModel: ObservableObject
    {
        private readonly IPrayerService _prayerService;
        private readonly ITagService _tagService;
        private readonly IDialogService _dialogService;
        private readonly IPreferenceService _preferenceService;

        /// <summary>
        /// The page that ShowSheet uses as the parent of its bottom sheet; until it is set,
        /// ShowSheet only logs and returns.
        /// </summary>
        [ObservableProperty]
        ContentPage hostPage;

        [ObservableProperty]
        string text;

        [ObservableProperty]
        string category;

        /// <summary>
        /// Stays null until RetrievePrayer sets it; while a prayer is loaded, each change is saved
        /// by OnIsAnsweredChanged.
        /// </summary>
        [ObservableProperty]
        bool? isAnswered;

        [ObservableProperty]
        string prayerDate;

        [ObservableProperty]
        string journalEntryText;

        /// <summary>
        /// Set from JournalEntryText by OnJournalEntryTextChanged rather than directly.
        /// </summary>
        [ObservableProperty]
        bool isNewJournalButtonEnabled;

        [ObservableProperty]
        bool displayHelp;

        [ObservableProperty]
        string tags;

        /// <summary>
        /// Null until RetrievePrayer finds a prayer for the id; AddJournalEntry and EditPrayer use
        /// it without a check, while OnIsAnsweredChanged tests it.
        /// </summary>
        Prayer prayer;

        /// <summary>
        /// Null until a prayer is found, and holds only entries with non-empty text; the others
        /// stay on the prayer.
        /// </summary>
        [ObservableProperty]
        ObservableCollection<JournalViewModel> journalViewModels;

        /// <summary>
        /// Set only by CreateTagAdaptor; its chip selection becomes the stirring tags of a new
        /// entry.
        /// </summary>
        TagChipAdaptor stirringsTagAdaptor;

        public void CreateTagAdaptor(Syncfusion.Maui.Core.SfChipGroup chipLayout, TagType tagType)
        {
            // The chips are built from every tag of the given type that the tag service returns.
            stirringsTagAdaptor = new TagChipAdaptor(chipLayout, _tagService.FindAllByType(tagType));
        }

        public JournalPageViewModel(IPrayerService prayerService, ITagService tagService, IDialogService dialogService, IPreferenceService preferenceService)
        {
            _prayerService = prayerService;
            _tagService = tagService;
            _dialogService = dialogService;
            _preferenceService = preferenceService;
            // Registers for delete requests sent by its own JournalViewModel items. The dialog and the
            // collection change are bound to the UI, so they are dispatched to the main thread.
            WeakReferenceMessenger.Default.Register<JournalDeleteMessage>(this, async (recipient, message) =>
            {
                if (JournalViewModels?.Contains(message.JournalViewModel) != true) return;
                MainThread.BeginInvokeOnMainThread(() => 
                {
                    DeleteJournalItem(message.JournalViewModel);
                });

            });
            DisplayHelp = preferenceService.GetBoolPreference(PreferenceIdentifiers.DISPLAY_HELP, true);
        }

        public void RetrievePrayer(string prayerId)
        {
            // If no prayer has this id, every bound property keeps its previous value.
            prayer = _prayerService.FindById(prayerId);
            if (prayer != null)
            {
                // One TagCache serves the category, the tags and every item's stirrings text, and
                // the items keep it for later lookups.
                TagCache tagCache = new TagCache(_tagService);
                Text = prayer.Text;
                // Only the Answered status counts as answered. Assigning IsAnswered here runs
                // OnIsAnsweredChanged, which writes only if the value differs from the stored
                // status.
                IsAnswered = prayer.Status == (int)PrayerStatus.Answered;
                Category = tagCache.GetCategoryTagText(prayer.CategoryTagId);
                PrayerDate = prayer.StartDate.DateTime.ToShortDateString();

                // Entries with empty text are skipped and the rest are sorted oldest first, e.g.
                // entries dated 3rd, 1st and 2nd show as 1st, 2nd, 3rd.
                JournalViewModels = new ObservableCollection<JournalViewModel>(prayer.JournalEntries.Where(journalEntry => { return !string.IsNullOrEmpty(journalEntry.Text); } ).Select((journal) => new JournalViewModel(journal, tagCache)).OrderBy(j => j.Journal.Date));
                // Joins the who, what and group tag text in that order.
                Tags = tagCache.GetWhoTagText(prayer.WhoTags).Concatenate(tagCache.GetWhatTagText(prayer.WhatTags)).Concatenate(tagCache.GetGroupTagText(prayer.GroupTags));
            }
        }


        [RelayCommand]
        async Task EditPrayer(Shell shell)
        {
            Dictionary<string, object> navigationParameters = new Dictionary<string, object>();
            // EditPrayerPage receives the prayer's id under the key PrayerId, so a prayer must
            // already be loaded.
            navigationParameters["PrayerId"] = prayer.Id;
            await Shell.Current.GoToAsync("EditPrayerPage", navigationParameters);
        }

        public void AddJournalEntry()
        {
            Journal journal = new Journal(JournalEntryText, false);

            // Stirring tags come from the chips selected right now, which needs the adaptor from
            // CreateTagAdaptor.
            journal.StirringTags.AddRange(stirringsTagAdaptor.SelectedTags(), RealmManager.Instance);

            // The new item goes to the top of the list before the store is written.
            JournalViewModels.Insert(0, new JournalViewModel(journal, new TagCache(_tagService)));
            // Adding the entry to the prayer and saving the prayer happen in a single write
            // transaction.
            RealmManager.Instance.Write(() => 
            {
                prayer.JournalEntries.Add(journal);
                RealmManager.Instance.Add(prayer, true);
            });
            // Clearing the text also disables the new-entry button through
            // OnJournalEntryTextChanged, and the chips are unset so the next entry starts empty.
            JournalEntryText = "";
            stirringsTagAdaptor.UnsetChips();
        }

        /// <summary>
        /// Adds an entry with the given text and answered state; its stirrings are the selected
        /// stirring chips.
        /// </summary>
        public void AddNewJournalItem(string text, bool isAnswered, ChipViewModel? stirring)
        {
            // Setting IsAnswered first saves the prayer's status in its own write, before the
            // entry is added.
            IsAnswered = isAnswered;
            JournalEntryText = text;
            AddJournalEntry();
        }

        /// <summary>
        /// The stirring chips hold the selection that AddJournalEntry reads, so nothing more is kept.
        /// </summary>
        public void SetSelectedStirring(ChipViewModel? stirring)
        {
        }

        async Task DeleteJournalItem(JournalViewModel journalViewModel)
        {
            // If the user picks No, neither the list nor the store changes.
            if (await _dialogService.ShowConfirmAsync("Delete?", "Are you sure you want to delete this journal entry?", "Yes", "No"))
            {
                // The item leaves the list first, and its Journal is then deleted from the store
                // inside a write.
                JournalViewModels.Remove(journalViewModel);
                Journal journal = journalViewModel.Journal;
                RealmManager.Instance.Write(() => 
                {
                    RealmManager.Instance.Remove(journal);
                });
            }
        }

        [RelayCommand]
        async Task CancelJournalItem(Shell shell)
        {
            // Goes back one level in the Shell stack without saving anything.
            await Shell.Current.GoToAsync("..");
        }

        [RelayCommand]
        async Task ShowSheet(InfoParameters infoParameters)
        {
            if (HostPage == null)
            {
                Console.WriteLine("🚫 HostPage not set.");
                return;
            }

            // The sheet shows the title and text carried in the command parameter.
            var sheet = new InfoSheet(infoParameters.Title, infoParameters.Text);

            await BottomSheetLauncher.ShowAsync(sheet, HostPage, 0.45);
        }

        partial void OnIsAnsweredChanged(bool? value)
        {
            // With no prayer loaded there is nothing to save, so the value only updates the
            // binding.
            if (prayer == null)
            {
                return;
            }

            int currentStatus = prayer.Status;
            // Both null and false map to NotAnswered.
            int changePrayerStatus = value == true ? (int)PrayerStatus.Answered : (int)PrayerStatus.NotAnswered;

            // Equal values cause no write, e.g. a stored Answered status and a value of true.
            if (changePrayerStatus != currentStatus)
            {
                RealmManager.Instance.Write(() => 
                {
                    prayer.Status = changePrayerStatus;
                    RealmManager.Instance.Add(prayer, true);
                });
            }
        }

        partial void OnJournalEntryTextChanged(string? value)
        {
            // Enabled only for non-empty text: null or "" gives false, "a" gives true.
            IsNewJournalButtonEnabled = value != null && !string.IsNullOrEmpty(value);
        }
    }
}
