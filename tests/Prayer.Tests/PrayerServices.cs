using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using Plugin.LocalNotification;
using PrayerJourney.Extensions;
using PrayerJourney.Interfaces;
using PrayerJourney.Models;
using PrayerJourney.Platforms.Android;
using PrayerJourney.Services;

// The app keeps process-wide state (its open database, the notification centre), so one test runs at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PrayerJourney.Tests;

/// <summary>PrayerJourney's data and platform services, resolved as MauiProgram registers them (singletons).</summary>
public class PrayerServices
{
	static PrayerServices()
	{
		// As on Android, the app's documents folder (where RealmManager keeps the database) is its own,
		// and MAUI's main thread is the one that calls.
		var home = Directory.CreateTempSubdirectory("prayer").FullName;
		Directory.CreateDirectory(Path.Combine(home, "Documents"));
		Environment.SetEnvironmentVariable("HOME", home);
		typeof(MainThread).GetMethod("SetCustomImplementation", BindingFlags.Static | BindingFlags.NonPublic)!
			.Invoke(null, [(Func<bool>)(() => true), (Action<Action>)(action => action())]);
	}

	IServiceProvider _services = Start();

	static IServiceProvider Start() => new ServiceCollection()
		.AddSingleton<IPrayerService, PrayerService>()
		.AddSingleton<ITagService, TagService>()
		.AddSingleton<IFilterService, FilterService>()
		.AddSingleton<IDialogService, DialogService>()
		.AddSingleton<IReminderService, ReminderService>()
		.AddSingleton<ISubscriptionService, SubscriptionService>()
		.AddSingleton<IReceiptService, ReceiptService>()
		.BuildServiceProvider();

	T Get<T>() where T : notnull => _services.GetRequiredService<T>();

