/*
 * Wraps one stored Prayer for display in a list, exposing read-only text properties computed from
 * it on each read. Category and tag names come through a TagCache built from the tag service.
 * Journal entries are replaced through RealmManager write blocks, and a static filter selects
 * prayers for a list. Tapping restyles the item's frame and navigates to the journal page with
 * this prayer's id.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using MongoDB.Bson;
using PrayerJourney.Extensions;
using PrayerJourney.Interfaces;
using PrayerJourney.Models;
using PrayerJourney.Resources.Strings;
using PrayerJourney.Services;
using PrayerJourney.Misc;
using Realms;

namespace PrayerJourney.ViewModels
{
    public partial class PrayerViewModel : ObservableObject
    {
        private readonly ITagService _tagService;
        /// <summary>
        /// Created once in the constructor and read by the Category and Tags getters, which do not
        /// cache their results.
        /// </summary>
        private TagCache tagCache;

        private Prayer prayer;
        [ObservableProperty]
        private Style prayerFrameStyle;

        public string Id { get { return prayer.Id; } }
        public string Text { get { return prayer.Text; } }
        public string StartDate { get { return prayer.StartDate.DateTime.ToShortDateString(); } }
        public string Category { get { return tagCache.GetCategoryTagText(prayer.CategoryTagId); } }
        /// <summary>
        /// The stored status is an int, so any value outside the three known statuses shows "?".
        /// </summary>
        public string Status {  get { return prayer.Status switch { (int)PrayerStatus.Answered => "Yes", (int)PrayerStatus.Wait => "Wait", (int)PrayerStatus.NotAnswered => "No", _ => "?" }; } }
        /// <summary>
        /// Joins the who, what and group tag texts in that order using the Concatenate extension.
        /// </summary>
        public string Tags {  get { return tagCache.GetWhoTagText(prayer.WhoTags).Concatenate(tagCache.GetWhatTagText(prayer.WhatTags)).Concatenate(tagCache.GetGroupTagText(prayer.GroupTags)); } }

        public PrayerViewModel(Prayer prayer, ITagService tagService)
        {
            this.prayer = prayer;

            this._tagService = tagService;

            // The cast gives null if the resource is not a Style; Tap later swaps this to the
            // selected style.
            PrayerFrameStyle = Application.Current.Resources["BorderItem"] as Style;

            tagCache = new TagCache(_tagService);
        }

        public Journal? JournalById(string journalId)
        {
            // Reads the live list without opening a write and gives null when no entry has that
            // id.
            return prayer.JournalEntries.FirstOrDefault(j => j.Id == journalId);
        }

        /// <summary>
        /// An existing entry is deleted and a new Journal is built, rather than edited in place.
        /// The removal and the add run in separate write blocks, so they commit independently. The
        /// returned id belongs to the new entry and need not equal journalId.
        /// </summary>
        public string UpsertJournalEntry(IPrayerService prayerService, string journalId, string text, bool prayedFor, List<string> stirringTags)
        {
            var oldJournalEntry = JournalById(journalId);

            if(oldJournalEntry is not null)
            {
                RealmManager.Instance.Write(() =>
                {
                    // The entry is looked up again inside the write, and the null check skips
                    // removal if it is gone by then.
                    var journalEntry = prayer.JournalEntries.FirstOrDefault(j => j.Id == journalId);

                    if(journalEntry is not null)
                    {
                        prayer.JournalEntries.Remove(journalEntry);
                        // Removing it from the list only unlinks it; this call deletes the object
                        // from the realm.
                        RealmManager.Instance.Remove(journalEntry);
                    }
                });
            }

            Journal newJournalEntry = new Journal(text, prayedFor);
            // Stirring tags are filled in before the entry is attached to the prayer in the next
            // write.
            newJournalEntry.StirringTags.AddRange(stirringTags, RealmManager.Instance);

            RealmManager.Instance.Write(() =>
            {
                prayer.JournalEntries.Add(newJournalEntry);
            });

            return newJournalEntry.Id;
        }

        public static IEnumerable<Prayer> ApplyFilter(IEnumerable<Prayer> prayers, Filter filter, ITagService tagService)
        {
            // A prayer passes only if every active rule matches. A Reflection list keeps Answered
            // prayers ("Yes") and any other type keeps NotAnswered ones ("No"), so Wait never passes.
            // A null category or an empty tag list applies no constraint. A non-empty tag list
            // needs at least one tag in common with the prayer.
            return prayers.Where(prayer =>
            {
                // match status
                if (prayer.Status != (filter.Type == (int)FilterType.Reflection ? (int)PrayerStatus.Answered : (int)PrayerStatus.NotAnswered))
                {
                    return false;
                }

                // match category
                if (filter.CategoryTagId != null && !filter.CategoryTagId.Equals(prayer.CategoryTagId))
                {
                    return false;
                }



                // match Who tag
                if (filter.WhoTags.Any() && filter.WhoTags.Intersect(prayer.WhoTags).Any() == false)
                {
                    return false;
                }

                // match What tag
                if (filter.WhatTags.Any() && filter.WhatTags.Intersect(prayer.WhatTags).Any() == false)
                {
                    return false;
                }

                // match Group tag
                if (filter.GroupTags.Any() && filter.GroupTags.Intersect(prayer.GroupTags).Any() == false)
                {
                    return false;
                }

                return true;
            });
        }

        /// <summary>
        /// Passes this prayer's Id under the key "PrayerId" to the relative route.
        /// </summary>
        private async Task OpenPrayer()
        {
            Dictionary<string, object?> parameters = new()
            {
                { "PrayerId", Id }
            };

            await Shell.Current.GoToAsync("MainPage/JournalPage", parameters);
        }

        [RelayCommand]
        public async Task Tap()
        {
            PrayerFrameStyle = Application.Current.Resources["BorderItemSelected"] as Style;

            // Navigation is queued on the main thread and not awaited, so Tap returns before the
            // page opens.
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                await OpenPrayer();
            });
        }
    }
}
