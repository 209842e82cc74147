// Stand-in for the billing kit (Unibiller, PurchasableItem, UnibillState) and the game's
// receipt check service (InAppPurchaseChecking). The store answers unpaid: it is ready on a
// later frame, a restore finds no purchases and a purchase ends cancelled. Only a test's own
// call to PayNextPurchase makes the next purchase pay; then it is recorded, a receipt is issued
// and onPurchaseComplete is raised.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum UnibillState { SUCCESS, SUCCESS_WITH_ERRORS, CRITICAL_ERROR }

public class PurchasableItem
{
    public string Id;
    public string receipt;
    public string localizedPriceString = string.Empty;
    public bool AvailableToPurchase = true;
}

public static class Unibiller
{
    static readonly Dictionary<string, PurchasableItem> items = new Dictionary<string, PurchasableItem>();
    static readonly Dictionary<string, int> purchases = new Dictionary<string, int>();
    internal static readonly HashSet<string> issuedReceipts = new HashSet<string>();
    static bool payNext;

    public static event Action<UnibillState> onBillerReady;
    public static event Action<PurchasableItem> onPurchaseComplete;
    public static event Action<PurchasableItem> onPurchaseCancelled;
    public static event Action<PurchasableItem> onPurchaseFailed;
    public static event Action<bool> onTransactionsRestored;

    public static void Initialise(List<PurchasableItem> extraItems)
    {
        Engine.OnNextFrame(() => onBillerReady?.Invoke(UnibillState.SUCCESS));
    }

    public static void restoreTransactions()
    {
        Engine.OnNextFrame(() => onTransactionsRestored?.Invoke(true));
    }

    public static PurchasableItem GetPurchasableItemById(string id)
    {
        if (!items.TryGetValue(id, out var item)) items[id] = item = new PurchasableItem { Id = id };
        return item;
    }

    public static PurchasableItem[] AllPurchasableItems { get { return items.Values.ToArray(); } }

    public static int GetPurchaseCount(string id) { return purchases.TryGetValue(id, out var n) ? n : 0; }

    /// <summary>Test use only: the next purchase is paid.</summary>
    public static void PayNextPurchase() { payNext = true; }

    public static void initiatePurchase(string id, string payload)
    {
        var item = GetPurchasableItemById(id);
        bool paid = payNext;
        payNext = false;
        Debug.Log("store: purchase of " + id + (paid ? " paid" : " not paid"));
        Engine.OnNextFrame(() =>
        {
            if (!paid)
            {
                onPurchaseCancelled?.Invoke(item);
                return;
            }
            purchases[id] = GetPurchaseCount(id) + 1;
            item.receipt = Guid.NewGuid().ToString("N");
            issuedReceipts.Add(item.receipt);
            onPurchaseComplete?.Invoke(item);
        });
    }

    /// <summary>Forgets every purchase, as a new install does.</summary>
    public static void Reset()
    {
        items.Clear();
        purchases.Clear();
        payNext = false;
    }
}

/// <summary>The receipt check: accepts only a receipt the store stand-in issued for a paid purchase.</summary>
public static class InAppPurchaseChecking
{
    public static void CheckReceipt(string receipt, Action onSuccess, Action<string> onFail)
    {
        if (receipt != null && Unibiller.issuedReceipts.Contains(receipt)) onSuccess();
        else onFail("error_wrong_hash");
    }
}
