/*
 * Builds the shop side of the game. Its AddManagers runs in scene 0 and sets up three root
 * canvases that persist: a toast, the gem shop and the social-rewards popup. Its AddToMap adds the
 * two map buttons that open the shop and the rewards popup. AddManagers needs the SpriteLoader
 * made by the preloader and a PopupCanvas. Lives, which comes before Shop in Scenes.Features,
 * finds or makes that PopupCanvas. Each canvas is built inactive, filled, and only then activated,
 * so its component wakes with every child and field in place.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Welrinor;

/// <summary>What the scenes and prefabs hold for issue 12's part of the game.</summary>
public static class Shop
{
    /// <summary>
    /// Each id is both the button's object name and its InAppItem.productId.
    /// </summary>
    private static readonly string[] ShopProducts = { "GemSmall", "GemMedium", "GemLarge", "GemHuge" };
    /// <summary>
    /// Each action names the button, labels it and becomes its actionId.
    /// </summary>
    private static readonly string[] SocialActions = { "Follow", "Share", "Like" };

    /// <summary>Scene 0: the toast, the diamond shop (the PopupCanvas's DIAMOND_SHOP) and the social rewards popup.</summary>
    public static void AddManagers()
    {
        // The SpriteLoader is added by the preloader before Scenes.Each("AddManagers"), so the
        // lookup finds it.
        Object.FindObjectOfType<SpriteLoader>().inAppItems.goldIcon = Resources.Load<Sprite>("Icons/Gem");
        AddToast();
        // Relies on Lives.AddManagers having run earlier in the same Scenes.Each pass, since that
        // is where the PopupCanvas is found or made.
        WelrinorSingletonSafe<PopupCanvas>.Instance.diamondShop = AddShop();
        AddSocialRewards();
    }

    /// <summary>The map's HUD: the gems shop button and the social rewards button.</summary>
    public static void AddToMap(Transform canvas)
    {
        Make.Button("ShopButton", canvas, "+").gameObject.AddComponent<BuyDiamondButton>();
        Make.Button("SocialRewardsButton", canvas, "Free gems", () => SocialRewardsUI.Instance.Show(RewardType.GOLD));
    }

    private static void AddToast()
    {
        GameObject go = Make.Object("Toast", null, false);
        // Order 60 draws the toast above the shop (40) and the rewards popup (41), and below the
        // loading canvases at 90 and 100.
        go.AddComponent<Canvas>().sortingOrder = 60;
        WelrinorToast toast = go.AddComponent<WelrinorToast>();
        toast.panel = Make.Object("Panel", go.transform);
        toast.message = Make.Text("Message", toast.panel.transform).gameObject.AddComponent<WelrinorText>();
        toast.host = Make.Object("Host", toast.panel.transform);
        go.SetActive(true);
    }

    /// <summary>A root canvas; its component's Awake keeps it across scenes and hides it.</summary>
    private static T Popup<T>(string name, int order) where T : Component
    {
        // Inactive so that T's Awake runs only when the caller activates the canvas after adding
        // its content.
        GameObject go = Make.Object(name, null, false);
        go.AddComponent<Canvas>().sortingOrder = order;
        GemsText(go.transform);
        return go.AddComponent<T>();
    }

    /// <summary>The player's gems, as the top bar shows them.</summary>
    private static void GemsText(Transform parent)
    {
        Text gems = Make.Text("Gems", parent);
        // The text starts empty and changes only when GemsChanged fires; unlike Lives.Follow,
        // nothing writes the current count at build time.
        ItemManager.GemsChanged += () => gems.text = "Gems " + ItemManager.Gems;
    }

    private static ShopUI AddShop()
    {
        // Shares order 40 with the PopupCanvas; the rewards popup at 41 draws above it.
        ShopUI shop = Popup<ShopUI>("Shop", 40);
        foreach (string id in ShopProducts)
        {
            Button button = Make.Button(id, shop.transform);
            InAppItem item = button.gameObject.AddComponent<InAppItem>();
            item.productId = id;
            item.price = Make.Add<TextMeshProUGUI>("Price", button.transform);
            item.count = Make.Add<TextMeshProUGUI>("Count", button.transform);
            // The count sits under its own PreSale object, so hiding PreSale hides the count with
            // it.
            item.preSaleCount = Make.Add<TextMeshProUGUI>("PreSaleCount", Make.Object("PreSale", button.transform).transform);
            item.icon = Make.Add<Image>("Icon", button.transform);
            item.hangerDiscount = Make.Add<SaleItem>("Sale", button.transform);
            item.hangerDiscount.percentText = Make.Text("Percent", item.hangerDiscount.transform).gameObject.AddComponent<WelrinorText>();
        }
        Dialogs.CloseButton(shop.transform, text => shop.Close());
        // Activated only after every item and the close button exist.
        shop.gameObject.SetActive(true);
        return shop;
    }

    private static void AddSocialRewards()
    {
        SocialRewardsUI popup = Popup<SocialRewardsUI>("SocialRewards", 41);
        popup.myTweener = popup.gameObject.AddComponent<PlaneTweener>();
        foreach (string action in SocialActions)
        {
            SocialRewardActionButton button = Make.Button(action, popup.transform, action).gameObject.AddComponent<SocialRewardActionButton>();
            button.actionId = action;
            button.rewardText = Make.Text("Reward", button.transform).gameObject.AddComponent<WelrinorText>();
        }
        CollectReward collect = Make.Button("CollectButton", popup.transform, "Collect").gameObject.AddComponent<CollectReward>();
        collect.gameObject.AddComponent<TweenMe>();
        collect.icon = Make.Add<Image>("Icon", collect.transform);
        collect.quantity = Make.Text("Quantity", collect.transform).gameObject.AddComponent<WelrinorText>();
        Dialogs.CloseButton(popup.transform, text => popup.Close());
        popup.gameObject.SetActive(true);
    }
}
