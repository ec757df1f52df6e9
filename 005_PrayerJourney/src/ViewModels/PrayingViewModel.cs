/*
 * Backs the screen for praying over one prayer. It shows the prayer's text, start date, category
 * and combined tag text through a TagCache, and lists the three newest journal entries that have
 * text. The user can mark the prayer as prayed for, or add a journal entry with stirring tags
 * picked on a chip group. CreateTagAdaptor must be called with that chip group before
 * AddJournalEntry runs, because saving and resetting both use the adaptor it builds. Either action
 * sets Modified to true, so callers can tell the prayer changed.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using PrayerJourney.Extensions;
using PrayerJourney.Interfaces;
using PrayerJourney.Misc;
using PrayerJourney.Models;
using PrayerJourney.Services;
using PrayerJourney.Views.Utils;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace PrayerJourney.ViewModels
{
    public partial class PrayingViewModel : ObservableObject
    {
        private readonly ITagService _tagService;
        public Prayer prayer;
        private TagCache tagCache;
        public bool Modified { get; private set; } // takes a private set so it can be set inside this class

        [ObservableProperty]
        bool prayedForEnabled = true;

        [ObservableProperty]
        string prayerStatusText = "Pray";

        [ObservableProperty]
        public ObservableCollection<JournalViewModel> journalViewModels;

        [ObservableProperty]
        string journalEntryText = string.Empty;

        [ObservableProperty]
        private bool isNewJournalButtonEnabled;

        TagChipAdaptor stirringsTagAdaptor;

        public PrayingViewModel(Prayer prayer, ITagService tagService)
        {
            this.prayer = prayer;
            _tagService = tagService;
            tagCache = new TagCache(_tagService);

            // Entries with null or empty text are dropped, and the rest are sorted newest first
            // and cut to three; with five entries, one of them blank, the three newest of the four
            // with text are shown.
            JournalViewModels = new ObservableCollection<JournalViewModel>(
                prayer.JournalEntries
                .Where(journalEntry => !string.IsNullOrEmpty(journalEntry.Text))
                .OrderByDescending(j => j.Date)
                .Take(3)
                .Select(journal => new JournalViewModel(journal, tagCache))
            );
        }
        public string Id => prayer.Id;

        public string Text => prayer.Text;

        public string StartDate => prayer.StartDate.DateTime.ToShortDateString();

        public string Category => tagCache.GetCategoryTagText(prayer.CategoryTagId);

        /// <summary>
        /// Who, what and group tag texts are joined in that order through the Concatenate
        /// extension.
        /// </summary>
        public string Tags => tagCache.GetWhoTagText(prayer.WhoTags)
                                .Concatenate(tagCache.GetWhatTagText(prayer.WhatTags))
                                .Concatenate(tagCache.GetGroupTagText(prayer.GroupTags));

        partial void OnJournalEntryTextChanged(string value)
        {
            // The button is enabled only for non-empty text, so clearing the text after a save
            // disables it again.
            IsNewJournalButtonEnabled = value != null && !string.IsNullOrEmpty(value);
        }

        public void CreateTagAdaptor(Syncfusion.Maui.Core.SfChipGroup chipLayout)
        {
            // Builds the adaptor over the stirring tags from the cache; until this runs, the
            // adaptor is null.
            stirringsTagAdaptor = new TagChipAdaptor(chipLayout, tagCache.GetStirringTags());
        }

        public void PrayedFor()
        {
            // Disables the action and relabels it, and Modified records that the prayer changed.
            PrayedForEnabled = false;
            PrayerStatusText = "Prayed";
            Modified = true;
        }

        private void InitializeJournalItem()
        {
            JournalEntryText = string.Empty;
            stirringsTagAdaptor.UnsetChips();
        }

        [RelayCommand]
        private async Task AddJournalEntry()
        {
            // Runs the save through the main thread, since it touches the chip group and the bound
            // collection.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                var newJournalEntry = new Journal(JournalEntryText, false);

                var journalStirringTags = stirringsTagAdaptor.SelectedTags();
                // The chosen stirring tags are attached through an AddRange extension that takes
                // the Realm instance.
                newJournalEntry.StirringTags.AddRange(journalStirringTags, RealmManager.Instance);

                // Adding the entry and the upsert of the prayer (update set to true) happen in one
                // Realm write transaction.
                RealmManager.Instance.Write(() =>
                {
                    prayer.JournalEntries.Add(newJournalEntry);
                    RealmManager.Instance.Add(prayer, true);
                });

                // Inserting at index 0 keeps the list newest first, and the list can grow past the
                // three entries loaded in the constructor.
                JournalViewModels.Insert(0, new JournalViewModel(newJournalEntry, new TagCache(_tagService)));

                // Clears the text and unsets the chips so the next entry starts empty.
                InitializeJournalItem();
                Modified = true;
            });
        }
    }
}
