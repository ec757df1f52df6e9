/*
 * Wraps one stored Journal for display in a list, exposing its text, its short date and its
 * stirring names read through a TagCache shared with the page. Its delete command only broadcasts
 * a message, leaving confirmation and removal to the page model that holds it.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui.Controls;
using Microsoft.Maui.ApplicationModel;
using Syncfusion.Maui.Inputs;
using PrayerJourney.ViewModels.PrayerPage;
using PrayerJourney.Views.Utils;
using PrayerJourney.Models;
using PrayerJourney.Messages;
using PrayerJourney.Misc;


namespace PrayerJourney.ViewModels
{
    public partial class JournalViewModel
    {
        readonly private TagCache tagCache;

        public readonly Journal Journal;

        public string Text
        {
            get { return Journal.Text; }
        }

        public string Date
        {
            get { return Journal.Date.DateTime.ToShortDateString(); }
        }

        public string StirringsText
        {
            // Names are looked up on each read, not stored.
            get { return tagCache.GetStirringTagText(Journal.StirringTags); }
        }

        public JournalViewModel(Journal journal, TagCache tagCache)
        {
            Journal = journal;
            this.tagCache = tagCache;
        }

        [RelayCommand]
        void DeleteJournalItem()
        {
            // Sent on the default messenger, so any registered page model sees it.
            WeakReferenceMessenger.Default.Send(new JournalDeleteMessage(this));
        }

    }
}
