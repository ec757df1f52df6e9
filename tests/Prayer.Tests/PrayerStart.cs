using System.Text.Json;
using Microsoft.Extensions.DependencyInjection;
using PrayerJourney.Interfaces;
using PrayerJourney.Models;

namespace PrayerJourney.Tests;

/// <summary>The app's start, as Android launches it, in the platform stand-in.</summary>
public class PrayerStart
{
	[Fact]
	public void StartLaunchesMainActivitySeedsTheTagsOnceShowsHomeAndOpensEveryTab()
	{
		var data = Directory.CreateTempSubdirectory("prayer-start").FullName;
		using (var app = AppHost.Start("prayer", data))
		{
			// MainActivity's launch: the channel, then the billing check (in the background), which finds no purchase.
			var home = app.Screen();
			for (var i = 0; i < 100 && !home.Contains("purchases held"); i++)
				home += app.Run("wait 0.1");
			Assert.Contains("notification channel prayerjourney_default", home);
			Assert.Contains("store: Subscription purchases held: none", home);
			Assert.False(app.Services.GetRequiredService<ISubscriptionService>().IsActive);

			Assert.Contains("Tabs: *Home* | Pray | Reflect | Preferences", home);
			Assert.Matches("Good (Morning|Afternoon|Evening)", home);
			var quotes = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "PrayerJourney", "Raw", "quotes.json")));
			Assert.Contains(quotes.RootElement.GetProperty("Quotes").EnumerateArray(), quote => home.Contains(quote.GetString()!));

			Assert.Contains("Tap a list to pray through its prayers.", app.Run("tab Pray"));
			Assert.Contains("== Reflect ==", app.Run("tab Reflect"));
			Assert.Contains("Version: ", app.Run("tab Preferences"));
			Assert.Contains("== MainPage ==", app.Run("tab Home"));
		}

		using (var again = AppHost.Start("prayer", data))
		{
			var tags = again.Services.GetRequiredService<ITagService>();
			foreach (var (type, titles) in new[] { (TagType.Category, Tag.CategoryTitles), (TagType.Who, Tag.WhoTitles), (TagType.What, Tag.WhatTitles), (TagType.Stirring, Tag.StirringTitles) })
				Assert.All(titles, title => Assert.Single(tags.FindAllByType(type), tag => tag.Text == title));
		}
	}
}
