using Plugin.InAppBilling;

namespace PrayerJourney.Interfaces
{
    /// <summary>
    /// Checks the store's receipt of the subscription purchase.
    /// </summary>
    public interface IReceiptService
    {
        bool IsSubscriptionActive();
        string GetProductId();
        DateTime SubscriptionExpires { get; }
        void Verify();
        bool Verify(InAppBillingPurchase purchase);
        bool Verify(string signedData, string signature, string productId, string transactionId);
    }
}
