using Plugin.InAppBilling;
using PrayerJourney.Interfaces;

namespace PrayerJourney.Services;

/// <summary>
/// This is just an empty implementation of <see cref="IReceiptService"/> that returns false for all calls.
/// </summary>
public class EmptyReceiptService : IReceiptService
{
	public bool IsSubscriptionActive() => false;

	public string GetProductId() => string.Empty;

	public void Verify()
	{
	}

	/// <summary>
	/// Every purchase is rejected, so no purchase counts as verified.
	/// </summary>
	public bool Verify(InAppBillingPurchase purchase) => false;

	public bool Verify(string signedData, string signature, string productId, string transactionId) => false;

	/// <summary>
	/// MinValue makes any expiry check read as already expired.
	/// </summary>
	public DateTime SubscriptionExpires { get; } = DateTime.MinValue;
}
