// Stand-in for Prime31's Google Play billing plugin, and Google Play's billing service behind it,
// which is not rebuilt. It answers unpaid: a purchase raises purchaseFailedEvent. Only a test's own
// call to GoogleIAB.AnswerPaidForTests makes it raise purchaseSucceededEvent instead; consuming
// that purchase then raises consumePurchaseSucceededEvent. Querying the inventory answers with the
// asked skus and no owned purchases.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase
{
    public string productId;
    public string developerPayload;
}

public static class GoogleIABManager
{
    public static event Action<List<GooglePurchase>, List<string>> queryInventorySucceededEvent;
#pragma warning disable CS0067 // The stand-in's inventory query always answers.
    public static event Action<string> queryInventoryFailedEvent;
#pragma warning restore CS0067
    public static event Action<GooglePurchase> purchaseSucceededEvent;
    public static event Action<string> purchaseFailedEvent;
    public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
    public static event Action<string> consumePurchaseFailedEvent;

    internal static void InventoryAnswered(List<string> skus) { queryInventorySucceededEvent?.Invoke(new List<GooglePurchase>(), skus); }
    internal static void Purchased(GooglePurchase purchase) { purchaseSucceededEvent?.Invoke(purchase); }
    internal static void PurchaseFailed(string error) { purchaseFailedEvent?.Invoke(error); }
    internal static void Consumed(GooglePurchase purchase) { consumePurchaseSucceededEvent?.Invoke(purchase); }
    internal static void ConsumeFailed(string error) { consumePurchaseFailedEvent?.Invoke(error); }
}

public static class GoogleIAB
{
    static bool answersPaid;
    static readonly Dictionary<string, GooglePurchase> owned = new Dictionary<string, GooglePurchase>();

    /// <summary>For a test's own call only: the next purchases are answered as paid.</summary>
    public static void AnswerPaidForTests(bool paid) { answersPaid = paid; }

    public static void init(string publicKey) { Debug.Log("GoogleIAB: billing started"); }

    public static void queryInventory(string[] skus) { GoogleIABManager.InventoryAnswered(new List<string>(skus)); }

    public static void purchaseProduct(string sku, string developerPayload)
    {
        if (!answersPaid)
        {
            Debug.Log("GoogleIAB: " + sku + " not paid");
            GoogleIABManager.PurchaseFailed("Purchase of " + sku + " was not paid");
            return;
        }
        var purchase = new GooglePurchase { productId = sku, developerPayload = developerPayload };
        owned[sku] = purchase;
        GoogleIABManager.Purchased(purchase);
    }

    public static void consumeProduct(string sku)
    {
        if (owned.Remove(sku, out GooglePurchase purchase)) GoogleIABManager.Consumed(purchase);
        else GoogleIABManager.ConsumeFailed(sku + " is not owned");
    }

    internal static void Clear()
    {
        answersPaid = false;
        owned.Clear();
    }
}

namespace Prime31
{
    public class MonoBehaviourGUI : MonoBehaviour { }

    public class IAPProduct
    {
        public string productId;
        public IAPProduct(string productId) { this.productId = productId; }
    }

    public static class Utils
    {
        public static void logObject(object obj)
        {
            if (obj is System.Collections.IEnumerable items && !(obj is string))
                foreach (object item in items) Debug.Log(item is IAPProduct p ? p.productId : item);
            else Debug.Log(obj);
        }
    }
}