	/// <summary>A new start of the app: new services, and the database opened again from its file.</summary>
	void Restart()
	{
		typeof(RealmManager).GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic)!.SetValue(null, null);
		_services = Start();
	}

	[Fact]
	public void PrayerWithTagsAndJournalIsStoredUpdatedAndDeletedAcrossRestarts()
	{
		var tag = Get<ITagService>().Upsert(new Tag(TagType.Who, "Neighbours", true));
		Get<ITagService>().Upsert(new Tag(tag) { Text = "Neighbors" });
		var prayer = new Prayer("Healing for Ann", "request");
		prayer.WhoTags.AddRange([tag.Id], RealmManager.Instance);
		var visit = new Journal("Prayed at the hospital", true);
		visit.StirringTags.AddRange(["hope"], RealmManager.Instance);
		prayer.JournalEntries.Add(visit);
		Get<IPrayerService>().Upsert(prayer);

		// As the journal page marks a prayer answered, adds an entry and deletes one.
		var journal = new Journal("Ann is home", false);
		RealmManager.Instance.Write(() =>
		{
			prayer.Status = (int)PrayerStatus.Answered;
			prayer.JournalEntries.Add(journal);
			RealmManager.Instance.Add(prayer, true);
		});
		Restart();
		var stored = Get<IPrayerService>().FindById(prayer.Id)!;
		Assert.NotSame(prayer, stored);
		Assert.Equal(("Healing for Ann", "request", 1), (stored.Text, stored.CategoryTagId, stored.Status));
		Assert.Equal([tag.Id], stored.WhoTags);
		Assert.Equal(["Prayed at the hospital", "Ann is home"], stored.JournalEntries.Select(j => j.Text));
		Assert.Equal(["hope"], stored.JournalEntries[0].StirringTags);
		Assert.Equal("Neighbors", Assert.Single(Get<ITagService>().FindAllByType(TagType.Who), t => t.Id == tag.Id).Text);
		Assert.DoesNotContain(Get<ITagService>().FindAllByType(TagType.What), t => t.Id == tag.Id);

		RealmManager.Instance.Write(() => RealmManager.Instance.Remove(stored.JournalEntries[0]));
		Assert.Equal(["Ann is home"], Get<IPrayerService>().FindById(prayer.Id)!.JournalEntries.Select(j => j.Text));
		Restart();
		Assert.Single(Get<IPrayerService>().FindById(prayer.Id)!.JournalEntries);

		Assert.True(Get<IPrayerService>().Delete(Get<IPrayerService>().FindById(prayer.Id)!));
		Assert.DoesNotContain(Get<IPrayerService>().FindAll(), p => p.Id == prayer.Id);
		Restart();
		Assert.Null(Get<IPrayerService>().FindById(prayer.Id));
	}

	[Fact]
	public void FiltersKeepCategoryAndAllFourTagListsThroughEditsAndRestarts()
	{
		var added = Get<IFilterService>().Upsert(new Filter(Name: "Family", Type: FilterType.Reflection, TagId: "request",
			Query: string.Empty, WhoTags: ["mum"], WhatTags: ["health"], GroupTags: ["church"], WhyTags: ["thanks"]));
		Restart();
		var stored = Get<IFilterService>().FindById(added.Id);
		Assert.Equal(("Family", (int)FilterType.Reflection, "request"), (stored.Name, stored.Type, stored.CategoryTagId));
		Assert.Equal([["mum"], ["health"], ["church"], ["thanks"]], new[] { stored.WhoTags, stored.WhatTags, stored.GroupTags, stored.WhyTags });
		Assert.Contains(Get<IFilterService>().FindAllByType(FilterType.Reflection), f => f.Id == added.Id);
		Assert.DoesNotContain(Get<IFilterService>().FindAllByType(FilterType.Prayer), f => f.Id == added.Id);

		// As the list page saves an edit: a new filter under the same id.
		Get<IFilterService>().Upsert(new Filter(added.Id, "Family", FilterType.Reflection, null, string.Empty, ["mum", "dad"], [], ["church"], []));
		Restart();
		stored = Assert.Single(Get<IFilterService>().FindAllByType(FilterType.Reflection), f => f.Id == added.Id);
		Assert.Null(stored.CategoryTagId);
		Assert.Equal([["mum", "dad"], [], ["church"], []], new[] { stored.WhoTags, stored.WhatTags, stored.GroupTags, stored.WhyTags });

		Assert.True(Get<IFilterService>().Delete(stored));
		Restart();
		Assert.Null(Get<IFilterService>().FindById(added.Id));
	}

	[Fact]
	public void ReminderSchedulesOneNotificationReturningThePrayerId()
	{
		var start = new DateTimeOffset(2030, 1, 7, 8, 30, 0, TimeSpan.Zero);
		var prayer = new Prayer("Exams", "request") { Reminder = new Reminder { StartDate = start, Frequency = ReminderFrequency.Daily } };
		Get<IReminderService>().Update(prayer);
		var request = Assert.Single(LocalNotificationCenter.Current.Scheduled, r => r.ReturningData == prayer.Id);
		Assert.Equal((start.LocalDateTime, NotificationRepeat.Daily, "prayerjourney_default"), (request.Schedule.NotifyTime, request.Schedule.RepeatType, request.Android.ChannelId));

		prayer.Reminder = new Reminder { StartDate = start.AddDays(1), Frequency = ReminderFrequency.Weekly };
		Get<IReminderService>().Update(prayer);
		request = Assert.Single(LocalNotificationCenter.Current.Scheduled, r => r.ReturningData == prayer.Id);
		Assert.Equal((start.AddDays(1).LocalDateTime, NotificationRepeat.Weekly), (request.Schedule.NotifyTime, request.Schedule.RepeatType));

		Get<IReminderService>().Cancel(prayer);
		Assert.DoesNotContain(LocalNotificationCenter.Current.Scheduled, r => r.ReturningData == prayer.Id);
	}

	[Fact]
	public async Task SubscriptionStaysInactiveWhenThePurchaseFails()
	{
		var subscription = Get<ISubscriptionService>();
		await subscription.InitializeAsync();
		await subscription.GetActivePurchasesAsync();
		Assert.False(subscription.IsActive);
		Assert.Equal(("Prayer Journey Subscription(Expired)", "$4.99"), (subscription.ProductNameWithStatus, subscription.ProductPrice));

		Assert.False(await subscription.BuyProduct());
		Assert.False(subscription.IsActive);
		Assert.False(Get<IReceiptService>().IsSubscriptionActive());
	}
}
