// The shop, from the menu and from the game, on the billing stand-in.
using UnityEngine;
using Xunit;

/// <summary>
/// Checks the shop opened from the menu and from the game: the unpaid and offline answers, the
/// products asked for by every pack, a paid purchase that adds credits and removes ads, and the
/// shop blocking the machine until it is closed. A purchase can be answered as paid through
/// GoogleIAB.AnswerPaidForTests, or finished by calling InAppManager's success method directly.
/// </summary>
public class ShopTests : GameTest
{
    [Fact]
    public void MenuShopAnswersUnpaidAndOfflineAndBackClosesIt()
    {
        Launch();
        Do("wait 1", "click ShopBtn", "click Buy90000Coins");
        Assert.Equal("Purchase not\nSuccessful", Text("ShopMessage"));
        Do("offline", "click Buy230000Coins");
        Assert.Equal("No Inernet \nConnection", Text("ShopMessage"));
        Do("click ShopBack", "wait 1");
        Assert.False(Find("Shop").activeSelf);
        Assert.Equal(50000, GLOBAL.totalCredit);
    }

    [Fact]
    public void EveryPackAsksForTheProductsAndAPurchase()
    {
        Launch();
        Do("wait 1", "click ShopBtn");
        foreach (string pack in new[] { "90000Coins", "230000Coins", "450000CoinsAndRemoveAds", "1150000CoinsAndRemoveAds", "2700000CoinsAndRemoveAds", "6000000CoinsAndRemoveAds" })
            Do("click Buy" + pack);
        // Each SKU in IAPComboUI.androidSkus must have its own not-paid line in the log.
        foreach (string sku in IAPComboUI.androidSkus)
            Assert.Contains("GoogleIAB: " + sku + " not paid", log.ToString());
        // Six pack clicks are expected to give seven product lists, one more than the number of
        // clicks.
        Assert.Equal(7, System.Text.RegularExpressions.Regex.Matches(log.ToString(), "Product list received 2").Count);
    }

    [Fact]
    public void PaidPurchaseCreditsAndRemovesAds()
    {
        Launch();
        Do("wait 1", "click Play", "click ThemesBack", "click ShopBtn");
        GoogleIAB.AnswerPaidForTests(true);
        Do("click Buy450000CoinsAndRemoveAds");
        Assert.Equal("Purchase\nSuccessful", Text("ShopMessage"));
        Assert.Equal(1, Saved("RemoveAds"));
        // The 450000 pack is expected to add both 450000 and 650000 to the starting 50000 credits.
        Assert.Equal(50000 + 450000 + 650000, GLOBAL.totalCredit);
        // Calling the success method directly marks the purchase and is expected to close the
        // shop.
        InAppManager.Instance.moneyPurchasedSuccessfully();
        Assert.Equal("Purchased", Text("PurchasedMark"));
        Assert.False(Find("Shop").activeSelf);
    }

    [Fact]
    public void GameShopCoversTheMachineUntilBackClosesIt()
    {
        StartGame();
        Do("click Buy");
        Assert.NotNull(Text("ShopTitle"));
        // While the shop is open a spin takes no credits; after it closes, a spin takes 1500.
        Do("click Spin");
        Assert.Equal("50000", Text("GameCredits"));
        Do("click ShopBack", "wait 1", "click Spin");
        Assert.Null(Text("ShopTitle"));
        Assert.Equal("48500", Text("GameCredits"));
        Do("wait 4", "click Buy", "key escape", "wait 1");
        Assert.Null(Text("ShopTitle"));
    }

    [Fact]
    public void PurchaseInTheGameResumesAutoSpin()
    {
        StartGame();
        // The shop opens during auto-spin; finishing a purchase is expected to let the bar move
        // again and the remaining auto-spins count down below 4.
        Do("click AutoSpin", "click AutoSpin5", "click Buy", "wait 6");
        float barWithShopOpen = Bar;
        InAppManager.Instance.moneyPurchasedSuccessfully();
        Do("wait 5");
        Assert.True(Bar > barWithShopOpen);
        Assert.True(GLOBAL.autoSpin < 4);
    }
}
