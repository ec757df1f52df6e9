/*
 * Manages an Android subscription through the in-app billing plugin and exposes its state as
 * bindable properties. InitializeAsync subscribes to receipt-verification messages and then loads
 * the product list, which BuyProduct, GetActivePurchasesAsync and the product properties read.
 * BuyProduct, GetActivePurchasesAsync and RetrieveValidProducts each open their own billing
 * connection and close it in a finally block, so no connection is held between calls. IsActive and
 * CurrentSubscription are the shared state: a purchase, a restored purchase or a verification
 * message updates them. The name, price and description properties fall back to the first loaded
 * product and then to placeholder text.
 */
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui.ApplicationModel;
using Plugin.InAppBilling;
using PrayerJourney.Interfaces;
using PrayerJourney.Messages;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace PrayerJourney.Platforms.Android
{
    public class SubscriptionService(IDialogService dialogService, IReceiptService receiptService) : ISubscriptionService, INotifyPropertyChanged
    {
        private IDialogService dialogService = dialogService;
        private IReceiptService receiptService = receiptService;
        /// <summary>
        /// Filled by RetrieveValidProducts with the highest price first. While it is empty,
        /// BuyProduct shows an alert instead of buying and the product properties show their
        /// placeholders.
        /// </summary>
        private List<InAppBillingProduct> validProducts = [];
        private bool _isActive;
        /// <summary>
        /// Set during BuyProduct's purchase step so that a GetActivePurchasesAsync call made in the
        /// meantime returns without touching billing.
        /// </summary>
        private bool purchaseInProgress = false;

        public static readonly string[] ProductIds = [
            "prayer.journey.subscription"
        ];

        public bool IsActive
        {
            get => _isActive;
            set
            {
                // Notifies only on a real change, so the repeated true assignments from restores
                // and messages do not raise the event again.
                if (_isActive != value)
                {
                    _isActive = value;
                    OnPropertyChanged();
                }
            }
        }

        // Implement INotifyPropertyChanged
        public event PropertyChangedEventHandler? PropertyChanged;
        protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Stays null when the verified product ID matches no loaded product, which leaves the
        /// display properties on FirstProduct.
        /// </summary>
        private InAppBillingProduct? CurrentSubscription
        {
            get;
            set;
        }   

        private InAppBillingProduct? FirstProduct => validProducts.FirstOrDefault();

        public string ProductName => CurrentSubscription?.Name ?? FirstProduct?.Name ?? "Unknown Product";

        public string ProductDescription => CurrentSubscription?.Description ?? FirstProduct?.Description ?? "Unknown Description";

        public string ProductId => CurrentSubscription?.ProductId ?? FirstProduct?.ProductId ?? "Unknown ProductId";

        public string ProductPrice => CurrentSubscription?.LocalizedPrice ?? FirstProduct?.LocalizedPrice ?? "$??.??";

        /// <summary>
        /// There is no space before the suffix: an inactive "Prayer" shows as "Prayer(Expired)".
        /// </summary>
        public string ProductNameWithStatus => ProductName + (IsActive ? "" : "(Expired)");


        public async Task<bool> BuyProduct()
        {
            bool purchased = false;
            var billing = CrossInAppBilling.Current;

            try
            {
                var connected = await billing.ConnectAsync();

                // An empty product list takes this same branch and shows the same no-connection
                // alert.
                if (connected && validProducts.Count != 0)
                {
                    var product = validProducts.First();
                    purchaseInProgress = true;
                    var purchase = await billing.PurchaseAsync(product.ProductId, Plugin.InAppBilling.ItemType.Subscription);
                    // Any other state, such as a pending purchase, returns false without an alert.
                    if (purchase != null && purchase.State == Plugin.InAppBilling.PurchaseState.Purchased)
                    {
                        var transactionId = purchase.TransactionIdentifier;

                        // The purchase counts only if the returned results include this
                        // transaction's ID.
                        var results = await billing.FinalizePurchaseAsync(new[] { transactionId });

                        // finalized successfully!
                        if (results != null && results.Any(p => p.Item1 == transactionId))
                        {
                            // The result is true even if receipt verification then fails, in which
                            // case IsActive and CurrentSubscription stay unchanged.
                            purchased = true;
                            if (receiptService.Verify(purchase))
                            {
                                HandlePurchase(product);
                            }
                        }
                        else
                        {
                            Alert("Purchase failed due to empty value");
                        }
                    }
                }
                else
                {
                    Alert("Purchase failed with No connection");
                }
            }
            catch (InAppBillingPurchaseException purchaseEx)
            {
                //if the user cancels or already owns the item we don't want to bother them with an error message
                if (purchaseEx.PurchaseError != Plugin.InAppBilling.PurchaseError.UserCancelled && purchaseEx.PurchaseError != Plugin.InAppBilling.PurchaseError.AlreadyOwned)
                {
                    Alert($"Purchase failed (InAppBillingPurchaseException):  " + purchaseEx.Message);
                }
            }
            catch (Exception ex)
            {
                Alert($"Purchase failed (Exception):  " + ex.Message);
            }
            finally
            {
                // Runs on every path, including exceptions, so the flag never stays set and the
                // connection is released.
                purchaseInProgress = false;
                await billing.DisconnectAsync();
            }

            return purchased;
        }

        public async Task<bool> RestorePurchases()
        {
            await GetActivePurchasesAsync();
            // Returns true whatever the lookup found, so callers must read IsActive to learn the
            // outcome.
            return true;
        }

        public async Task ManageSubscription()
        {
            // Android subscriptions via Play Store
            await Launcher.OpenAsync("https://play.google.com/store/account/subscriptions");
        }

        /// <summary>
        /// Queues the dialog on the main thread without awaiting it, so a caller on a background
        /// thread continues at once.
        /// </summary>
        private void Alert(string message) =>
            MainThread.BeginInvokeOnMainThread(() => dialogService.ShowAsync("Subscription Manager", message, "OK"));

        public async Task GetActivePurchasesAsync()
        {
            var billing = CrossInAppBilling.Current;

            if (purchaseInProgress)
            {
                return;
            }

            // This call sits outside the try block, so its exceptions reach the caller, and a
            // false result returns without disconnecting.
            var connected = await billing.ConnectAsync();

            if (!connected)
            {
                return;
            }

            try
            {
                // Restore purchases
                var purchases = await billing.GetPurchasesAsync(Plugin.InAppBilling.ItemType.Subscription);

                if (purchases.Any())
                {
                    // Assuming a single purchase for the subscription
                    var purchase = purchases.ToList()[0]; // Get the first active purchase

                    // Unacknowledged purchases are finalized before verification, and the outcome
                    // is only logged.
                    if (purchase.IsAcknowledged == false)
                    {
                        var transactionId = purchase.TransactionIdentifier;

                        var results = await billing.FinalizePurchaseAsync(new[] { transactionId });

                        Console.WriteLine($"allSuccess = {results.All(result => result.Item2)}");
                    }

                    // Verify purchase
                    var isActive = receiptService.Verify(purchase);

                    // This path can only set IsActive to true. Only the message handler in
                    // InitializeAsync can set it back to false.
                    if (isActive)
                    {
                        IsActive = true;
                        // Depends on validProducts being loaded. Called earlier, it sets
                        // CurrentSubscription to null.
                        CurrentSubscription = validProducts.FirstOrDefault(x => x.ProductId == purchase.ProductId);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Error retrieving purchases: " + ex.Message);
            }
            finally
            {
                await billing.DisconnectAsync();
            }
        }

        private async Task RetrieveValidProducts()
        {
            var billing = CrossInAppBilling.Current;

            try
            {
                var connected = await billing.ConnectAsync();
                if (!connected)
                {
                    Alert("Product retrieval failed with No Connection");
                    return;
                }

                //retrieve products
                var products = await billing.GetProductInfoAsync(Plugin.InAppBilling.ItemType.Subscription, ProductIds);
                validProducts.Clear();
                // With micro-prices of 9990000 and 4990000, the 9.99 product comes first, so
                // BuyProduct and FirstProduct pick the most expensive product.
                validProducts.AddRange(products.OrderByDescending(x => x.MicrosPrice));

                // The matching has to happen after the list is filled, because a receipt verified
                // before loading found no product to match.
                if (receiptService.IsSubscriptionActive())
                {
                    CurrentSubscription = validProducts.FirstOrDefault(x => x.ProductId == receiptService.GetProductId());
                }
            }
            catch (InAppBillingPurchaseException purchaseEx)
            {
                Alert($"Product retrieval failed (InAppBillingPurchaseException):  " + purchaseEx.Message);
            }
            catch (Exception ex)
            {
                Alert($"Product retrieval failed (Exception):  " + ex.Message);
            }
            finally
            {
                await billing.DisconnectAsync();
            }
        }

        public async Task InitializeAsync()
        {
            // Each verification message re-reads the receipt state, so a lapsed subscription sets
            // IsActive to false here.
            WeakReferenceMessenger.Default.Register<ReceiptVerificationMessage>(this, async (recipient, message) =>
            {
                IsActive = receiptService.IsSubscriptionActive();
                CurrentSubscription = validProducts.FirstOrDefault(x => x.ProductId == receiptService.GetProductId());
            });

            // The handler is registered before loading so that messages arriving meanwhile are not
            // lost. Their product match stays null until this load completes.
            await RetrieveValidProducts();
        }

        private void HandlePurchase(InAppBillingProduct product)
        {
            IsActive = true;
            // Takes the instance from the current list rather than the argument, so the result is
            // null if the list no longer holds that ID.
            CurrentSubscription = validProducts.FirstOrDefault(x => x.ProductId == product.ProductId);
        }
    }
}
