using Realms;

namespace PrayerJourney.Extensions;

public static class StringExtensions
{
    /// <summary>
    /// Joins two texts with ", ", leaving out an empty one.
    /// </summary>
    public static string Concatenate(this string text, string other) =>
        string.IsNullOrEmpty(text) ? other : string.IsNullOrEmpty(other) ? text : $"{text}, {other}";
}

public static class ListExtensions
{
    /// <summary>
    /// Adds the items in a write transaction, as the list of a stored object needs.
    /// </summary>
    public static void AddRange(this IList<string> list, IEnumerable<string> items, Realm realm) =>
        realm.Write(() =>
        {
            foreach (var item in items)
            {
                list.Add(item);
            }
        });
}
