using System.Windows.Input;

namespace PrayerJourney.ViewModels.Models;

/// <summary>
/// A row of the preferences list: its title and what a tap on it runs.
/// </summary>
public class PreferenceItem
{
    public string Title { get; set; } = string.Empty;
    public ICommand? Command { get; set; }
    public object? CommandParameter { get; set; }
}
