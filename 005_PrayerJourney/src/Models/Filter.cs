/*
 * Defines the model enums and a Realm-stored filter record. Each constructor with arguments
 * funnels into the full one: the copy keeps the source's Id, the other makes a new ObjectId
 * string, and FilterType is held as an int in Type.
 */
using MongoDB.Bson;
using Realms;

namespace PrayerJourney.Models
{
    public enum ReminderFrequency { Never, Daily, Weekly, Monthly, Yearly }
    public enum PrayerStatus { NotAnswered, Answered, Wait }
    public enum TagType { Category, Who, What, Stirring, Group }
    public enum FilterType { Reflection, Prayer }

    /// <summary>
    /// A saved list of one FilterType (Type holds its value): the prayers of its category (none: any)
    /// that carry at least one tag of each of its non-empty tag lists.
    /// </summary>
    public class Filter : RealmObject
    {
        public Filter() { }

        /// <summary>
        /// The copy shares the source's Id, so both carry the same primary key; tag strings are
        /// added one by one into the new object's own lists.
        /// </summary>
        public Filter(Filter filter)
            : this(filter.Id, filter.Name, (FilterType)filter.Type, filter.CategoryTagId, filter.Query, filter.WhoTags, filter.WhatTags, filter.GroupTags, filter.WhyTags) { }

        public Filter(string Name, FilterType Type, string? TagId, string Query, IEnumerable<string> WhoTags, IEnumerable<string> WhatTags, IEnumerable<string> GroupTags, IEnumerable<string> WhyTags)
            : this(ObjectId.GenerateNewId().ToString(), Name, Type, TagId, Query, WhoTags, WhatTags, GroupTags, WhyTags) { }

        /// <summary>
        /// TagId is the category tag's id.
        /// </summary>
        public Filter(string Id, string Name, FilterType Type, string? TagId, string Query, IEnumerable<string> WhoTags, IEnumerable<string> WhatTags, IEnumerable<string> GroupTags, IEnumerable<string> WhyTags)
        {
            this.Id = Id;
            this.Name = Name;
            // Kept as the enum's number, e.g. Prayer becomes 1; Filter(Filter) casts it back.
            this.Type = (int)Type;
            CategoryTagId = TagId;
            this.Query = Query;
            // Tags are appended to the lists created on the properties, so duplicates stay and an
            // empty sequence leaves its list empty.
            foreach (var tag in WhoTags) this.WhoTags.Add(tag);
            foreach (var tag in WhatTags) this.WhatTags.Add(tag);
            foreach (var tag in GroupTags) this.GroupTags.Add(tag);
            foreach (var tag in WhyTags) this.WhyTags.Add(tag);
        }

        [PrimaryKey]
        public string Id { get; set; } = ObjectId.GenerateNewId().ToString();
        public string Name { get; set; } = string.Empty;
        public int Type { get; set; }
        public string? CategoryTagId { get; set; }
        public string Query { get; set; } = string.Empty;
        public IList<string> WhoTags { get; } = new List<string>();
        public IList<string> WhatTags { get; } = new List<string>();
        public IList<string> GroupTags { get; } = new List<string>();
        public IList<string> WhyTags { get; } = new List<string>();
    }
}
