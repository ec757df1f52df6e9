/*
 * Runs the project, task, category and tag screens of the calculator app against its sample data,
 * and checks persistence by opening the app a second time on the same data folder. xUnit builds a
 * new instance for each test, so each test gets its own folder through _data while its Open calls
 * share it.
 */
namespace Calculator.Tests;

/// <summary>The project, task, category and tag jobs, run through the app behind its licence gate (trial).</summary>
public class ProjectJobs
{
	readonly string _data = Directory.CreateTempSubdirectory("calculator").FullName;

	/// <summary>Starts the app on this test's data folder (a restart when run again), past the gate, on a tab.</summary>
	AppHost Open(string tab)
	{
		var app = AppHost.Start("calculator", _data);
		app.Run("tap Continue to app");
		app.Run($"tab {tab}");
		return app;
	}

	/// <summary>
	/// Used for order checks; IndexOf gives -1 when the text is absent.
	/// </summary>
	static int Position(string screen, string text) => screen.IndexOf(text, StringComparison.Ordinal);

	[Fact]
	public void DashboardShowsTheChartProjectsAndTasksAndKeepsATickedTask()
	{
		using (var app = Open("Dashboard"))
		{
			var dashboard = app.Screen();
			foreach (var text in new[] { "Home: 2", "Workshop: 1", "Clients: 2", "Kitchen Cabinets", "Planning", "[ ] #2", "Cut the rails and stiles" })
				Assert.Contains(text, dashboard);
			Assert.True(Position(dashboard, "Kitchen Cabinets") < Position(dashboard, "Planning"));
			// Ticking task #2 drops Home from 2 to 1, so the chart counts follow the ticks, and
			// the second Open shows the tick kept.
			var ticked = app.Run("tap #2");
			Assert.Contains("[x] #2", ticked);
			Assert.Contains("Home: 1", ticked);
		}
		using (var app = Open("Dashboard"))
			Assert.Contains("[x] #2", app.Screen());
	}

	[Fact]
	public void ProjectListOpensAProjectAndAddsOne()
	{
		using var app = Open("Projects");
		var project = app.Run("tap Workbench");
		Assert.Contains("== Project ==", project);
		Assert.Contains("Entry: \"A sturdy bench with a face vise.\" (Description)", project);
		Assert.Contains("Finishing", project);
		Assert.Contains("Oil the top", project);
		app.Run("back");

		Assert.Contains("Entry: \"\" (Name)", app.Run("tap +"));
		app.Run("type Name Garden Gate");
		app.Run("type Description Ledged and braced.");
		var list = app.Run("tap Save");
		Assert.Contains("== Projects ==", list);
		Assert.Contains("Ledged and braced.", list);
	}

	[Fact]
	public void TaskPageSavesAndDeletesATask()
	{
		using var app = Open("Dashboard");
		Assert.Contains("Entry: \"Fit the hinges\" (Title)", app.Run("tap Fit the hinges"));
		app.Run("type Title Fit the brass hinges");
		// DoneCheckBox ticks the task, and Save brings back the dashboard showing it as [x] #3.
		app.Run("tap DoneCheckBox");
		var dashboard = app.Run("tap Save");
		Assert.Contains("[x] #3", dashboard);
		Assert.Contains("Fit the brass hinges", dashboard);

		app.Run("tap Order the timber");
		dashboard = app.Run("tap Delete");
		Assert.DoesNotContain("Order the timber", dashboard);
		// Deleting Order the timber drops Clients from 2 to 1.
		Assert.Contains("Clients: 1", dashboard);
	}

