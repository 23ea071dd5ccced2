using System;
using Welrinor;

/// <summary>
/// The studio's billing wrapper over the billing client (a stand-in, stubs/UltimateMobile): it lists
/// the in-app products with their prices and gem rewards; the client answers every purchase as not
/// paid, and a paid one would have its gems credited here.
/// </summary>
public class BillingManager : WelrinorSingleton<BillingManager>
{
    /// <summary>
    /// What a product gives.
    /// </summary>
    public class Currency
    {
        public int Gold;

        public Currency(int gold)
        {
            Gold = gold;
        }
    }

    public class Product
    {
        public readonly string id;
        public readonly string price;
        public readonly int gold;
        // Extra gems the product itself already includes, in percent (shown on its hanger).
        public readonly int bonusPercent;

        public Product(string id, string price, int gold, int bonusPercent)
        {
            this.id = id;
            this.price = price;
            this.gold = gold;
            this.bonusPercent = bonusPercent;
        }
    }

    public static readonly Product[] Products =
    {
        new Product("GemSmall", "$0.99", 50, 0),
        new Product("GemMedium", "$4.99", 275, 10),
        new Product("GemLarge", "$9.99", 600, 20),
        new Product("GemHuge", "$19.99", 1300, 30),
        new Product("WelcomePack", "$1.99", 200, 0),
        new Product("LevelUp1", "$0.99", 100, 0),
        new Product("PremiumPack", "$14.99", 1000, 0),
        new Product("ChristmasPack", "$4.99", 500, 0),
    };

    public bool IsReady
    {
        get { return UM_InAppPurchaseManager.Client.IsConnected; }
    }

    string pendingProduct;
    Action<bool> pendingResult;

    /// <summary>
    /// Lists the products with the store and connects to it.
    /// </summary>
    public override void Initialize()
    {
        foreach (Product product in Products)
        {
            if (UM_InAppPurchaseManager.GetProductById(product.id) == null)
            {
                UM_InAppPurchaseManager.InAppProducts.Add(new UM_InAppProduct(product.id, product.price));
            }
        }
        UM_InAppPurchaseManager.Client.OnPurchaseFinished -= OnPurchaseFinished;
        UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFinished;
        if (!UM_InAppPurchaseManager.Client.IsConnected)
        {
            UM_InAppPurchaseManager.Client.Connect();
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        UM_InAppPurchaseManager.Client.OnPurchaseFinished -= OnPurchaseFinished;
    }

    public static Product GetProduct(string productId)
    {
        return Array.Find(Products, p => p.id == productId);
    }

    public Currency GetOrigRewardNumber(string productId)
    {
        Product product = GetProduct(productId);
        return new Currency(product != null ? product.gold : 0);
    }

    /// <summary>
    /// The gems a purchase gives now: with the running IAP sale added unless withoutSale.
    /// </summary>
    public Currency GetRewardNumber(string productId, bool withoutSale)
    {
        int gold = GetOrigRewardNumber(productId).Gold;
        int sale = withoutSale ? 0 : SaleManager.Instance.GetIAPSale();
        return new Currency(gold * (100 + sale) / 100);
    }

    public int GetDiscountPercentage(string productId, bool withoutSale)
    {
        Product product = GetProduct(productId);
        int bonus = product != null ? product.bonusPercent : 0;
        return withoutSale ? bonus : bonus + SaleManager.Instance.GetIAPSale();
    }

    public void Purchase(string productId, string source, Action<bool> onResult = null)
    {
        pendingProduct = productId;
        pendingResult = onResult;
        UM_InAppPurchaseManager.Client.Purchase(productId);
    }

    /// <summary>
    /// A paid purchase credits the product's gems (with any running sale); otherwise nothing is
    /// credited. The player is told either way.
    /// </summary>
    void OnPurchaseFinished(UM_PurchaseResult result)
    {
        string productId = result.product.id;
        bool paid = result.isSuccess && GetProduct(productId) != null;
        if (paid)
        {
            WelrinorSingleton<ItemManager>.Instance.AddGems(GetRewardNumber(productId, false).Gold, ReasonLabel.Purchased);
            WelrinorSingletonSafe<WelrinorToast>.Instance.Show("Purchase complete");
        }
        else
        {
            WelrinorSingletonSafe<WelrinorToast>.Instance.Show("Purchase failed: not paid");
        }
        Action<bool> callback = productId == pendingProduct ? pendingResult : null;
        pendingProduct = null;
        pendingResult = null;
        if (callback != null)
        {
            callback(paid);
        }
    }
}
