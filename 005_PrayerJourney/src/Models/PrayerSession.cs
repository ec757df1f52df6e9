using MongoDB.Bson;
using Realms;

namespace PrayerJourney.Models
{
    /// <summary>
    /// A time the user prayed through the prayer list.
    /// </summary>
    public class PrayerSession : RealmObject
    {
        [PrimaryKey]
        public string Id { get; set; } = ObjectId.GenerateNewId().ToString();
        public DateTimeOffset StartDate { get; set; } = DateTimeOffset.Now;
    }
}
