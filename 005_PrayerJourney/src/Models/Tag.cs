using MongoDB.Bson;
using Realms;

namespace PrayerJourney.Models
{
    /// <summary>
    /// A label of one TagType (Type holds its value). The app seeds the built-in titles below; the
    /// user adds more. Only displayed tags show as chips.
    /// </summary>
    public class Tag : RealmObject
    {
        public static readonly string[] CategoryTitles = ["Request", "Praise", "Thanksgiving", "Confession"];
        public static readonly string[] WhoTitles = ["Family", "Friends", "Church", "Work"];
        public static readonly string[] WhatTitles = ["Health", "Guidance", "Provision", "Peace"];
        public static readonly string[] StirringTitles = ["Comfort", "Conviction", "Gratitude", "Hope"];

        public Tag() { }

        public Tag(Tag tag)
        {
            Id = tag.Id;
            Type = tag.Type;
            Text = tag.Text;
            Displayed = tag.Displayed;
            UserDefined = tag.UserDefined;
        }

        /// <summary>
        /// A new tag is displayed; userDefined is false for the built-in titles.
        /// </summary>
        public Tag(TagType type, string text, bool userDefined)
        {
            Type = (int)type;
            Text = text;
            UserDefined = userDefined;
        }

        [PrimaryKey]
        public string Id { get; set; } = ObjectId.GenerateNewId().ToString();
        public int Type { get; set; }
        public string Text { get; set; } = string.Empty;
        /// <summary>
        /// Added in schema version 1; the migration displays the tags stored before it.
        /// </summary>
        public bool Displayed { get; set; } = true;
        public bool UserDefined { get; set; }
    }
}
