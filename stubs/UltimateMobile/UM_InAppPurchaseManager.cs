// Stand-in for Ultimate Mobile's in-app purchases (billing service): lists the products registered with their prices; every purchase answers not paid.
using System.Collections.Generic;

public static class UM_InAppPurchaseManager
{
    public static UM_InAppClient Client { get; private set; } = new UM_InAppClient();

    // The store's product list, as the plugin settings would hold it.
    public static readonly List<UM_InAppProduct> InAppProducts = new List<UM_InAppProduct>();

    public static UM_InAppProduct GetProductById(string id) => InAppProducts.Find(p => p.id == id);
}
