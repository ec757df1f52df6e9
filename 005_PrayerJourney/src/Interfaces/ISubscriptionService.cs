using System.ComponentModel;

namespace PrayerJourney.Interfaces
{
    /// <summary>
    /// The yearly subscription that unlocks the premium features; IsActive raises PropertyChanged.
    /// </summary>
    public interface ISubscriptionService : INotifyPropertyChanged
    {
        bool IsActive { get; }
        string ProductName { get; }
        string ProductDescription { get; }
        string ProductId { get; }
        string ProductPrice { get; }
        string ProductNameWithStatus { get; }
        Task InitializeAsync();
        Task<bool> BuyProduct();
        Task<bool> RestorePurchases();
        Task ManageSubscription();
        Task GetActivePurchasesAsync();
    }
}
