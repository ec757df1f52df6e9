using PrayerJourney.Interfaces;
using PrayerJourney.Models;

namespace PrayerJourney.Misc;

/// <summary>
/// The texts of the tags, read once from the tag service; ids of no tag of the asked type are left out.
/// </summary>
public class TagCache
{
    private readonly Dictionary<string, Tag> tags;

    public TagCache(ITagService tagService)
    {
        tags = Enum.GetValues<TagType>().SelectMany(tagService.FindAllByType).ToDictionary(tag => tag.Id);
    }

    public string GetCategoryTagText(string id) => GetTagText([id], TagType.Category);

    public string GetWhoTagText(IEnumerable<string> ids) => GetTagText(ids, TagType.Who);

    public string GetWhatTagText(IEnumerable<string> ids) => GetTagText(ids, TagType.What);

    public string GetGroupTagText(IEnumerable<string> ids) => GetTagText(ids, TagType.Group);

    public string GetStirringTagText(IEnumerable<string> ids) => GetTagText(ids, TagType.Stirring);

    public List<Tag> GetStirringTags() => tags.Values.Where(tag => tag.Type == (int)TagType.Stirring).ToList();

    /// <summary>
    /// The texts joined with ", " in the order of the ids.
    /// </summary>
    private string GetTagText(IEnumerable<string> ids, TagType type) =>
        string.Join(", ", ids.Select(id => tags.GetValueOrDefault(id ?? string.Empty)).Where(tag => tag?.Type == (int)type).Select(tag => tag!.Text));
}
