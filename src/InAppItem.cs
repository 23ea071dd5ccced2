/*
 * Drives one shop button for a single billing product. On enable it subscribes to the billing
 * connection event and calls Refresh. Refresh shows the product icon, a default buy label, the
 * store's localized price once billing is connected, and the original gold count. It then
 * schedules ShowIAPSale one second later. When a sale is active, ShowIAPSale shows the discount
 * hanger and counts the gold label up from the original amount to the sale amount. A click starts
 * a purchase through BillingManager unless the buy dialog shows its billing prompt first.
 */
using Welrinor;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class InAppItem : WelrinorButtonInteractable
{
    public string productId;
    public TextMeshProUGUI price;
    public TextMeshProUGUI count;
    public TextMeshProUGUI preSaleCount;
    public Image icon;
    public SaleItem hangerDiscount;

    /// <summary>
    /// Id of the pending delayed call to ShowIAPSale. Refresh and OnDisable cancel it, so at most
    /// one such call is ever waiting.
    /// </summary>
    private int? tweenId;


    private void Awake()
    {
        base.Awake();
        time = 7f;
    }

    public void SetBillingId(string id)
    {
        productId = id;
        Refresh();
    }

    #region WelrinorButtonInteractable

    private void OnEnable()
    {
        base.OnEnable();
        // Removing the handler before adding it keeps repeated enables from subscribing
        // BillingInited twice.
        UM_InAppPurchaseManager.Client.OnServiceConnected -= BillingInited;
        UM_InAppPurchaseManager.Client.OnServiceConnected += BillingInited;
        Refresh();
        // The hanger stays hidden until ShowIAPSale finds an active sale.
        hangerDiscount.gameObject.SetActive(false);
    }

    private void OnDisable()
    {
        base.OnDisable();
        UM_InAppPurchaseManager.Client.OnServiceConnected -= BillingInited;

        if (tweenId.HasValue) LeanTween.cancel(tweenId.Value);
    }

    private void BillingInited(UM_BillingConnectionResult res)
    {
        Refresh();
    }

    protected override void OnClick()
    {
        base.OnClick();

        WelrinorLog.Info("Buying item: " + productId);

        // The purchase only goes ahead when ShowEnableBilling returns false.
        if (!BuyDialog.Instance.ShowEnableBilling())
        {
            // Falls back to "Shop" when the shop has no source set, or an empty one.
            string source = "Shop";
            if (!string.IsNullOrEmpty(ShopUI.Instance.ShopSource))
            {
                source = ShopUI.Instance.ShopSource;
            }

            BillingManager.Instance.Purchase(productId, source);
        }
    }

    #endregion


    private void Refresh()
    {
        // Unity's == treats a destroyed object as null, and the billing event can call Refresh
        // after this item has been destroyed.
        if (this == null) return;//avoid crash when switching between scenes

        //Hide for now but prepare methods to show
        preSaleCount.transform.parent.gameObject.SetActive(false);

        // Stays as the buy label unless the store returns a non-empty localized price below.
        price.text = TextStrings.Get(Google2u.Localization.rowIds.ID_BUY);

        icon.sprite = BuyDialog.Instance.GetItemIcon(productId);
        if (UM_InAppPurchaseManager.Client.IsConnected)
        {
            var uIPProd = UM_InAppPurchaseManager.GetProductById(productId);
            if (uIPProd != null)
            {
                if (!string.IsNullOrEmpty(uIPProd.LocalizedPrice))
                {
                    price.text = uIPProd.LocalizedPrice;
                }
            }
        }

        if (BillingManager.HasInstance && count != null)
        {
            // Shows the pre-sale gold amount; ShowIAPSale later animates it up to the sale amount.
            count.text = BillingManager.Instance.GetOrigRewardNumber(productId).Gold.ToString();
        }

        if (tweenId.HasValue)
        {
            LeanTween.cancel(tweenId.Value);
        }

        // Uses unscaled time, so the sale display still appears while the game's time scale is
        // zero.
        tweenId = LeanTween.delayedCall(1f, ShowIAPSale).setUseEstimatedTime(true).id;
    }

    private void ActivateHangers()
    {
        if (hangerDiscount != null)
        {
            hangerDiscount.SetSale(BillingManager.Instance.GetDiscountPercentage(productId, true));
        }
    }

    public void ShowIAPSale()
    {
        // The call has fired, so there is nothing left for Refresh or OnDisable to cancel.
        tweenId = null;
        if (this != null && SaleManager.Instance.GetIAPSale() > 0)
        {
            //Show sale icon
            if (hangerDiscount != null)
            {
                hangerDiscount.SetSale(BillingManager.Instance.GetDiscountPercentage(productId, false));
            }

            //Animate base gold count.
            int actaulValue = BillingManager.Instance.GetRewardNumber(productId, false).Gold;
            int prevValue = BillingManager.Instance.GetOrigRewardNumber(productId).Gold;
            preSaleCount.text = prevValue.ToString();
            preSaleCount.transform.parent.gameObject.SetActive(true);
            // The animation length is the gold difference divided by 100, clamped between 1.5 and
            // 4 seconds. For example, 500 to 800 gives 3 s, 500 to 600 gives 1.5 s, and 500 to
            // 2000 gives 4 s.
            float time = Mathf.Min(4, Mathf.Max(1.5f, (actaulValue - prevValue)/100f));
            // Casting to int truncates, so the label steps through whole numbers from prevValue up
            // to actaulValue.
            LeanTween.value(gameObject, (float val) => count.text = ((int)val).ToString() , prevValue, actaulValue, time).setUseEstimatedTime(true);
        }
    }

}
