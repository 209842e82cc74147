// Stand-in for the billing kit (Unibiller, PurchasableItem, UnibillState) and the game's
// receipt check service (InAppPurchaseChecking). The store answers unpaid: it is ready on a
// later frame with the game's inventory priced from its own small price list, a restore finds
// no purchases and a purchase ends cancelled. Only a test's own call to PayNextPurchase makes
// the next purchase pay; then it is recorded, a receipt is issued and onPurchaseComplete is
// raised.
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

    /// <summary>The game's product ids, as the game's build hands the kit its inventory (the host sets it).</summary>
    public static IEnumerable<string> Inventory = new string[0];

    /// <summary>The store's price of each product, by the product id's last part.</summary>
    static readonly Dictionary<string, string> prices = new Dictionary<string, string>
    {
        { "tideesh_pack_1", "$0.99" }, { "tideesh_pack_2", "$1.99" }, { "tideesh_pack_3", "$3.99" },
        { "tideesh_pack_4", "$8.99" }, { "tideesh_pack_5", "$17.99" },
        { "tideesheffect_10", "$0.99" }, { "tideesheffect_30", "$2.49" }, { "tideesheffect_75", "$4.99" },
        { "tideesheffect_220", "$12.99" }, { "tideesheffect_550", "$24.99" },
        { "multipack", "$4.99" }, { "combosubscript", "$2.99" }, { "combo_forever", "$9.99" },
        { "infinitypomogator", "$4.99" }, { "fiximaster", "$3.99" },
    };

    public static event Action<UnibillState> onBillerReady;
    public static event Action<PurchasableItem> onPurchaseComplete;
    public static event Action<PurchasableItem> onPurchaseCancelled;
    public static event Action<PurchasableItem> onPurchaseFailed;
    public static event Action<bool> onTransactionsRestored;

    public static void Initialise(List<PurchasableItem> extraItems)
    {
        foreach (var id in Inventory) GetPurchasableItemById(id);
        Engine.OnNextFrame(() => onBillerReady?.Invoke(UnibillState.SUCCESS));
    }

    public static void restoreTransactions()
    {
        Engine.OnNextFrame(() => onTransactionsRestored?.Invoke(true));
    }

    public static PurchasableItem GetPurchasableItemById(string id)
    {
        if (items.TryGetValue(id, out var item)) return item;
        prices.TryGetValue(id.Substring(id.LastIndexOf('.') + 1), out var price);
        return items[id] = new PurchasableItem { Id = id, localizedPriceString = price ?? string.Empty };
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