	[Fact]
	public void CategoriesAndTagsAreEditedAddedDeletedAndSaved()
	{
		using (var app = Open("Manage"))
		{
			var manage = app.Screen();
			foreach (var text in new[] { "Entry: \"Workshop\"", "Entry ColorEntry: \"#3068DF\" #2", "Entry: \"Planning\"", "Entry: \"Budget\"" })
				Assert.Contains(text, manage);
			// An entry is addressed by its current text in quotes. Save#1 saves the category list
			// and Save#2 the tag list; the second opening checks the rename, the two additions and
			// that Workshop and Budget are gone.
			app.Run("type \"Home\" House");
			app.Run("tap +#1");
			app.Run("type \"New Category\" Garden");
			app.Run("tap ✕#2");
			app.Run("tap Save#1");
			app.Run("tap ✕#6");
			app.Run("tap +#2");
			app.Run("type \"New Tag\" Hardware");
			app.Run("tap Save#2");
		}
		using (var app = Open("Manage"))
		{
			var manage = app.Screen();
			foreach (var text in new[] { "Entry: \"House\"", "Entry: \"Garden\"", "Entry: \"Hardware\"" })
				Assert.Contains(text, manage);
			Assert.DoesNotContain("Workshop", manage);
			Assert.DoesNotContain("Budget", manage);
		}
	}

	[Fact]
	public void ATagsNameAndColourAreSavedOnEnter()
	{
		using (var app = Open("Manage"))
		{
			// No Save is tapped: the entries keep their new text by themselves, as the reopened
			// screen shows.
			app.Run("type \"Finishing\" Sanding");
			app.Run("type \"Budget\" Costs");
			app.Run("type ColorEntry#5 #E04A4A");
		}
		using (var app = Open("Manage"))
		{
			var manage = app.Screen();
			foreach (var text in new[] { "Entry: \"Sanding\"", "Entry: \"Costs\"", "Entry ColorEntry: \"#E04A4A\" #5" })
				Assert.Contains(text, manage);
		}
	}

	[Fact]
	public void AnInvalidColourShowsTheInvalidStyleOnLeavingTheField()
	{
		using var app = Open("Manage");
		Assert.Contains("Entry ColorEntry: \"#12\" #4", app.Run("type ColorEntry#4 #12"));
		// The invalid colour gets the red text style only once the field is left, here by tapping
		// Save#1; the valid short form #0A0 is shown without it once another entry takes the
		// typing.
		Assert.Contains("Entry ColorEntry: \"#12\" (text #FF0000) #4", app.Run("tap Save#1"));
		app.Run("type ColorEntry#4 #0A0");
		Assert.Contains("Entry ColorEntry: \"#0A0\" #4", app.Run("type ColorEntry#1 #ABCDEF"));
	}

	[Fact]
	public void TagOrderIsKeptAfterADrag()
	{
		using (var app = Open("Manage"))
		{
			// Dropping Finishing on Urgent puts it before Urgent; after reopening that order
			// holds, and Urgent still comes before Planning.
			var reordered = app.Run("drag \"Finishing\" \"Urgent\"");
			Assert.True(Position(reordered, "\"Finishing\"") < Position(reordered, "\"Urgent\""));
		}
		using (var app = Open("Manage"))
		{
			var manage = app.Screen();
			Assert.True(Position(manage, "\"Finishing\"") < Position(manage, "\"Urgent\""));
			Assert.True(Position(manage, "\"Urgent\"") < Position(manage, "\"Planning\""));
		}
	}

	[Fact]
	public void ResetRestoresTheSampleData()
	{
		using var app = Open("Manage");
		app.Run("tap ✕#1");
		app.Run("type \"Urgent\" Later");
		app.Run("tap Save#2");
		// Reset App brings back the sample data, undoing the deletion and the rename, and the
		// dashboard counts return to theirs.
		var manage = app.Run("tap Reset App");
		Assert.Contains("Entry: \"Home\"", manage);
		Assert.Contains("Entry: \"Urgent\"", manage);
		Assert.DoesNotContain("Later", manage);

		var dashboard = app.Run("tab Dashboard");
		Assert.Contains("Home: 2", dashboard);
		Assert.Contains("Urgent", dashboard);
	}
}
