/*
 * Drives the whole app through text commands. Start prepares a data folder and resets the database
 * singleton, AppHost.Start launches the app, and each test sends commands such as "tap", "type",
 * "tab" and "answer" through AppHost.Run, then checks the screen text each command returns or
 * services resolved from app.Services. Tests that check persistence start twice on the same
 * folder, the second time with restart true so the database file survives. AfterBillingCheck waits
 * for the background store check, and Subscribed puts a purchase in the store for the length of a
 * test so premium paths open.
 */
using System.Reflection;
using System.Text.Json;
using System.Text.RegularExpressions;
using Microsoft.Extensions.DependencyInjection;
using Plugin.InAppBilling;
using PrayerJourney.Interfaces;
using PrayerJourney.Models;
using PrayerJourney.Services;
using PrayerJourney.ViewModels;
using Syncfusion.Maui.Toolkit.BottomSheet;

// The app and MAUI keep process-wide state (Application.Current, its database, the store), so one app runs at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PrayerJourney.Tests;

/// <summary>PrayerJourney's jobs, run through the app as MauiProgram and App join it, in the platform stand-in (Android).</summary>
public class PrayerJobs
{
	/// <summary>
	/// Starts the app on its data folder. The app opens its database once per process (RealmManager), so a new
	/// start opens it again from its file, emptied first unless the test restarts the app on its own data.
	/// </summary>
	internal static AppHost Start(string? data = null, bool onboarded = true, bool restart = false)
	{
		// Without a folder, a new temporary one is made, and onboarded true writes preferences
		// that mark both onboarding sheets as seen, so home opens with no welcome sheet. A folder
		// passed in is used as it is, and nothing is written to it.
		if (data is null)
		{
			data = Directory.CreateTempSubdirectory("prayer").FullName;
			if (onboarded)
				File.WriteAllText(Path.Combine(data, "preferences.json"), """{"":{"OnboardingShown":"True","Onboarding_V_1_3_Shown":"True"}}""");
		}
		// Pointing HOME at the data folder lets the app started in this process find the
		// preferences.json written there.
		Environment.SetEnvironmentVariable("HOME", data);
		var realm = typeof(RealmManager);
		// Unless restarting, the database file at the private static RealmPath is deleted so the
		// app starts with no prayers. File.Delete does nothing when the file is absent, so a first
		// start on a new folder still works.
		if (!restart)
			File.Delete((string)realm.GetField("RealmPath", BindingFlags.Static | BindingFlags.NonPublic)!.GetValue(null)!);
		// Clearing the private static _instance makes RealmManager open the database again on next
		// use, instead of handing back the one the previous app in this process opened.
		realm.GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic)!.SetValue(null, null);
		return AppHost.Start("prayer", data);
	}

	/// <summary>The screen once MainActivity's billing check (in the background) has answered.</summary>
	internal static string AfterBillingCheck(AppHost app)
	{
		// The output of each wait is appended to the screen text, so the marker counts wherever it
		// shows up. After at most 100 waits of 0.1 (about 10 seconds), the text is returned even
		// without the marker, and the caller's asserts then fail.
		var screen = app.Screen();
		for (var i = 0; i < 100 && !screen.Contains("purchases held"); i++)
			screen += app.Run("wait 0.1");
		return screen;
	}

	/// <summary>Runs the test with a subscription the store holds (only a test adds one), as a new purchase not yet acknowledged.</summary>
	internal static void Subscribed(Action test)
	{
		// The purchase is in the Purchased state and not yet acknowledged, with the product id
		// that the subscription sheet offers.
		var purchase = new InAppBillingPurchase { Id = "GPA.1", ProductId = "prayer.journey.subscription", State = PurchaseState.Purchased, TransactionIdentifier = "GPA.1", TransactionDateUtc = DateTime.UtcNow, IsAcknowledged = false };
		// The store's Purchases list is shared by the whole process, so the purchase stays held
		// until the finally block below removes it.
		CrossInAppBilling.Current.Purchases.Add(purchase);
		try
		{
			test();
		}
		finally
		{
			// Removed even when the test throws, so later tests start with the store holding no
			// subscription.
			CrossInAppBilling.Current.Purchases.Remove(purchase);
		}
	}

	/// <summary>
	/// Opens the add page with the U+F055 button, types the text, taps each named tag chip, then
	/// saves. It returns the screen after Save, which is home.
	/// </summary>
	static string AddPrayer(AppHost app, string text, params string[] chips)
	{
		app.Run("tap U+F055");
		app.Run($"type PrayerTextEditor {text}");
		foreach (var chip in chips)
			app.Run($"tap {chip}");
		return app.Run("tap Save");
	}

	/// <summary>
	/// Switches to Home first so the prayer is listed. It then opens the prayer, checks that the
	/// answered switch turns on, and taps Done.
	/// </summary>
	static void MarkAnswered(AppHost app, string text)
	{
		app.Run("tab Home");
		app.Run($"tap {text}");
		Assert.Contains("Switch: on", app.Run("tap Switch"));
		app.Run("tap Done");
	}

	/// <summary>
	/// The first start leaves onboarding unset, so the welcome sheet appears. The restart on the
	/// same folder shows that both the dismissal and the seeded tags persist.
	/// </summary>
	[Fact]
	public void StartSeedsTheTagsOnceLaunchesMainActivityAndWelcomesOnce()
	{
		var data = Directory.CreateTempSubdirectory("prayer-start").FullName;
		using (var app = Start(data, onboarded: false))
		{
			var home = AfterBillingCheck(app);
			Assert.Contains("notification channel prayerjourney_default", home);
			Assert.Contains("permission android.permission.POST_NOTIFICATIONS granted", home);
			Assert.Contains("store: Subscription purchases held: none", home);
			Assert.False(app.Services.GetRequiredService<ISubscriptionService>().IsActive);
			Assert.Contains("Tabs: *Home* | Pray | Reflect | Preferences", home);
			Assert.Contains("[Grabber]", home);
			Assert.Contains("Let's start the Journey!", home);
			// Closing the sheet with the grabber shows the empty-list text behind it. Leaving the
			// tab and coming back does not reopen the sheet.
			home = app.Run("tap Grabber");
			Assert.DoesNotContain("[Grabber]", home);
			Assert.Contains("No prayers yet: add one to begin your journey.", home);
			app.Run("tab Pray");
			Assert.DoesNotContain("[Grabber]", app.Run("tab Home"));
		}

		// With restart true the database file is kept, so the seed check below sees what the first
		// start stored.
		using (var again = Start(data, restart: true))
		{
			Assert.DoesNotContain("[Grabber]", again.Screen());
			var tags = again.Services.GetRequiredService<ITagService>();
			// Each seeded title of each tag type must appear exactly once, so the second start
			// added no duplicates of the first start's tags.
			foreach (var (type, titles) in new[] { (TagType.Category, Tag.CategoryTitles), (TagType.Who, Tag.WhoTitles), (TagType.What, Tag.WhatTitles), (TagType.Stirring, Tag.StirringTitles) })
				Assert.All(titles, title => Assert.Single(tags.FindAllByType(type), tag => tag.Text == title));
		}
	}

	[Fact]
	public void HomeGreetsQuotesListsThePrayersAndSearchesThem()
	{
		using var app = Start();
		var home = app.Screen();
		// The greeting is one of three forms, so the test passes at any hour.
		Assert.Matches("Good (Morning|Afternoon|Evening)", home);
		// quotes.json is read from the test output folder, and home must show at least one of its
		// quotes.
		var quotes = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "PrayerJourney", "Raw", "quotes.json")));
		Assert.Contains(quotes.RootElement.GetProperty("Quotes").EnumerateArray(), quote => home.Contains(quote.GetString()!));

		AddPrayer(app, "Healing for Ann");
		home = AddPrayer(app, "Exams next week");
		Assert.Contains("Healing for Ann", home);
		Assert.Contains("Exams next week", home);

		Assert.Contains("SearchBar PrayerSearchBar", app.Run("tap U+F002"));
		// The lowercase "ann" finds "Healing for Ann" and leaves out the other prayer. U+F053 then
		// leaves search, and the full list is back.
		var found = app.Run("type PrayerSearchBar ann");
		Assert.Contains("Healing for Ann", found);
		Assert.DoesNotContain("Exams next week", found);
		Assert.Contains("Exams next week", app.Run("tap U+F053"));
	}

	[Fact]
	public void PrayerIsAddedWithItsTagsEditedAndDeleted()
	{
		var data = Directory.CreateTempSubdirectory("prayer-add").FullName;
		using (var app = Start(data))
		{
			var add = app.Run("tap U+F055");
			// Save stays disabled until the prayer has text.
			Assert.Contains("[Save] (disabled)", add);
			app.Run("type PrayerTextEditor Healing for Ann");
			app.Run("select PrayerCategories Praise");
			app.Run("tap Friends");
			Assert.Contains("[✓ Health]", app.Run("tap Health"));
			// Home shows the chosen category and the tapped tags, joined by commas.
			var home = app.Run("tap Save");
			Assert.Contains("Praise", home);
			Assert.Contains("Friends, Health", home);

			app.Run("tap U+F055");
			app.Run("type PrayerTextEditor Not this one");
			// Cancel on the add page stores nothing.
			Assert.DoesNotContain("Not this one", app.Run("tap Cancel"));

			app.Run("tap Healing for Ann");
			var edit = app.Run("tap Edit");
			Assert.Contains("[✓ Friends]", edit);
			Assert.Contains("Picker: \"Praise\"", edit);
			// On the edit page the editor is addressed by its placeholder, "Enter your prayer
			// here".
			app.Run("type Enter your prayer here Healing for Ann and Bob");
			app.Run("tap Family");
			var journal = app.Run("tap Save");
			Assert.Contains("Healing for Ann and Bob", journal);
			// Family was tapped last but is listed between Friends and Health, so the listed order
			// is not the tap order.
			Assert.Contains("Friends, Family, Health", journal);
			app.Run("tap Edit");
			app.Run("type Enter your prayer here Dropped");
			// Cancel on the edit page discards the typed text, and the saved text stays.
			Assert.Contains("Healing for Ann and Bob", app.Run("tap Cancel"));
		}

		// The restart checks that the edit persisted, then deletes the prayer after the
		// confirmation.
		using (var again = Start(data, restart: true))
		{
			again.Run("tap Healing for Ann and Bob");
			again.Run("tap Edit");
			Assert.Contains("Are you sure you want to delete this prayer?", again.Run("tap Delete Prayer"));
			var home = again.Run("answer Yes");
			Assert.Contains("== MainPage ==", home);
			Assert.DoesNotContain("Healing for Ann", home);
			// The service confirms that the database holds no prayer after the delete.
			Assert.Empty(again.Services.GetRequiredService<IPrayerService>().FindAll());
		}
	}

	[Fact]
	public void JournalAddsEntriesWithStirringsDeletesOneAndMarksTheAnswer()
	{
		using var app = Start();
		AddPrayer(app, "Exams");
		AddPrayer(app, "Healing for Ann");
		// A journal opened before keeps listening for deletes: only the page that lists the entry asks.
		app.Run("tap Healing for Ann");
		app.Run("tap Done");

		app.Run("tap Exams");
		// The journal entry is typed in the "Journal This Prayer" field, and stirrings are tapped
		// as chips before U+E20E adds the entry.
		app.Run("type Journal This Prayer Studied all week");
		app.Run("tap Hope");
		Assert.Contains("[✓ Comfort]", app.Run("tap Comfort"));
		var journal = app.Run("tap U+E20E");
		Assert.Contains("Studied all week", journal);
		Assert.Contains("Hope, Comfort", journal);
		// After the entry is added, the Comfort chip shows unchecked again, so the chips reset for
		// the next entry.
		Assert.Contains("[Comfort]", journal);
		app.Run("type Journal This Prayer Passed the first one");
		Assert.Contains("Passed the first one", app.Run("tap U+E20E"));

		// "#2" picks the second control with that label. Here it deletes "Studied all week", as
		// the asserts below show.
		Assert.Contains("Are you sure you want to delete this journal entry?", app.Run("tap U+F014#2"));
		journal = app.Run("answer Yes");
		// No dialog is left pending, so the journal opened earlier for the other prayer raised no
		// second confirmation.
		Assert.Null(app.Dialog);
		Assert.DoesNotContain("Studied all week", journal);
		Assert.Contains("Passed the first one", journal);
		// Only the remaining entry is stored on the prayer.
		Assert.Equal(["Passed the first one"], app.Services.GetRequiredService<IPrayerService>().FindAll().Single(p => p.Text == "Exams").JournalEntries.Select(j => j.Text));

		// Turning the answered switch on in the journal and pressing Done takes the prayer off the
		// home list.
		Assert.Contains("Switch: on", app.Run("tap Switch"));
		var home = app.Run("tap Done");
		Assert.DoesNotContain("Exams", home);
		Assert.Contains("Healing for Ann", home);
	}

	[Fact]
	public void PrayerSessionMarksPrayedForJournalsAndShowsInTheWeek()
	{
		using var app = Start();
		AddPrayer(app, "Healing for Ann", "Friends");
		// Before any prayer session, home shows no "●" marker.
		Assert.DoesNotContain("●", AddPrayer(app, "Exams"));

		Assert.Contains("Tap a list to pray through its prayers.", app.Run("tab Pray"));
		var session = app.Run("tap All");
		Assert.Contains("== PrayerSessionPage ==", session);
		Assert.Contains("Healing for Ann", session);
		// "#1" and "#2" address the first and second prayer in the session. Once tapped, the first
		// prayer's Prayed button is disabled.
		Assert.Contains("[Prayed] (disabled)", app.Run("tap Pray#1"));
		app.Run("type Journal This Prayer#2 Good news from school");
		app.Run("tap Hope#2");
		Assert.Contains("Good news from school", app.Run("tap U+E20E#2"));
		Assert.Contains("== PrayerPage ==", app.Run("tap Done"));

		Assert.Contains("●", app.Run("tab Home"));
		var vm = app.Services.GetRequiredService<MainViewModel>();
		// DayOfWeek numbers Sunday as 0, matching the order of this array. On a Wednesday, for
		// example, index 3 picks WednesdayPrayer, which must be true after today's session.
		Assert.True(new[] { vm.SundayPrayer, vm.MondayPrayer, vm.TuesdayPrayer, vm.WednesdayPrayer, vm.ThursdayPrayer, vm.FridayPrayer, vm.SaturdayPrayer }[(int)DateTime.Now.DayOfWeek]);
		// A journal entry made in the session is stored on the prayer and shown when it is opened
		// from home.
		Assert.Contains("Good news from school", app.Run("tap Exams"));
	}

	[Fact]
	public void ReflectionListsAreCreatedSelectedEditedAndDeleted()
	{
		using var app = Start();
		AddPrayer(app, "Healing for Ann", "Friends");
		AddPrayer(app, "New job for Bob", "Work");
		// With no answered prayers, Reflect shows a notice that Close dismisses.
		Assert.Contains("No Answered Prayers", app.Run("tab Reflect"));
		Assert.DoesNotContain("No Answered Prayers", app.Run("tap Close"));
		MarkAnswered(app, "Healing for Ann");
		MarkAnswered(app, "New job for Bob");

		var reflect = app.Run("tab Reflect");
		Assert.Contains("New job for Bob", reflect);
		Assert.Contains("Create List", app.Run("tap U+F055"));
		app.Run("type FilterNameEntry Friends");
		app.Run("tap Friends");
		reflect = app.Run("tap Save");
		// A second "[U+F141]" edit button appears for the new list.
		Assert.Contains("[U+F141] #2", reflect);
		// Selecting the list shows only answered prayers tagged Friends.
		reflect = app.Run("tap Friends");
		Assert.Contains("Healing for Ann", reflect);
		Assert.DoesNotContain("New job for Bob", reflect);

		// The edit opens with the list's Friends tag checked. Adding Work brings Bob's prayer into
		// the list.
		Assert.Contains("[✓ Friends]", app.Run("tap U+F141#2"));
		app.Run("tap Work");
		Assert.Contains("New job for Bob", app.Run("tap Save"));

		Assert.Contains("Are you sure you want to delete the list \"Friends\"?", app.Run("tap U+F014#2"));
		reflect = app.Run("answer Yes");
		Assert.DoesNotContain("Friends", reflect);
		// After the delete, no Reflection filter is stored.
		Assert.Empty(app.Services.GetRequiredService<IFilterService>().FindAllByType(FilterType.Reflection));
	}

	[Fact]
	public void PreferencesKeepTheHelpSwitchOpenLinksAndEmailTheLogs()
	{
		var data = Directory.CreateTempSubdirectory("prayer-prefs").FullName;
		using (var app = Start(data))
		{
			var prefs = app.Run("tab Preferences");
			// The version is read from the Preferences screen, with any whitespace between label
			// and number.
			Assert.Matches("Version: \\s+1.3.0", prefs);
			Assert.Contains("(web page https://app.example/support)", app.Run("tap Support"));
			app.Run("tap Grabber");
			Assert.Contains("open settings of Prayer Journey", app.Run("tap App Configurations"));
			Assert.Matches("compose e-mail to .*maui-log.txt", app.Run("doubletap Copyright Valdavo"));
			// The help switch starts on, and this tap turns it off.
			Assert.Contains("Switch: off", app.Run("tap Switch"));
		}

		using (var again = Start(data, restart: true))
		{
			// The restart keeps the help switch off, and the add page then shows no U+F059 help
			// buttons.
			Assert.Contains("Switch: off", again.Run("tab Preferences"));
			again.Run("tab Home");
			Assert.DoesNotContain("U+F059", again.Run("tap U+F055"));
		}
	}

	[Fact]
	public void SubscriptionSheetOffersTheProductWhichTheStoreCannotSell()
	{
		using var app = Start();
		// The store check must answer first, so the sheet reflects the store's state.
		AfterBillingCheck(app);
		app.Run("tab Preferences");
		var sheet = app.Run("tap Subscription");
		Assert.Contains("Prayer Journey Subscription", sheet);
		Assert.Contains("only $4.99 per year", sheet);
		// The store refuses the purchase, and the app shows the exception's type in a dialog that
		// "answer OK" closes.
		var refused = app.Run("tap Subscribe");
		Assert.Contains("store: purchase of prayer.journey.subscription refused", refused);
		Assert.Contains("Purchase failed (InAppBillingPurchaseException)", refused);
		app.Run("answer OK");
		// Restore asks the store again and finds no purchases.
		Assert.Contains("store: Subscription purchases held: none", app.Run("tap Restore Purchases"));
		Assert.Contains("open https://play.google.com/store/account/subscriptions", app.Run("tap Manage Subscriptions"));
		// After the refused purchase, restore and manage, the subscription is still inactive.
		Assert.False(app.Services.GetRequiredService<ISubscriptionService>().IsActive);
		Assert.DoesNotContain("Prayer Journey Subscription", app.Run("tap Grabber"));
	}

	[Fact]
	public void TagEditorShowsHidesAddsAndRenamesTags() => Subscribed(() =>
	{
		using var app = Start();
		AfterBillingCheck(app);
		app.Run("tap U+F055");
		// "Edit#1" opens the editor for the first tag group on the add page.
		var editor = app.Run("tap Edit#1");
		Assert.Contains("== TagEditPage ==", editor);
		// Tapping a tag clears its box, which hides it from the add page once saved.
		Assert.Contains("[ ] #1", app.Run("tap Family"));
		Assert.Contains("[Add] (disabled)", app.Run("tap U+F055"));
		// "church" already exists, so the popup reports it and Add stays disabled.
		var duplicate = app.Run("type PopupEntry church");
		Assert.Contains("Tag already exists.", duplicate);
		Assert.Contains("[Add] (disabled)", duplicate);
		app.Run("type PopupEntry Neighbours");
		Assert.Contains("Neighbours", app.Run("tap Add"));
		// Editing a tag opens the popup filled with its current text, and clearing it disables
		// Update.
		Assert.Contains("Entry PopupEntry: \"Friends\"", app.Run("tap U+F141#2"));
		Assert.Contains("[Update] (disabled)", app.Run("type PopupEntry"));
		app.Run("type PopupEntry Pals");
		app.Run("tap Update");
		// After Save the add page shows the added and renamed tags, while the hidden Family and
		// the old name Friends are gone.
		var add = app.Run("tap Save");
		Assert.Contains("[Pals]", add);
		Assert.Contains("[Neighbours]", add);
		Assert.DoesNotContain("[Family]", add);
		Assert.DoesNotContain("[Friends]", add);

		// Cancel in the editor drops the change, so Pals is still shown.
		app.Run("tap Edit#1");
		app.Run("tap Pals");
		Assert.Contains("[Pals]", app.Run("tap Cancel"));

		// The third group has no tags until one is added here.
		Assert.Contains("There are no Group tags yet.", app.Run("tap Edit#3"));
		app.Run("tap Add a Group tag");
		app.Run("type PopupEntry Choir");
		app.Run("tap Add");
		Assert.Contains("[Choir]", app.Run("tap Save"));

		// A list keeps its group tags through an edit.
		app.Run("tap Cancel");
		app.Run("tab Reflect");
		app.Run("tap U+F055");
		app.Run("type FilterNameEntry Choir");
		app.Run("tap Choir");
		app.Run("tap Save");
		// The list is opened for editing and saved unchanged, and the check below reads its group
		// tag ids back as names.
		app.Run("tap U+F141#2");
		app.Run("tap Save");
		Assert.Equal(["Choir"], app.Services.GetRequiredService<IFilterService>().FindAllByType(FilterType.Reflection).Single().GroupTags.Select(id => app.Services.GetRequiredService<ITagService>().FindById(id)!.Text));
	});

	[Fact]
	public void ReminderIsScheduledOpensItsPrayersSessionAndIsCancelled() => Subscribed(() =>
	{
		using var app = Start();
		AfterBillingCheck(app);
		app.Run("tap U+F055");
		app.Run("type PrayerTextEditor Exams");
		// The reminder sheet opens with the frequency set to Never.
		Assert.Contains("Picker ReminderFrequency: \"Never\"", app.Run("tap Set a reminder"));
		app.Run("select ReminderDate 2030-01-07");
		app.Run("select ReminderTime 08:30");
		app.Run("select ReminderFrequency Daily");
		// "Save#2" is the reminder sheet's Save, which shows the chosen date and time on the add
		// page. The plain Save then stores the prayer.
		Assert.Contains("[Jan 7, 2030 8:30 AM]", app.Run("tap Save#2"));
		app.Run("tap Save");
		// The notification id may be negative, so the pattern allows a sign.
		Assert.Matches("notification -?\\d+: \"Prayer Reminder\" Remember to pray for: Exams at 2030-01-07 08:30, repeat Daily", app.Run("notify"));

		app.Run("tap Exams");
		app.Run("tap Edit");
		app.Run("tap Jan 7, 2030 8:30 AM");
		app.Run("select ReminderFrequency Weekly");
		app.Run("tap Save#2");
		app.Run("tap Save");
		app.Run("tap Done");
		var scheduled = app.Run("notify");
		// Changing the reminder to Weekly leaves one scheduled notification, so the earlier one is
		// replaced, not added to.
		Assert.Single(Regex.Matches(scheduled, "notification -?\\d+:"));
		var id = Regex.Match(scheduled, "notification (-?\\d+): .* repeat Weekly").Groups[1].Value;

		app.Run("tab Reflect");
		// Tapping the notification from another tab opens a prayer session holding its prayer.
		var session = app.Run($"notify tap {id}");
		Assert.Contains("== PrayerSessionPage ==", session);
		Assert.Contains("Exams", session);
		app.Run("tap Done");

		app.Run("tab Home");
		app.Run("tap Exams");
		app.Run("tap Edit");
		// U+F014 removes the reminder and brings back the "Set a reminder" button. Saving then
		// cancels the notification.
		Assert.Contains("[Set a reminder]", app.Run("tap U+F014"));
		app.Run("tap Save");
		Assert.Contains("no notifications scheduled", app.Run("notify"));
	});

	[Fact]
	public void BottomSheetsOpenInTheirStyleAndCloseByTheGrabber()
	{
		using var app = Start();
		app.Run("tap U+F055");
		var help = app.Run("tap U+F059#1");
		Assert.Contains("Enter your prayer, be as specific or general as you like.", help);
		// The sheet is read on the UI thread through app.Ui.Invoke. The current page's content is
		// the SfBottomSheet.
		var (background, grabber) = app.Ui.Invoke(() =>
		{
			var sheet = (SfBottomSheet)((ContentPage)Shell.Current.CurrentPage).Content;
			return (((SolidColorBrush)sheet.Background).Color, ((SolidColorBrush)sheet.GrabberBackground!).Color);
		});
		var style = Application.Current!.Resources;
		// The sheet's background and grabber colours must equal the app's SfBottomSheet style
		// resources.
		Assert.Equal((((SolidColorBrush)style["SfBottomSheetBackground"]).Color, ((SolidColorBrush)style["SfBottomSheetGrabberBackground"]).Color), (background, grabber));
		Assert.DoesNotContain("be as specific", app.Run("tap Grabber"));
		// Typing no text leaves Save disabled on the add page, which is shown again once the help
		// sheet has closed.
		Assert.Contains("[Save] (disabled)", app.Run("type PrayerTextEditor"));
	}
}
