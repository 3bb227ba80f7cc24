// Test-only hook of the Unity IAP billing stand-in. No start, setting or scene may call it: only a test's own code
// may mark the next purchase paid. It also makes and checks the stand-in's signed Google Play receipts.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace UnityEngine.Purchasing
{
    public static class StoreTestHooks
    {
        static bool nextPaid;
        static int orders;
        static readonly byte[] key = RandomNumberGenerator.GetBytes(32);

        public static void MarkNextPurchasePaid() { nextPaid = true; }

        internal static bool TakeNextPaid() { bool paid = nextPaid; nextPaid = false; return paid; }

        internal static string Sign(string json) => Convert.ToBase64String(HMACSHA256.HashData(key, Encoding.UTF8.GetBytes(json)));

        internal static string MakeReceipt(Product product)
        {
            string orderId = "GPA.STANDIN-" + (++orders).ToString("D4");
            string json = JsonSerializer.Serialize(new Dictionary<string, object> {
                { "orderId", orderId }, { "packageName", Application.bundleIdentifier }, { "productId", product.definition.storeSpecificId },
                { "purchaseTime", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() }, { "purchaseState", 0 } });
            string payload = JsonSerializer.Serialize(new Dictionary<string, string> { { "json", json }, { "signature", Sign(json) } });
            return JsonSerializer.Serialize(new Dictionary<string, string> { { "Store", "GooglePlay" }, { "TransactionID", orderId }, { "Payload", payload } });
        }
    }
}
