/*
 * Checks the rules the jobs rest on. It runs PrayerViewModel.ApplyFilter on prayers built in
 * memory, runs ReminderService against the notification center, and starts the app through the
 * PrayerJobs helpers for the premium gate and version onboarding. Prayer builds unsaved prayers
 * with tag id strings, and Match wraps ApplyFilter in a Filter whose unnamed tag lists are empty,
 * returning the texts of the kept prayers in order.
 */
using Plugin.LocalNotification;
using PrayerJourney.Models;
using PrayerJourney.Services;
using PrayerJourney.ViewModels;
using static PrayerJourney.Tests.PrayerJobs;

namespace PrayerJourney.Tests;

/// <summary>The rules the jobs rest on: which prayers a list holds, the premium gate, reminder repeats, onboarding.</summary>
public class PrayerRules
{
	/// <summary>
	/// Status is stored as an int. A null tag array adds no tags of that kind.
	/// </summary>
	static Prayer Prayer(string text, PrayerStatus status, string category = "request", string[]? who = null, string[]? what = null, string[]? group = null)
	{
		var prayer = new Prayer(text, category) { Status = (int)status };
		foreach (var (tags, ids) in new[] { (prayer.WhoTags, who), (prayer.WhatTags, what), (prayer.GroupTags, group) })
			foreach (var id in ids ?? [])
				tags.Add(id);
		return prayer;
	}

	/// <summary>
	/// ApplyFilter gets a Filter named "list", an empty string, the given tag lists and an empty
	/// final list, with null as its third argument.
	/// </summary>
	static string[] Match(IEnumerable<Prayer> prayers, FilterType type, string? category = null, string[]? who = null, string[]? what = null, string[]? group = null) =>
		PrayerViewModel.ApplyFilter(prayers, new Filter("list", type, category, string.Empty, who ?? [], what ?? [], group ?? [], []), null!).Select(p => p.Text).ToArray();

	[Fact]
	public void ListHoldsPrayersOfItsStatusCategoryAndAtLeastOneTagOfEachKindItNames()
	{
		var byStatus = new[] { Prayer("open", PrayerStatus.NotAnswered), Prayer("answered", PrayerStatus.Answered), Prayer("waiting", PrayerStatus.Wait) };
		// A Reflection list keeps only Answered prayers and a Prayer list only NotAnswered ones,
		// so the Wait prayer is in neither.
		Assert.Equal(["answered"], Match(byStatus, FilterType.Reflection));
		Assert.Equal(["open"], Match(byStatus, FilterType.Prayer));

		var prayers = new[]
		{
			Prayer("ann", PrayerStatus.NotAnswered, who: ["friends", "family"], what: ["health"]),
			Prayer("bob", PrayerStatus.NotAnswered, category: "praise", who: ["work"], group: ["choir"]),
			Prayer("untagged", PrayerStatus.NotAnswered),
		};
		// With no criteria named, every prayer of the status is kept, in input order.
		Assert.Equal(["ann", "bob", "untagged"], Match(prayers, FilterType.Prayer));
		Assert.Equal(["bob"], Match(prayers, FilterType.Prayer, category: "praise"));
		// One match among the named who tags is enough: ann has family and bob has work.
		Assert.Equal(["ann", "bob"], Match(prayers, FilterType.Prayer, who: ["family", "work"]));
		// Each named kind must match, so bob, who has no what tags, drops out.
		Assert.Equal(["ann"], Match(prayers, FilterType.Prayer, who: ["family", "work"], what: ["health", "peace"]));
		// bob has work but not the group "men", so nothing matches.
		Assert.Empty(Match(prayers, FilterType.Prayer, who: ["work"], group: ["men"]));
		// bob has choir but is in the praise category, and ann is a request with no choir tag.
		Assert.Empty(Match(prayers, FilterType.Prayer, category: "request", group: ["choir"]));
	}

