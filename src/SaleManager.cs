using Welrinor;

/// <summary>
/// Holds the running in-app sale: the extra gems, in percent, that purchases give (0: no sale).
/// </summary>
public class SaleManager : WelrinorSingleton<SaleManager>
{
    public int iapSalePercent;

    public int GetIAPSale()
    {
        return iapSalePercent;
    }
}
