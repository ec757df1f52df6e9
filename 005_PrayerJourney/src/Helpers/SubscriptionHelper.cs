using PrayerJourney.Interfaces;
using PrayerJourney.ViewModels;
using PrayerJourney.Views;

namespace PrayerJourney.Helpers;

/// <summary>
/// The check in front of the premium features: the action runs only while the subscription is
/// active; otherwise the subscription sheet opens over the page.
/// </summary>
public static class SubscriptionHelper
{
    public static async Task RunIfSubscribed(ContentPage hostPage, Func<Task> action)
    {
        var subscriptionService = App.ServiceProvider.GetRequiredService<ISubscriptionService>();
        if (subscriptionService.IsActive)
        {
            await action();
            return;
        }

        var receiptService = App.ServiceProvider.GetRequiredService<IReceiptService>();
        var sheet = new SubscriptionSheet(new SubscriptionSheetViewModel(subscriptionService, receiptService));
        await BottomSheetLauncher.ShowAsync(sheet, hostPage, 0.85);
    }
}
