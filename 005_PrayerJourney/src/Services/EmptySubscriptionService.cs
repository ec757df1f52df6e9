/*
 * Stands in for the subscription service with nothing behind it: it reports no active
 * subscription, every purchase call fails, and fixed placeholder product text is shown.
 */
using System.ComponentModel;
using PrayerJourney.Interfaces;

namespace PrayerJourney.Services;

/// <summary>
/// This is just an empty implementation of <see cref="ISubscriptionService"/> that returns false for all calls.
/// </summary>
public class EmptySubscriptionService : ISubscriptionService, INotifyPropertyChanged
{
#pragma warning disable CS0067
	/// <summary>
	/// Nothing ever raises this event, so the unused-event warning is turned off around it.
	/// </summary>
	public event PropertyChangedEventHandler PropertyChanged;
#pragma warning restore CS0067

	public Task InitializeAsync()
		=> Task.CompletedTask;

	/// <summary>
	/// Always false, so callers handle this as a purchase that did not succeed.
	/// </summary>
	public async Task<bool> BuyProduct()
		=> await Task.FromResult(false);

	public async Task<bool> RestorePurchases()
		=> await Task.FromResult(false);

	public Task ManageSubscription()
		=> Task.CompletedTask;

	public Task GetActivePurchasesAsync()
		=> Task.CompletedTask;

	/// <summary>
	/// There is no initializer, so this keeps the default value false.
	/// </summary>
	public bool IsActive { get; }

	public string ProductName { get; } = "No product";

	public string ProductDescription { get; } = "No description";

	public string ProductId { get; } = "No Id";

	public string ProductPrice { get; } = "$0.00";

	public string ProductNameWithStatus { get; } = "No Name";
}
