// Stand-in for Ultimate Mobile's in-app product: its id and the store's price text.
public class UM_InAppProduct
{
    public readonly string id;

    public UM_InAppProduct(string id, string localizedPrice)
    {
        this.id = id;
        LocalizedPrice = localizedPrice;
    }

    public string LocalizedPrice { get; }
}
