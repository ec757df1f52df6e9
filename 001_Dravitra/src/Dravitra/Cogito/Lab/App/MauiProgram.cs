/*
 * Builds the MAUI app with the community toolkit and registers its services as singletons, so
 * every view model shares one database connection, one Bluetooth link and one Cogito client. The
 * view models are singletons too, while each tab view is transient: a new one is made on each
 * resolve and bound to the same view model.
 */
using CommunityToolkit.Maui;
using Dravitra.Cogito.Lab.App.Core.Interface;
using Dravitra.Cogito.Lab.App.Core.Service;
using Dravitra.Cogito.Lab.App.Core.ViewModel;
using Dravitra.Cogito.Lab.App.View;
using Plugin.Maui.Audio;

namespace Dravitra.Cogito.Lab.App;

public static class MauiProgram
{
    public static MauiApp CreateMauiApp()
    {
        var builder = MauiApp.CreateBuilder();
        builder.UseMauiApp<App>().UseMauiCommunityToolkit();

        // The factory runs on first resolve and opens the database file in the app's data
        // directory.
        builder.Services.AddSingleton<IDatabaseService>(_ => new DatabaseService(Path.Combine(FileSystem.AppDataDirectory, "cogito.db3")));
        builder.Services.AddSingleton<IBLEService, BLEService>();
        builder.Services.AddSingleton<ICogitoService, CogitoService>();
        builder.Services.AddSingleton<IBrainService, BrainService>();
        builder.Services.AddSingleton<IUiDispatcher, UiDispatcher>();
        // The audio manager's existing instance is registered.
        builder.Services.AddSingleton(AudioManager.Current);
        builder.Services.AddSingleton<IAppService, AppService>();

        // The view models keep their state while their tab is hidden; MainPage.SetPage resolves a new view each time.
        builder.Services.AddSingleton<MainPageViewModel>();
        builder.Services.AddSingleton<TrainingPageViewModel>();
        builder.Services.AddSingleton<DatabasePageViewModel>();
        builder.Services.AddSingleton<ConnectionPageViewModel>();
        builder.Services.AddSingleton<SettingsPageViewModel>();
        builder.Services.AddSingleton<MainPage>();
        builder.Services.AddTransient<TrainingPage>();
        builder.Services.AddTransient<PredictionPage>();
        builder.Services.AddTransient<DatabasePage>();
        builder.Services.AddTransient<ConnectionPage>();
        builder.Services.AddTransient<SettingsPage>();

        return builder.Build();
    }
}
