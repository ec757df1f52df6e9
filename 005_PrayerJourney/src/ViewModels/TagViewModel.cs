using CommunityToolkit.Mvvm.ComponentModel;
using PrayerJourney.Models;

namespace PrayerJourney.ViewModels;

/// <summary>
/// A tag being edited: its text and whether its chip is displayed.
/// </summary>
public partial class TagViewModel(string id, string text, bool displayed, TagType type, bool userDefined) : ObservableObject
{
    [ObservableProperty] private string text = text;
    [ObservableProperty] private bool displayed = displayed;

    public string Id { get; } = id;
    public TagType Type { get; } = type;
    public bool UserDefined { get; } = userDefined;
}
