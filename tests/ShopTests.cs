/*
 * Tests for the gem shop, its sale display, the social rewards and the dialog that buys with gems.
 * The constructor replaces the billing client by reflection and then starts the map, so every test
 * begins on the map with a fresh client. Item finds a shop entry by the GameObject named after its
 * product id.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;
using Xunit;

public class ShopTests : World
{
    public ShopTests()
    {
        // The billing client is a static of the plugin: each test gets a new one, as a new process would.
        typeof(UM_InAppPurchaseManager).GetProperty("Client").SetValue(null, new UM_InAppClient());
        // Starts the game on the map that every test begins from.
        StartMap();
    }

    private void StartMap()
    {
        StartGame();
        Assert.True(GameHost.Tap("PlayButton"));
        Host.Run(1f);
        // Confirms that Play reached the map scene.
        Assert.Equal(Constants.Levels.MAP, Host.ActiveSceneIndex);
    }

    private static void Tap(string name)
    {
        // Passes the name as the failure message so a failed tap names its button.
        Assert.True(GameHost.Tap(name), name);
    }

    private static InAppItem Item(string productId)
    {
        return GameObject.Find(productId).GetComponent<InAppItem>();
    }

    [Fact]
    public void ShopListsItemsAndARefusedPurchaseCreditsNothing()
    {
        int gems = ItemManager.Gems;
        Tap("ShopButton");

        Assert.True(ShopUI.Instance.gameObject.activeInHierarchy);
        Assert.Equal("$4.99", Item("GemMedium").price.text);
        Assert.Equal("275", Item("GemMedium").count.text);
        // The fresh client refuses this purchase, so the gem count must not change.
        Tap("GemMedium");

        Assert.Equal(gems, ItemManager.Gems);
    }

    [Fact]
    public void ShopShowsTheItemsGemsWithTheSale()
    {
        // A 50% sale lifts 275 gems to 412.5, shown as 412 without the fraction, with the pre-sale
        // count beside it.
        SaleManager.Instance.iapSalePercent = 50;
        Tap("ShopButton");
        // Five seconds let the shop apply the sale before its items are read.
        Host.Run(5f);

        InAppItem item = Item("GemMedium");
        Assert.Equal("412", item.count.text);
        Assert.Equal("275", item.preSaleCount.text);
        Assert.Equal("+60%", item.hangerDiscount.percentText.Get());
    }

    [Fact]
    public void CollectGrantsThePendingRewardOnceForEachActionAndType()
    {
        int gems = ItemManager.Gems;
        Tap("SocialRewardsButton");
        // Follow leaves a pending reward of 10 gems that Collect pays once; a second Follow must
        // not bring the collect panel back.
        Tap("Follow");
        CollectReward collect = SocialRewardsUI.Instance.GetComponentInChildren<CollectReward>(true);
        Assert.True(collect.gameObject.activeInHierarchy);
        Assert.Equal("10", collect.quantity.Get());

        Tap("CollectButton");
        Assert.Equal(gems + 10, ItemManager.Gems);
        Assert.False(collect.gameObject.activeSelf);
        Tap("Follow");
        Assert.False(collect.gameObject.activeSelf);
        Assert.False(GameHost.Tap("CollectButton"));
        Assert.Equal(gems + 10, ItemManager.Gems);

        // The same action still pays once for the life type: three lives are spent, so after
        // collecting the count is the cap less 3 plus the life reward, and gems are untouched.
        ItemManager.Instance.SpendLife(3);
        SocialRewardsUI.Instance.Show(RewardType.LIFE);
        Host.Run(0.5f);
        Tap("Follow");
        Tap("CollectButton");
        Assert.Equal(ItemManager.CapOfLife - 3 + WelrinorSocialRewarder.LIFE_REWARD, ItemManager.Lifes);
        Assert.Equal(gems + 10, ItemManager.Gems);
    }

    [Fact]
    public void RewardedActionsAreRememberedAcrossStarts()
    {
        Tap("SocialRewardsButton");
        Tap("Follow");
        // Restarting on the same save shows Follow as already rewarded, while Share still offers
        // 10.
        StartMap();
        Tap("SocialRewardsButton");
        Assert.Equal("-", GameObject.Find("Follow").GetComponent<SocialRewardActionButton>().rewardText.Get());
        Assert.Equal("+10", GameObject.Find("Share").GetComponent<SocialRewardActionButton>().rewardText.Get());
    }

    [Fact]
    public void GemPurchaseDialogSpendsGemsOrOpensTheDiamondShop()
    {
        // The dialog is built by hand with the GEAnim it needs, outside any scene.
        GameObject go = new GameObject("BuyDialogUsingGems");
        go.AddComponent<GEAnim>();
        BuyDialogUsingGems dialog = go.AddComponent<BuyDialogUsingGems>();
        bool? result = null;
        dialog.Result = bought => result = bought;
        int gems = ItemManager.Gems;

        // A cost one below the current gems leaves 1 gem after buying; the text 99 shows the start
        // balance is 100.
        dialog.Show("Banner", "Heading", "Description", gems - 1);
        Assert.Equal("99", dialog.cost.text);
        dialog.Purchased();
        Assert.True(result);
        Assert.Equal(1, ItemManager.Gems);

        result = null;
        // A cost of 2 with 1 gem left spends nothing, leaves the result unset and opens the shop.
        dialog.Show("Banner", "Heading", "Description", 2);
        dialog.Purchased();
        Assert.Null(result);
        Assert.Equal(1, ItemManager.Gems);
        Assert.True(ShopUI.Instance.gameObject.activeInHierarchy);
    }
}
