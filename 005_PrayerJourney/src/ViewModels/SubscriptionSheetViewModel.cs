/*
 * Drives a subscription sheet by keeping a local copy of the subscription service's IsActive flag
 * and a display message built from it. The constructor subscribes to the service's PropertyChanged
 * event, then reads the current state and builds the first message. When IsActive changes, the
 * handler refreshes the copy and rebuilds the message. The active text shows a renewal date from
 * the receipt service, and the inactive text shows the service's price. The three commands only
 * forward to the subscription service.
 */
using System.ComponentModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using PrayerJourney.Interfaces;

namespace PrayerJourney.ViewModels;

public partial class SubscriptionSheetViewModel : ObservableObject
{
    /// <summary>
    /// Bound text that SetSubscriptionMessage replaces whole each time it runs.
    /// </summary>
    [ObservableProperty] private string _subscriptionMessage = string.Empty;

    /// <summary>
    /// Local copy of the service's IsActive; only the constructor and the change handler set it.
    /// </summary>
    [ObservableProperty]
    private bool isSubscriptionActive;

    private readonly ISubscriptionService _subscriptionService;
    private readonly IReceiptService _receiptService;

    public SubscriptionSheetViewModel(ISubscriptionService subscriptionService, IReceiptService receiptService)
    {
        _subscriptionService = subscriptionService;
        _receiptService = receiptService;

        // Subscribing before the first read means a later IsActive change also refreshes the flag
        // and the message.
        _subscriptionService.PropertyChanged += OnSubscriptionServicePropertyChanged;

        // The flag must be set before SetSubscriptionMessage runs, because the message branches on
        // it.
        IsSubscriptionActive = _subscriptionService.IsActive;
        SetSubscriptionMessage();
    }

    /// <summary>
    /// The toolkit generates ManageSubscriptionCommand from this method; the awaited service call
    /// makes it an async command that tracks its own running state.
    /// </summary>
    [RelayCommand]
    private async Task ManageSubscription()
    {
        await _subscriptionService.ManageSubscription();
    }

    [RelayCommand]
    private async Task RestorePurchase()
    {
        await _subscriptionService.RestorePurchases();
    }

    [RelayCommand]
    private async Task Subscribe()
    {
        var purchaseResult = await _subscriptionService.BuyProduct();
    }

    /// <summary>
    /// Reacts only to IsActive, so a change to ProductPrice alone leaves the old price in the
    /// message.
    /// </summary>
    void OnSubscriptionServicePropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(_subscriptionService.IsActive))
        {
            IsSubscriptionActive = _subscriptionService.IsActive;
            OnPropertyChanged(nameof(IsSubscriptionActive));

            // Runs after the flag update so the message matches the new state.
            SetSubscriptionMessage();
        }
    }

    /// <summary>
    /// Chooses between two fixed texts with IsSubscriptionActive; no other state decides the
    /// branch.
    /// </summary>
    private void SetSubscriptionMessage()
    {
        // Setup Subscription Message based on their subscription state
        if (IsSubscriptionActive)
        {
            // ToLongDateString uses the current culture, so the wording of the date depends on the
            // device locale.
            var renewDate = _receiptService.SubscriptionExpires.ToLongDateString();

            SubscriptionMessage =
                $"Thank you for your subscription. It will renew after {renewDate}.{System.Environment.NewLine}{System.Environment.NewLine}" +
                "With your subscription, you can add and edit Who and What tags, create and manage Group tags to personalize your prayer list, and set reminders on prayers with our new Notifications feature." +
                $"{System.Environment.NewLine}{System.Environment.NewLine}" +
                "You also have access to other premium features as they become available in future releases, designed to support a deeper, more intentional prayer life." +
                $"{System.Environment.NewLine}{System.Environment.NewLine}" +
                "Your subscription ensures you'll be among the first to experience upcoming features like:" +
                $"{System.Environment.NewLine}{System.Environment.NewLine}" +
                " • Sharing Prayers" +
                $"{System.Environment.NewLine}" +
                " • And much more to come" +
                $"{System.Environment.NewLine}{System.Environment.NewLine}" +
                "We’re so grateful to have you on this journey. Your support helps us continue building a powerful space for daily prayer and reflection.";
        }
        else
        {

            // ProductPrice is inserted exactly as the service formats it.
            SubscriptionMessage =
                $"The Prayer Journey subscription is only {_subscriptionService.ProductPrice} per year and gives you access to exclusive features designed to enhance your prayer life." +
                $"{System.Environment.NewLine}{System.Environment.NewLine}" +
                "With your subscription, you can add and edit Who and What tags, create and manage Group tags to personalize your prayer list, and set reminders on prayers with our new Notifications feature." +
                $"{System.Environment.NewLine}{System.Environment.NewLine}" +
                "Plus, gain immediate access to new features as they become available, including:" +
                $"{System.Environment.NewLine}{System.Environment.NewLine}" +
                " • Sharing Prayers" +
                $"{System.Environment.NewLine}{System.Environment.NewLine}" +
                "And much more to come." +
                $"{System.Environment.NewLine}{System.Environment.NewLine}" +
                "Your subscription not only unlocks these features, but also helps us continue improving Prayer Journey and delivering the best experience possible.";
        }
    }
}
