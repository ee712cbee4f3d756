// Stand-in for Soomla Store, which talks to the app store's billing (not rebuilt). It initialises
// with the assets it is given and keeps what is owned (nothing at first, in memory). Billing answers
// every purchase a moment later as unpaid (a failure); only a test's own call to PayNextPurchase
// makes one succeed. Refreshing the inventory (restoring purchases) answers with nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
    public class MarketItem
    {
        public string ProductId;
        public double Price;
    }

    public class PurchaseType { }

    public class PurchaseWithMarket : PurchaseType
    {
        public MarketItem MarketItem;
        public PurchaseWithMarket(string productId, double price) { MarketItem = new MarketItem { ProductId = productId, Price = price }; }
    }

    public class VirtualItem
    {
        public string Name, Description, ItemId;
        public VirtualItem(string name, string description, string itemId) { Name = name; Description = description; ItemId = itemId; }
    }

    public class PurchasableVirtualItem : VirtualItem
    {
        public PurchaseType PurchaseType;
        public PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId) { PurchaseType = purchaseType; }
    }

    public class VirtualGood : PurchasableVirtualItem
    {
        public VirtualGood(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) { }
    }

    public class LifetimeVG : VirtualGood
    {
        public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) { }
    }

    public class VirtualCurrency : VirtualItem
    {
        public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId) { }
    }

    public class VirtualCurrencyPack { }

    public class VirtualCategory { }

    public interface IStoreAssets
    {
        int GetVersion();
        VirtualGood[] GetGoods();
        VirtualCurrency[] GetCurrencies();
        VirtualCurrencyPack[] GetCurrencyPacks();
        VirtualCategory[] GetCategories();
    }

    public static class StoreEvents
    {
        public static Action OnSoomlaStoreInitialized;
        public static Action<PurchasableVirtualItem> OnMarketPurchase;
        public static Action<int> OnUnexpectedStoreError;
        public static Action<List<MarketItem>> OnMarketItemsRefreshFinished;
    }

    public static class SoomlaStore
    {
        static IStoreAssets assets;
        static bool payNext;
        internal static readonly HashSet<string> owned = new HashSet<string>();

        public static bool Initialized { get; private set; }

        public static void Initialize(IStoreAssets storeAssets)
        {
            assets = storeAssets;
            Initialized = true;
            if (StoreEvents.OnSoomlaStoreInitialized != null) StoreEvents.OnSoomlaStoreInitialized();
        }

        /// <summary>Asks billing for what the user owns; this billing has nothing to restore and does not answer.</summary>
        public static void RefreshInventory() { Debug.Log("Soomla: refresh inventory asked; billing restores nothing"); }

        /// <summary>For tests only: billing takes payment for the next purchase.</summary>
        public static void PayNextPurchase() { payNext = true; }

        internal static void Answer(string itemId)
        {
            VirtualGood good = Array.Find(assets.GetGoods(), g => g.ItemId == itemId);
            if (payNext && good != null)
            {
                payNext = false;
                owned.Add(itemId);
                Debug.Log("Soomla: billing paid for " + itemId);
                if (StoreEvents.OnMarketPurchase != null) StoreEvents.OnMarketPurchase(good);
            }
            else
            {
                Debug.Log("Soomla: billing did not take payment for " + itemId);
                if (StoreEvents.OnUnexpectedStoreError != null) StoreEvents.OnUnexpectedStoreError(1);
            }
        }
    }

    public static class StoreInventory
    {
        class Billing : MonoBehaviour
        {
            public IEnumerator AnswerLater(string itemId)
            {
                yield return new WaitForSeconds(1f);
                SoomlaStore.Answer(itemId);
                Destroy(gameObject);
            }
        }

        public static void BuyItem(string itemId)
        {
            Debug.Log("Soomla: buy " + itemId);
            Billing b = new GameObject("SoomlaBilling").AddComponent<Billing>();
            b.StartCoroutine(b.AnswerLater(itemId));
        }

        /// <summary>
        /// The balance is only ever 1 or 0 and is lost between runs. Soomla keeps balances in its
        /// own storage, and they can exceed one.
        /// </summary>
        public static int GetItemBalance(string itemId) { return SoomlaStore.owned.Contains(itemId) ? 1 : 0; }
    }
}
