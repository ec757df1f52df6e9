using PrayerJourney.Models;

namespace PrayerJourney.ViewModels;

/// <summary>
/// What the list page is opened for: the list to edit (IsEdit) or the type of a new one.
/// </summary>
public record FilterPageParameters(string FilterId, FilterType FilterType, bool IsEdit);
