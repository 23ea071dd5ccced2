using Welrinor;

/// <summary>
/// The diamond shop: its InAppItem children are the products; ShopSource names what opened it.
/// </summary>
public class ShopUI : WelrinorSingletonSafe<ShopUI>
{
    public string ShopSource { get; private set; }

    bool opening;

    /// <summary>
    /// The shop starts hidden unless it is being opened.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        if (!opening)
        {
            gameObject.SetActive(false);
        }
    }

    public void Show(string source)
    {
        ShopSource = source;
        opening = true;
        gameObject.SetActive(true);
    }

    public void Close()
    {
        ShopSource = string.Empty;
        gameObject.SetActive(false);
    }
}
