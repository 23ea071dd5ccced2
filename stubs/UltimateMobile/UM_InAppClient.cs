// Stand-in for Ultimate Mobile's billing client (billing service): connects at once and answers purchases at once.
using System;

public class UM_InAppClient
{
    public bool IsConnected { get; private set; }

    public event Action<UM_BillingConnectionResult> OnServiceConnected = delegate { };
    public event Action<UM_PurchaseResult> OnPurchaseFinished = delegate { };

    public void Connect()
    {
        IsConnected = true;
        OnServiceConnected(new UM_BillingConnectionResult());
    }

    // Not paid.
    public void Purchase(string productId)
    {
        UM_InAppProduct product = UM_InAppPurchaseManager.GetProductById(productId) ?? new UM_InAppProduct(productId, "");
        OnPurchaseFinished(new UM_PurchaseResult(product, false));
    }
}