	[Fact]
	public void PremiumActionsOpenTheSubscriptionSheetUntilTheStoreHoldsTheSubscription()
	{
		using (var unpaid = Start())
		{
			AfterBillingCheck(unpaid);
			unpaid.Run("tap U+F055");
			// Without a subscription, the tag editor and the reminder each open the subscription
			// sheet instead.
			Assert.Contains("Prayer Journey Subscription", unpaid.Run("tap Edit#1"));
			unpaid.Run("tap Grabber");
			var sheet = unpaid.Run("tap Set a reminder");
			Assert.Contains("Prayer Journey Subscription", sheet);
			Assert.DoesNotContain("ReminderFrequency", sheet);
		}

		Subscribed(() =>
		{
			using var paid = Start();
			// With the purchase held, the store check lists the product, and both premium paths
			// open.
			Assert.Contains("store: Subscription purchases held: prayer.journey.subscription", AfterBillingCheck(paid));
			Assert.Contains("Thank you for your Prayer Journey Subscription. It will renew after", paid.Run("tab Preferences"));
			paid.Run("tab Home");
			paid.Run("tap U+F055");
			Assert.Contains("== TagEditPage ==", paid.Run("tap Edit#2"));
			paid.Run("tap Cancel");
			Assert.Contains("Picker ReminderFrequency", paid.Run("tap Set a reminder"));
		});
	}

	[Fact]
	public void ReminderRepeatsAsOftenAsItsFrequency()
	{
		var reminders = new ReminderService();
		// Each case gives the frequency, the expected repeat type and the expected interval in
		// days. Monthly repeats every 31 days and Yearly every 365.
		foreach (var (frequency, repeat, days) in new[] { (ReminderFrequency.Never, NotificationRepeat.No, (int?)null), (ReminderFrequency.Daily, NotificationRepeat.Daily, null), (ReminderFrequency.Weekly, NotificationRepeat.Weekly, null), (ReminderFrequency.Monthly, NotificationRepeat.TimeInterval, 31), (ReminderFrequency.Yearly, NotificationRepeat.TimeInterval, 365) })
		{
			var start = new DateTimeOffset(2030, 1, 7, 8, 30, 0, TimeSpan.Zero);
			var prayer = new Prayer($"{frequency}", "request") { Reminder = new Reminder { StartDate = start, Frequency = frequency } };
			reminders.Update(prayer);
			// Requests are matched to the prayer by ReturningData, and Single shows there is one
			// for it.
			var request = Assert.Single(LocalNotificationCenter.Current.Scheduled, r => r.ReturningData == prayer.Id);
			// The start is given in UTC, and the notification time is expected as that instant in
			// local time. A channel is set on every request.
			Assert.Equal((start.LocalDateTime, repeat, days, "prayerjourney_default"), (request.Schedule.NotifyTime, request.Schedule.RepeatType, (int?)request.Schedule.NotifyRepeatInterval?.TotalDays, request.Android.ChannelId));
			reminders.Cancel(prayer);
			Assert.DoesNotContain(LocalNotificationCenter.Current.Scheduled, r => r.ReturningData == prayer.Id);
		}

		// Removing the reminder and updating the prayer cancels its notification.
		var removed = new Prayer("Removed", "request") { Reminder = new Reminder { StartDate = DateTimeOffset.Now, Frequency = ReminderFrequency.Daily } };
		reminders.Update(removed);
		// Update is called again with no reminder.
		removed.Reminder = null;
		reminders.Update(removed);
		Assert.DoesNotContain(LocalNotificationCenter.Current.Scheduled, r => r.ReturningData == removed.Id);
	}

	[Fact]
	public void OnboardingOfANewVersionShowsOnceToThoseWhoSawTheWelcome()
	{
		var data = Directory.CreateTempSubdirectory("prayer-1.3").FullName;
		// Only the first onboarding flag is set, so the app shows the version 1.3 sheet and not
		// the welcome. After it is dismissed, the restart shows no sheet.
		File.WriteAllText(Path.Combine(data, "preferences.json"), """{"":{"OnboardingShown":"True"}}""");
		using (var app = Start(data))
		{
			var home = app.Screen();
			Assert.Contains("New in version 1.3", home);
			Assert.DoesNotContain("Let's start the Journey!", home);
			app.Run("tap Grabber");
		}
		using (var again = Start(data, restart: true))
			Assert.DoesNotContain("[Grabber]", again.Screen());
	}
}
