// Stand-in for Plugin.InAppBilling: a store that answers unpaid. It offers the products configured
// below, holds no purchases, and every purchase attempt fails, so no payment is ever taken. Only a
// test's own call may add a purchase (Purchases). What it answers goes to the platform's log (Log). Only
// the members PrayerJourney calls.
namespace Plugin.InAppBilling;

public static class CrossInAppBilling
{
	public static InAppBillingImplementation Current { get; } = new();
}

public class InAppBillingImplementation
{
	public bool InTestingMode { get; set; }

	/// <summary>Where the store reports what it answered (the platform's log).</summary>
	public Action<string>? Log { get; set; }

	/// <summary>The store's catalogue.</summary>
	public List<InAppBillingProduct> Products { get; } =
	[
		new() { ProductId = "prayer.journey.subscription", Name = "Prayer Journey Subscription", Description = "One year of the premium features", LocalizedPrice = "$4.99", MicrosPrice = 4_990_000 },
	];

	/// <summary>The purchases the store holds for this user: none, unless a test adds one.</summary>
	public List<InAppBillingPurchase> Purchases { get; } = [];

	public Task<bool> ConnectAsync() => Task.FromResult(true);

	public Task DisconnectAsync() => Task.CompletedTask;

	public Task<IEnumerable<InAppBillingProduct>> GetProductInfoAsync(ItemType itemType, params string[] productIds)
	{
		var products = Products.Where(p => productIds.Contains(p.ProductId)).ToList();
		Log?.Invoke($"store: {itemType} products offered: {string.Join(", ", products.Select(p => $"{p.ProductId} {p.LocalizedPrice}"))}");
		return Task.FromResult<IEnumerable<InAppBillingProduct>>(products);
	}

	public Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType)
	{
		Log?.Invoke($"store: {itemType} purchases held: {(Purchases.Count == 0 ? "none" : string.Join(", ", Purchases.Select(p => p.ProductId)))}");
		return Task.FromResult<IEnumerable<InAppBillingPurchase>>(Purchases.ToList());
	}

	/// <summary>Always fails: this store takes no payment.</summary>
	public Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType)
	{
		Log?.Invoke($"store: purchase of {productId} refused, billing unavailable");
		return Task.FromException<InAppBillingPurchase>(new InAppBillingPurchaseException(PurchaseError.BillingUnavailable, "Billing is unavailable: this store takes no payment."));
	}

	/// <summary>Acknowledges the purchases with these transaction ids; one the store does not hold fails.</summary>
	public Task<IEnumerable<(string Id, bool Success)>> FinalizePurchaseAsync(params string[] transactionIdentifiers) =>
		Task.FromResult<IEnumerable<(string Id, bool Success)>>(transactionIdentifiers.Select(id =>
		{
			var purchase = Purchases.FirstOrDefault(p => p.TransactionIdentifier == id);
			if (purchase is not null)
				purchase.IsAcknowledged = true;
			return (id, purchase is not null);
		}).ToList());
}

public class InAppBillingProduct
{
	public string ProductId { get; set; } = string.Empty;
	public string Name { get; set; } = string.Empty;
	public string Description { get; set; } = string.Empty;
	public string LocalizedPrice { get; set; } = string.Empty;
	public long MicrosPrice { get; set; }
}

public class InAppBillingPurchase
{
	public string Id { get; set; } = string.Empty;
	public string ProductId { get; set; } = string.Empty;
	public PurchaseState State { get; set; }
	public DateTime TransactionDateUtc { get; set; }
	public string TransactionIdentifier { get; set; } = string.Empty;
	public string PurchaseToken { get; set; } = string.Empty;
	public bool? IsAcknowledged { get; set; }
}

public enum ItemType { Subscription }

public enum PurchaseState { Purchased }

public enum PurchaseError { BillingUnavailable, UserCancelled, AlreadyOwned }

public class InAppBillingPurchaseException(PurchaseError purchaseError, string message) : Exception(message)
{
	public PurchaseError PurchaseError { get; } = purchaseError;
}
