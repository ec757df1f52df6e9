/*
 * Builds the MAUI application. It configures the App class, the Syncfusion toolkit and core, local
 * notifications and fonts. It then registers views, factories, view models and services through
 * the private extension methods, builds the app, and stores it in MainActivity.mauiApp so the
 * activity can resolve services. The order of the Register calls does not matter, because nothing
 * is resolved until after Build. Most pages and view models are transient, so each resolution
 * yields a new instance; MainPage and MainViewModel are singletons shared for the app's lifetime.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.Logging;
using PrayerJourney.ViewModels;
using PrayerJourney.Views;
using Syncfusion.Maui.Core.Hosting;
using Syncfusion.Maui.Toolkit.Hosting;
using PrayerJourney.Interfaces;
using PrayerJourney.Services;
using PrayerJourney.Factories;
using PrayerJourney.Platforms.Android;

using Plugin.LocalNotification;

namespace PrayerJourney;

public static class MauiProgram
{
    public static MauiApp CreateMauiApp ()
    {
        var builder = MauiApp.CreateBuilder();

        builder
            .UseMauiApp<App>()
            .ConfigureSyncfusionToolkit()
            .ConfigureSyncfusionCore()
            .UseLocalNotification()
            .ConfigureFonts(fonts =>
            {
                // The second argument is the alias that XAML and code use as FontFamily; the first
                // names the bundled font file.
                fonts.AddFont("OpenSans-Regular.ttf", "OpenSansRegular");
                fonts.AddFont("OpenSans-Semibold.ttf", "OpenSansSemibold");
                fonts.AddFont("OpenSans-Bold.ttf", "OpenSansBold");
                fonts.AddFont("FontIcons.otf", "FontIcons");
            })
            .RegisterAppViews()
            .RegisterAppFactories()
            .RegisterAppsModels()
            .RegisterAppServices();

        var app = builder.Build();
        // Must be set before the activity's lazy service properties run, because they dereference
        // this field.
        MainActivity.mauiApp = app;
        return app;
    }

    /// <summary>
    /// Suppresses the AOT dynamic-code warning for the generic registrations inside this method
    /// only.
    /// </summary>
    [UnconditionalSuppressMessage ("AOT",
        "IL3050:RequiresDynamicCode",
        Justification = "The model registration is handled by the framework and is safe for AOT.")]
    static MauiAppBuilder RegisterAppViews (this MauiAppBuilder mauiAppBuilder)
    {
        mauiAppBuilder.Services.AddTransient <AddPrayerPage>();
        mauiAppBuilder.Services.AddTransient <EditPrayerPage>();
        mauiAppBuilder.Services.AddTransient <FilterPage>();
        mauiAppBuilder.Services.AddTransient <InfoSheet>();
        mauiAppBuilder.Services.AddTransient <WebSheet>();
        mauiAppBuilder.Services.AddTransient <JournalContentView>();
        mauiAppBuilder.Services.AddTransient <JournalPage>();
        mauiAppBuilder.Services.AddTransient <PrayerFilterContentView>();
        mauiAppBuilder.Services.AddTransient <PrayerPage>();
        mauiAppBuilder.Services.AddTransient <PrayerSessionPage>();
        mauiAppBuilder.Services.AddTransient <PrefPage>();
        // A single MainPage instance is kept, so any state it holds survives navigation away and
        // back.
        mauiAppBuilder.Services.AddSingleton <MainPage>();
        mauiAppBuilder.Services.AddTransient <ReflectFilterContentView>();
        mauiAppBuilder.Services.AddTransient <ReflectPage>();
        mauiAppBuilder.Services.AddTransient <SubscriptionSheet>();
        mauiAppBuilder.Services.AddTransient <TagEditPage>();
        mauiAppBuilder.Services.AddTransient <ReminderContentView>();

        return mauiAppBuilder;
    }

    [UnconditionalSuppressMessage ("AOT",
        "IL3050:RequiresDynamicCode",
        Justification = "The model registration is handled by the framework and is safe for AOT.")]
    static MauiAppBuilder RegisterAppsModels (this MauiAppBuilder mauiAppBuilder)
    {
        mauiAppBuilder.Services.AddTransient <AddFilterPageViewModel>();
        mauiAppBuilder.Services.AddTransient <AddPrayerViewModel>();
        mauiAppBuilder.Services.AddTransient <EditFilterPageViewModel>();
        mauiAppBuilder.Services.AddTransient <EditPrayerViewModel>();
        // A parameter object is registered like a view model, so each resolution hands out a new,
        // unshared instance.
        mauiAppBuilder.Services.AddTransient <FilterPageParameters>();
        mauiAppBuilder.Services.AddTransient <FilterPageViewModel>();
        mauiAppBuilder.Services.AddTransient <FilterViewModel>();
        mauiAppBuilder.Services.AddTransient <InfoSheetViewModel>();
        mauiAppBuilder.Services.AddTransient <WebSheetViewModel>();
        mauiAppBuilder.Services.AddTransient <JournalContentViewModel>();
        mauiAppBuilder.Services.AddTransient <JournalPageViewModel>();
        // Shared by every consumer, so data loaded into the main view model stays available for
        // the life of the app.
        mauiAppBuilder.Services.AddSingleton <MainViewModel>();
        mauiAppBuilder.Services.AddTransient <PrayerPageViewModel>();
        mauiAppBuilder.Services.AddTransient <PrayerSessionViewModel>();
        mauiAppBuilder.Services.AddTransient <PrayerViewModel>();
        mauiAppBuilder.Services.AddTransient <PrayingViewModel>();
        mauiAppBuilder.Services.AddTransient <PrefViewModel>();
        mauiAppBuilder.Services.AddTransient <ReflectViewModel>();
        mauiAppBuilder.Services.AddTransient <ReminderViewModel>();
        mauiAppBuilder.Services.AddTransient <SubscriptionSheetViewModel>();
        mauiAppBuilder.Services.AddTransient <TagsViewModel>();
        mauiAppBuilder.Services.AddTransient <TagPopupViewModel>();
        mauiAppBuilder.Services.AddTransient <TagViewModel>();

        return mauiAppBuilder;
    }

    static MauiAppBuilder RegisterAppFactories (this MauiAppBuilder mauiAppBuilder)
    {
        // The factory is stateless from the container's view and is created once; the view models
        // it produces are its own concern.
        mauiAppBuilder.Services.AddSingleton<IFilterViewModelFactory, FilterViewModelFactory>();

        return mauiAppBuilder;
    }
    static MauiAppBuilder RegisterAppServices (this MauiAppBuilder mauiAppBuilder)
    {
        // Data and preference services are singletons, so every page and view model works with the
        // same service instance.
        mauiAppBuilder.Services.AddSingleton<IPrayerService, PrayerService>();
        mauiAppBuilder.Services.AddSingleton<IPreferenceService, PreferenceService>();
        mauiAppBuilder.Services.AddSingleton<ITagService, TagService>();
        mauiAppBuilder.Services.AddSingleton<IFilterService, FilterService>();
        mauiAppBuilder.Services.AddSingleton<IPrayerSessionService, PrayerSessionService>();
        mauiAppBuilder.Services.AddSingleton<IDialogService, DialogService>();
        mauiAppBuilder.Services.AddSingleton<ILoggerService, LoggerService>();
        mauiAppBuilder.Services.AddSingleton<IReminderService, ReminderService>();

        // Registered as singletons, so the instance that MainActivity initializes and queries is
        // the same one that other resolvers receive later.
        mauiAppBuilder.Services.AddSingleton<ISubscriptionService, SubscriptionService>();
        mauiAppBuilder.Services.AddSingleton<IReceiptService, ReceiptService>();
        // Transient, so each resolver gets its own KeyboardService with its own attached-view
        // field. A hide through one instance does not remove a view added through another.
        mauiAppBuilder.Services.AddTransient<IKeyboardService, KeyboardService>();
        return mauiAppBuilder;
    }
}
