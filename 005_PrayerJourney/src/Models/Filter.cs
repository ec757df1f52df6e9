namespace PrayerJourney.Models
{
    public enum ReminderFrequency { Never, Daily, Weekly, Monthly, Yearly }
    public enum PrayerStatus { NotAnswered, Answered, Wait }
    /// <summary>
    /// Label kinds an entry can carry; FindAllByType lists tags of one kind.
    /// </summary>
    public enum TagType { Category, Who, What, Stirring, Group }
    public enum FilterType { Reflection, Prayer }
}
