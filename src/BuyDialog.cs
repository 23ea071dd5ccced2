using System;
using UnityEngine;
using Welrinor;

/// <summary>
/// Buys in-app products through billing, optionally after a confirmation dialog, and tells the
/// player when billing or the internet is not available.
/// </summary>
public class BuyDialog : WelrinorSingleton<BuyDialog>
{
    public void BuyItem(string productId, Action onSuccess, Action onFail, bool showDialog = true, string source = "Shop")
    {
        if (ShowEnableBilling())
        {
            return;
        }
        BillingManager.Product product = BillingManager.GetProduct(productId);
        if (!showDialog || product == null)
        {
            Purchase(productId, source, onSuccess, onFail);
            return;
        }
        BillingManager.Currency reward = BillingManager.Instance.GetRewardNumber(productId, false);
        WelrinorSingletonSafe<WelrinorDialog>.Instance.ShowBuy(GetItemIcon(productId), productId, "+" + reward.Gold, product.price, reward)
            .Closed += pressed =>
            {
                // An empty text is the close button.
                if (!string.IsNullOrEmpty(pressed))
                {
                    Purchase(productId, source, onSuccess, onFail);
                }
            };
    }

    void Purchase(string productId, string source, Action onSuccess, Action onFail)
    {
        BillingManager.Instance.Purchase(productId, source, paid =>
        {
            Action done = paid ? onSuccess : onFail;
            if (done != null)
            {
                done();
            }
        });
    }

    public Sprite GetItemIcon(string productId)
    {
        return WelrinorSingletonSafe<SpriteLoader>.Instance.inAppItems.goldIcon;
    }

    /// <summary>
    /// When billing is not ready, says so and returns true.
    /// </summary>
    public bool ShowEnableBilling()
    {
        if (BillingManager.HasInstance && BillingManager.Instance.IsReady)
        {
            return false;
        }
        WelrinorSingletonSafe<WelrinorDialog>.Instance.Show("Purchases are not available right now. Please try again later.", "Billing");
        return true;
    }

    /// <summary>
    /// When offline, says so and returns true.
    /// </summary>
    public bool ShowEnableInternet()
    {
        if (!WelrinorReachability.Instance.IsOffline)
        {
            return false;
        }
        WelrinorSingletonSafe<WelrinorDialog>.Instance.Show("Please connect to the internet and try again.", "No internet");
        return true;
    }
}
