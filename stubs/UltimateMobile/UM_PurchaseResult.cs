// Stand-in for Ultimate Mobile's purchase result: which product, and whether it was paid.
public class UM_PurchaseResult
{
    public readonly UM_InAppProduct product;
    public readonly bool isSuccess;

    public UM_PurchaseResult(UM_InAppProduct product, bool isSuccess)
    {
        this.product = product;
        this.isSuccess = isSuccess;
    }
}
