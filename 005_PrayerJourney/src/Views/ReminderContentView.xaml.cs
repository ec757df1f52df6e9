using PrayerJourney.Models;
using PrayerJourney.ViewModels;

namespace PrayerJourney.Views;

/// <summary>
/// The reminder sheet: date, time and how often it repeats. Closed without Save or Cancel (dragged
/// down), it completes the task with no reminder, as Cancel does.
/// </summary>
public partial class ReminderContentView : ContentView
{
    public ReminderContentView(ReminderViewModel vm, TaskCompletionSource<Reminder> taskCompletionSource)
    {
        InitializeComponent();
        BindingContext = vm;
        ParentChanged += (_, _) =>
        {
            if (Parent is null)
            {
                taskCompletionSource.TrySetResult(null!);
            }
        };
    }
}
