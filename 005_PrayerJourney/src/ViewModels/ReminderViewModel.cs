/*
 * Edits a reminder's start date, time and frequency, starting either from an existing reminder or
 * from today with Never, and keeps the date and time tab titles in step with the pickers. The
 * first Save or Cancel reports the outcome through OnSave, as a new Reminder or as null.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using PrayerJourney.Models;
using System;
using System.Collections.Generic;
using System.Linq;
namespace PrayerJourney.ViewModels;

public partial class ReminderViewModel : ObservableObject
{
    public List<string> Frequencies { get; }
    [ObservableProperty] private string selectedFrequencyText;
    /// <summary>
    /// Set by the first Save or Cancel so later calls return early and OnSave fires at most once.
    /// </summary>
    private bool _completed = false;
    public Action<Reminder?>? OnSave { get; set; }

    /// <summary>
    /// Maps the picked display text back to its enum value; if no value's text matches,
    /// FirstOrDefault yields the enum's default value.
    /// </summary>
    public ReminderFrequency Frequency => Enum.GetValues<ReminderFrequency>().FirstOrDefault(f => f.ToDisplayString() == SelectedFrequencyText);

    [ObservableProperty] private DateTime selectedDate = DateTime.Today;
    [ObservableProperty] private TimeSpan selectedTime = DateTime.Now.TimeOfDay;
    [ObservableProperty] private string dateTabTitle = $"Date: {DateTime.Today:MM/dd/yy}";
    [ObservableProperty] private string timeTabTitle = $"Time: {DateTime.Now:h\\:mm tt}";

    public ReminderViewModel(Reminder? reminder)
    {
        Frequencies = [.. Enum.GetValues<ReminderFrequency>().Select(f => f.ToDisplayString())];
        if (reminder != null)
        {
            // Converts the stored offset to local time so the pickers show the user's wall-clock
            // date and time.
            var localTime = reminder.StartDate.ToLocalTime();
            SelectedDate = localTime.Date;
            SelectedTime = localTime.TimeOfDay;
            SelectedFrequencyText = reminder.Frequency.ToDisplayString();
        }
        else
        {
            SelectedFrequencyText = ReminderFrequency.Never.ToDisplayString();
        }
        // Replaces the field initializers' titles with ones built from the chosen date and time.
        UpdateTabTitles();
    }

    partial void OnSelectedDateChanged(DateTime value) => UpdateTabTitles();
    partial void OnSelectedTimeChanged(TimeSpan value) => UpdateTabTitles();

    private void UpdateTabTitles()
    {
        DateTabTitle = $"Date: {SelectedDate:MM/dd/yy}";
        // A TimeSpan can't be formatted with tt, so it is added to today's date, printing 14:30 as
        // 2:30 PM, for example.
        TimeTabTitle = $"Time: {DateTime.Today.Add(SelectedTime):h:mm tt}";
    }

    [RelayCommand]
    private void Save()
    {
        if (_completed) return;
        _completed = true;
        var combinedLocal = SelectedDate + SelectedTime;
        var localTimeZone = TimeZoneInfo.Local;
        // Takes the local zone's offset for that date, so a summer date gets the daylight-saving
        // offset even when saved in winter.
        var offset = localTimeZone.GetUtcOffset(combinedLocal);
        var selectedDateTimeOffset = new DateTimeOffset(combinedLocal, offset);
        OnSave?.Invoke(new Reminder
        {
            StartDate = selectedDateTimeOffset,
            Frequency = Frequency
        });
    }

    [RelayCommand]
    private void Cancel()
    {
        if (_completed) return;
        _completed = true;
        // Null tells the OnSave handler that the edit was cancelled.
        OnSave?.Invoke(null!);
    }
}
