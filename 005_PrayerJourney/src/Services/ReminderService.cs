/*
 * Turns a prayer's reminder into a local notification through Plugin.LocalNotification. The
 * notification id is derived from the prayer's Id, so Schedule, Cancel and Update all reach the
 * same notification without storing it. Update cancels and then schedules again. Daily and weekly
 * reminders use the plugin's own repeat types, while monthly and yearly ones use a fixed time
 * interval computed once from the start date.
 */
using System;
using System.Text;

using Plugin.LocalNotification;
using Plugin.LocalNotification.AndroidOption;

using PrayerJourney.Models;
using PrayerJourney.Interfaces;
using System.Security.Cryptography;

namespace PrayerJourney.Services;

public class ReminderService : IReminderService
{
    public void Schedule(Prayer prayer)
    {
        // A prayer without a reminder schedules nothing, so calling Update on it only cancels any
        // earlier notification.
        if (prayer.Reminder == null) return;

        var reminder = prayer.Reminder;
        var notificationId = GetStableId(prayer.Id);

        // Example: a start on the 15th of a 30-day month makes AddMonths(1) land 30 days later, so
        // every later repeat is 30 days apart.
        var schedule = new NotificationRequestSchedule
        {
            NotifyTime = reminder.StartDate.ToLocalTime().DateTime,
            RepeatType = ToRepeatInterval(reminder.Frequency),
            // Monthly and yearly reminders repeat after the length of the month or year they start in.
            NotifyRepeatInterval = reminder.Frequency switch
            {
                ReminderFrequency.Monthly => reminder.StartDate.AddMonths(1) - reminder.StartDate,
                ReminderFrequency.Yearly => reminder.StartDate.AddYears(1) - reminder.StartDate,
                _ => null
            },
        };

        var notification = new NotificationRequest
        {
            NotificationId = notificationId,
            Title = "Prayer Reminder",
            Description = $"Remember to pray for: {prayer.Text}",
            Schedule = schedule,
            ReturningData = prayer.Id, // optional for callback
            Android = new AndroidOptions
            {
                ChannelId = "prayerjourney_default"
            }
        };

        LocalNotificationCenter.Current.Show(notification);
    }

    public void Cancel(Prayer prayer)
    {
        var notificationId = GetStableId(prayer.Id);
        LocalNotificationCenter.Current.Cancel(new[] { notificationId });
    }

    public void Update(Prayer prayer)
    {
        Cancel(prayer);
        Schedule(prayer);
    }

    /// <summary>
    /// Hashes the UTF-8 Id with SHA-256 and reads the four bytes at offset 8 as an Int32, so the
    /// same Id yields the same number in every run, unlike string.GetHashCode. The result can be
    /// negative.
    /// </summary>
    private static int GetStableId(string prayerId)
    {
        using var sha256 = SHA256.Create();
        byte[] hash = sha256.ComputeHash(Encoding.UTF8.GetBytes(prayerId));
        return BitConverter.ToInt32(hash, 8);
    }

    /// <summary>
    /// Monthly and yearly map to TimeInterval so the interval computed in Schedule takes effect;
    /// any other value means no repeat.
    /// </summary>
    private static NotificationRepeat ToRepeatInterval(ReminderFrequency frequency)
    {
        return frequency switch
        {
            ReminderFrequency.Daily => NotificationRepeat.Daily,
            ReminderFrequency.Weekly => NotificationRepeat.Weekly,
            ReminderFrequency.Monthly => NotificationRepeat.TimeInterval,
            ReminderFrequency.Yearly => NotificationRepeat.TimeInterval,
            _ => NotificationRepeat.No
        };
    }
}
