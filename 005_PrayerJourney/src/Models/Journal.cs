using MongoDB.Bson;
using Realms;

namespace PrayerJourney.Models
{
    /// <summary>
    /// A journal entry of a prayer, stored inside it, with the stirrings (tag ids) felt.
    /// </summary>
    public class Journal : EmbeddedObject
    {
        public Journal() { }

        public Journal(string text, bool prayedFor)
        {
            Text = text;
            PrayedFor = prayedFor;
        }

        public string Id { get; set; } = ObjectId.GenerateNewId().ToString();
        public string Text { get; set; } = string.Empty;
        public bool PrayedFor { get; set; }
        public DateTimeOffset Date { get; set; } = DateTimeOffset.Now;
        public IList<string> StirringTags { get; } = new List<string>();
    }
}
