using Welrinor;

/// <summary>
/// Holds the shop popups and opens the one asked for.
/// </summary>
public class PopupCanvas : WelrinorSingletonSafe<PopupCanvas>
{
    public enum PopupType
    {
        LIFE_SHOP,
        DIAMOND_SHOP
    }

    public BuyLifeUI lifeShop;
    public ShopUI diamondShop;

    /// <summary>
    /// The life shop is awake from the scene's start and hidden until asked for.
    /// </summary>
    void Start()
    {
        lifeShop.gameObject.SetActive(false);
    }

    /// <summary>
    /// source names what opened the popup (the diamond shop keeps it); pivot anchors the life shop.
    /// </summary>
    public void Show(PopupType type, string source = "", WelrinorPivot pivot = WelrinorPivot.None)
    {
        switch (type)
        {
            case PopupType.LIFE_SHOP:
                lifeShop.Show(pivot);
                break;
            case PopupType.DIAMOND_SHOP:
                diamondShop.Show(source);
                break;
        }
    }
}
