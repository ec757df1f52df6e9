using MongoDB.Bson;
using Realms;

namespace PrayerJourney.Models
{
    /// <summary>
    /// A prayer with its category, its who, what and group tags (tag ids), its journal entries and an
    /// optional reminder. Status holds a PrayerStatus value.
    /// </summary>
    public class Prayer : RealmObject
    {
        public Prayer() { }

        public Prayer(string text, string categoryTagId)
        {
            Text = text;
            CategoryTagId = categoryTagId;
        }

        [PrimaryKey]
        public string Id { get; set; } = ObjectId.GenerateNewId().ToString();
        public string Text { get; set; } = string.Empty;
        public string CategoryTagId { get; set; } = string.Empty;
        public int Status { get; set; } = (int)PrayerStatus.NotAnswered;
        public DateTimeOffset StartDate { get; set; } = DateTimeOffset.Now;
        public IList<string> WhoTags { get; } = new List<string>();
        public IList<string> WhatTags { get; } = new List<string>();
        public IList<string> GroupTags { get; } = new List<string>();
        public IList<Journal> JournalEntries { get; } = new List<Journal>();
        public Reminder? Reminder { get; set; }
    }
}
