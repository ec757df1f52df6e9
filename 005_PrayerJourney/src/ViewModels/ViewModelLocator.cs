namespace PrayerJourney.ViewModels;

/// <summary>
/// Finds a page's view model in its binding context.
/// </summary>
public static class ViewModelLocator
{
    public static EditPrayerViewModel? EditPrayerViewModel(object? bindingContext) => bindingContext as EditPrayerViewModel;
}
