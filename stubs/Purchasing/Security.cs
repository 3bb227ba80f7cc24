// Stand-in for Unity IAP receipt validation (UnityEngine.Purchasing.Security) and the generated GooglePlayTangle/AppleTangle:
// accepts only the signed Google Play receipts the billing stand-in makes for a purchase a test marked paid.
using System;
using System.Text;
using System.Text.Json;

namespace UnityEngine.Purchasing.Security
{
    public class IAPSecurityException : Exception
    {
        public IAPSecurityException(string message, Exception inner = null) : base(message, inner) { }
    }

    public interface IPurchaseReceipt
    {
        string productID { get; }
        DateTime purchaseDate { get; }
        string transactionID { get; }
    }

    public enum GooglePurchaseState { Purchased }

    public class GooglePlayReceipt : IPurchaseReceipt
    {
        public string productID { get; private set; }
        public string transactionID { get; private set; }
        public DateTime purchaseDate { get; private set; }
        public GooglePurchaseState purchaseState { get; private set; }
        internal GooglePlayReceipt(string productID, string transactionID, DateTime purchaseTime, GooglePurchaseState purchaseState)
        {
            this.productID = productID; this.transactionID = transactionID; purchaseDate = purchaseTime; this.purchaseState = purchaseState;
        }
    }

    public class AppleInAppPurchaseReceipt : IPurchaseReceipt
    {
        public string productID { get; set; }
        public DateTime purchaseDate { get; set; }
        public string transactionID { get; set; }
        public string originalTransactionIdentifier { get; set; }
        public DateTime cancellationDate { get; set; }
        public int quantity { get; set; }
    }

    public class CrossPlatformValidator
    {
        readonly byte[] googlePublicKey;
        readonly string appBundleId;

        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
        {
            this.googlePublicKey = googlePublicKey; this.appBundleId = appBundleId;
        }

        public IPurchaseReceipt[] Validate(string unityIAPReceipt)
        {
            if (googlePublicKey == null || googlePublicKey.Length == 0) throw new IAPSecurityException("Cannot validate a Google Play receipt without a Google Play public key.");
            try
            {
                using var receipt = JsonDocument.Parse(unityIAPReceipt);
                if (receipt.RootElement.GetProperty("Store").GetString() != "GooglePlay") throw new IAPSecurityException("Cannot validate receipts of this store");
                using var payload = JsonDocument.Parse(receipt.RootElement.GetProperty("Payload").GetString());
                string json = payload.RootElement.GetProperty("json").GetString();
                if (payload.RootElement.GetProperty("signature").GetString() != StoreTestHooks.Sign(json)) throw new IAPSecurityException("Invalid signature");
                using var data = JsonDocument.Parse(json);
                var d = data.RootElement;
                string packageName = d.GetProperty("packageName").GetString();
                if (packageName != appBundleId) throw new IAPSecurityException("Invalid bundle id: " + packageName);
                return new IPurchaseReceipt[] { new GooglePlayReceipt(d.GetProperty("productId").GetString(), d.GetProperty("orderId").GetString(),
                    DateTimeOffset.FromUnixTimeMilliseconds(d.GetProperty("purchaseTime").GetInt64()).UtcDateTime, (GooglePurchaseState)d.GetProperty("purchaseState").GetInt32()) };
            }
            catch (Exception e) when (!(e is IAPSecurityException)) { throw new IAPSecurityException("Invalid receipt", e); }
        }
    }

    public class GooglePlayTangle
    {
        public static byte[] Data() => Encoding.ASCII.GetBytes("stand-in Google Play public key");
    }

    public class AppleTangle
    {
        public static byte[] Data() => Encoding.ASCII.GetBytes("stand-in Apple root certificate");
    }
}
