using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

using Plugin.InAppBilling;

using PrayerJourney.Interfaces;

namespace PrayerJourney.Platforms.Android;

public class ReceiptService : IReceiptService
{
    private InAppBillingPurchase? Purchase { get; set; }

    public bool IsSubscriptionActive()
    {
        return Purchase != null && Purchase.State == PurchaseState.Purchased;
    }

    /// <summary>
    /// Expiry is one year after the transaction time, so a purchase at noon UTC on day D expires at
    /// noon on day D a year later. With no purchase it is DateTime.MinValue.
    /// </summary>
    public DateTime SubscriptionExpires => Purchase != null ? Purchase.TransactionDateUtc.AddYears(1) : DateTime.MinValue;

    public string GetProductId()
    {
        return Purchase?.ProductId ?? string.Empty;
    }

    public void Verify()
    {
    }
    public bool Verify(InAppBillingPurchase purchase)
    {
        // Stored before any check, so a null or rejected purchase still replaces the previous one,
        // and IsSubscriptionActive then reports false.
        Purchase = purchase;
        if (purchase != null && purchase.State == PurchaseState.Purchased && purchase.IsAcknowledged == true)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// The JSON bytes depend on property order and number formats, so reordering fields changes
    /// what a signature would have to cover.
    /// </summary>
    private string ConstructSignedData(InAppBillingPurchase purchase)
    {
        var receiptData = new
        {
            orderId = purchase.Id,
            packageName = "com.example.prayerjourney",
            productId = purchase.ProductId,
            purchaseTime = ((DateTimeOffset)purchase.TransactionDateUtc).ToUnixTimeMilliseconds(), // use Google's time format
            purchaseState = (int)purchase.State, // 0 = purchased, 1 = canceled
            purchaseToken = purchase.PurchaseToken,
            acknowledged = 1 // Usually 1 for successful purchases
        };

        // Serialize to JSON string, this represents the JSON that System.Text.Json would create
        return JsonSerializer.Serialize(receiptData);
    }


    /// <summary>
    /// Checks an RSA SHA-256 signature with PKCS#1 v1.5 padding over the UTF-8 bytes of signedData,
    /// so signedData must match the signed text byte for byte. Bad Base64, a bad key or any other
    /// exception returns false instead of throwing.
    /// </summary>
    public bool Verify(string signedData, string signature, string productId, string transactionId)
    {
        // This is your public key from the Google Play Developer Console
        string publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

        try
        {
            Console.WriteLine($"####Signed Data: {signedData}");
            Console.WriteLine($"####Signature (Base64): {signature}");
            Console.WriteLine($"####Public Key (Base64): {publicKey}");

            // Decode the public key
            var publicKeyBytes = Convert.FromBase64String(publicKey);

            // Create RSA instance and import public key
            using var rsa = RSA.Create();
            // After Base64 decoding, the key must be DER SubjectPublicKeyInfo. Other formats throw
            // here and end as false.
            rsa.ImportSubjectPublicKeyInfo(publicKeyBytes, out _);

            // First try to verify modified signedData
            var data = Encoding.UTF8.GetBytes(signedData);

            var signatureBytes = Convert.FromBase64String(signature);

            var result = rsa.VerifyData(data, signatureBytes, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);

            if (result)
            {
                Console.WriteLine("Verification succeeded");
            }
            else
            {
                Console.WriteLine("Verification failed");
            }
            return result;
        }
        catch (Exception ex)
        {
            // If verification fails due to exception, log it for debugging
            Console.WriteLine("Error verifying purchase: " + ex.Message);
            return false;
        }
    }
}
