/*
 * Builds the MAUI app with the Community Toolkit and registers every page, page model and service
 * for constructor injection. The singletons (licensing, the database, and the dashboard, project
 * list and meta pages with their models) are created once and keep their state between visits. The
 * detail pages and their models are transient.
 */
using CommunityToolkit.Maui;
using MauiApp2.Data;
using MauiApp2.PageModels;
using MauiApp2.Pages;
using MauiApp2.Services.Licensing;

namespace MauiApp2;

public static class MauiProgram
{
	public static MauiApp CreateMauiApp()
	{
		var builder = MauiApp.CreateBuilder();
		builder.UseMauiApp<App>().UseMauiCommunityToolkit();

		builder.Services.AddSingleton<LannoTroLicenseClient>();
		builder.Services.AddSingleton<LicenseService>();
		builder.Services.AddTransient<LicenseGatePage>();

		builder.Services.AddSingleton<AppDatabase>();
		builder.Services.AddSingleton<MainPageModel>();
		builder.Services.AddSingleton<ProjectListPageModel>();
		builder.Services.AddSingleton<ManageMetaPageModel>();
		// Transient, so each navigation to "project" or "task" gets a new model and no id left
		// from an earlier visit.
		builder.Services.AddTransient<ProjectDetailPageModel>();
		builder.Services.AddTransient<TaskDetailPageModel>();
		builder.Services.AddSingleton<MainPage>();
		builder.Services.AddSingleton<ProjectListPage>();
		builder.Services.AddSingleton<ManageMetaPage>();
		builder.Services.AddTransient<ProjectDetailPage>();
		builder.Services.AddTransient<TaskDetailPage>();

		return builder.Build();
	}
}
