/*
 * Wraps one stored filter as a selectable card. Selecting the card swaps its frame between two app
 * style resources. Its commands open a prayer session over the filter or the list editor for it.
 * Deleting only announces the card by message, so the receiving page removes it and deletes the
 * stored filter. IsEditable gates the edit and delete commands.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using PrayerJourney.Interfaces;
using PrayerJourney.Messages;
using PrayerJourney.Models;

namespace PrayerJourney.ViewModels;

/// <summary>
/// A list (a stored filter) as a card: selected, prayed through, edited or deleted. "All" is not
/// editable.
/// </summary>
public partial class FilterViewModel : ObservableObject
{
    private readonly IDialogService _dialogService;

    [ObservableProperty] private Filter filter;
    [ObservableProperty] private bool isSelected;
    [ObservableProperty] private Style? filterFrameStyle;

    /// <summary>
    /// Changing IsEditable re-queries CanExecute on both commands, so bound buttons enable or
    /// disable at once.
    /// </summary>
    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(EditFilterCommand), nameof(DeleteFilterCommand))]
    private bool isEditable = true;

    public FilterViewModel(Filter filter, FilterType filterType, IDialogService dialogService)
    {
        // This assigns the field rather than the property, so no change notification fires during
        // construction.
        this.filter = filter;
        FilterType = filterType;
        _dialogService = dialogService;
        // The unselected style is applied at the start, before IsSelected ever changes.
        FilterFrameStyle = FindStyle("FilterItem");
    }

    public FilterType FilterType { get; }

    public string Name => Filter.Name;

    /// <summary>
    /// Name is computed from Filter, so its change is raised by hand after the filter is swapped.
    /// </summary>
    public void UpdateFrom(FilterViewModel other)
    {
        Filter = other.Filter;
        OnPropertyChanged(nameof(Name));
    }

    partial void OnIsSelectedChanged(bool value)
    {
        FilterFrameStyle = FindStyle(value ? "FilterItemSelected" : "FilterItem");
    }

    /// <summary>
    /// Returns null when no application is running, the key is missing or the resource is not a
    /// Style.
    /// </summary>
    private static Style? FindStyle(string key) =>
        Application.Current != null && Application.Current.Resources.TryGetValue(key, out var style) ? style as Style : null;

    /// <summary>
    /// Prays through the list's prayers.
    /// </summary>
    [RelayCommand]
    private async Task PrayerFilterSelected()
    {
        // The id is passed as the FilterId query parameter, which the session page hands to
        // LoadFilter.
        await Shell.Current.GoToAsync(nameof(Views.PrayerSessionPage), new Dictionary<string, object> { { "FilterId", Filter.Id } });
    }

    [RelayCommand(CanExecute = nameof(IsEditable))]
    private async Task EditFilter()
    {
        await Shell.Current.GoToAsync(nameof(Views.FilterPage), new Dictionary<string, object>
        {
            { "FilterPageParameters", new FilterPageParameters(Filter.Id, FilterType, true) }
        });
    }

    /// <summary>
    /// After the user confirms, the list that shows this card removes it and deletes the filter.
    /// </summary>
    [RelayCommand(CanExecute = nameof(IsEditable))]
    private async Task DeleteFilter()
    {
        if (await _dialogService.ShowConfirmAsync("Delete?", $"Are you sure you want to delete the list \"{Name}\"?", "Yes", "No"))
        {
            // Receivers match the card by filter id, not by this instance.
            WeakReferenceMessenger.Default.Send(new FilterDeleteMessage(this));
        }
    }
}
