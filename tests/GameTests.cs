using System.Linq;
using Mirelix;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    Text balance;

    public GameTests()
    {
        Engine.Reset();
    }

    void Frame()
    {
        Engine.RunFrames(0.02f);
    }

    void Menu()
    {
        GameObject slot = new GameObject();
        slot.AddComponent<SlotController>();
        slot.AddComponent<SlotMenuController>().balanceText = balance = new GameObject().AddComponent<Text>();
    }

    [Fact]
    public void SplashLoadsSceneOneAfterFiveSecondsFromSceneZeroAndQuitsElsewhere()
    {
        new GameObject().AddComponent<sciptload>();
        Engine.RunFrames(4.9f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Engine.RunFrames(0.2f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.False(Application.hasQuit);

        new GameObject().AddComponent<sciptload>();
        Engine.RunFrames(5.1f);
        Assert.True(Application.hasQuit);
    }

    AddSnowForce Vehicle()
    {
        GameObject vehicle = new GameObject();
        vehicle.AddComponent<Rigidbody>();
        AddSnowForce snow = vehicle.AddComponent<AddSnowForce>();
        snow.SpeedLimit = 30;
        Frame();
        return snow;
    }

    [Fact]
    public void SnowPushRunsAboutSixteenSecondsOnceSpeedPassedTheLimitAndDropped()
    {
        AddSnowForce snow = Vehicle();
        snow.RefuseThebrake(40);
        snow.RefuseThebrake(3);
        Engine.RunFrames(18);
        float pushed = snow.Rb.velocity.z;
        Engine.RunFrames(1);
        Assert.Equal(pushed, snow.Rb.velocity.z);
        Assert.InRange(pushed, 15.5f * 50, 17 * 50);
    }

    [Fact]
    public void NoSnowPushWhenSkidIsOffOrSpeedNeverPassedTheLimit()
    {
        AddSnowForce off = Vehicle();
        off.SnowSkidActive = false;
        off.RefuseThebrake(40);
        off.RefuseThebrake(3);
        AddSnowForce slow = Vehicle();
        slow.RefuseThebrake(20);
        slow.RefuseThebrake(3);
        Engine.RunFrames(1);
        Assert.Equal(0, off.Rb.velocity.z);
        Assert.Equal(0, slow.Rb.velocity.z);
    }

    FeatureGoofySettingsController Round(int freeGamesPercentage, int creditPercentage)
    {
        Menu();
        FeatureGoofySettingsController window = new GameObject().AddComponent<FeatureGoofySettingsController>();
        window.freeGamesHolesPercentage = freeGamesPercentage;
        window.creditHolesPercentage = creditPercentage;
        window.freeGamesMin = window.freeGamesMax = 2;
        window.creditMin = window.creditMax = 3;
        window.freeGames = new GameObject().AddComponent<Text>();
        window.creditText = new GameObject().AddComponent<Text>();
        window.holeButtons = new HoleButton[20];
        for (int i = 0; i < 20; i++)
        {
            GameObject hole = new GameObject();
            hole.transform.parent = window.transform;
            window.holeButtons[i] = hole.AddComponent<HoleButton>();
            window.holeButtons[i].button = hole.AddComponent<Button>();
            window.holeButtons[i].Gopher = hole.AddComponent<Image>();
            window.holeButtons[i].Gopher.enabled = false;
        }
        Frame();
        return window;
    }

    void Pick(FeatureGoofySettingsController window, int first, int last)
    {
        for (int i = first; i <= last; i++)
            window.holeButtons[i - 1].button.onClick.Invoke();
    }

    bool Pickable(FeatureGoofySettingsController window)
    {
        return window.holeButtons.Any(hole => hole.button.interactable);
    }

    [Fact]
    public void FreeGamesGetTheNinthPickBonusAndGoToTheSlotAfterTheTwentiethPick()
    {
        FeatureGoofySettingsController window = Round(100, 0);
        Pick(window, 1, 8);
        Assert.Equal("16", window.freeGames.text);
        Pick(window, 9, 19);
        Assert.Equal("53", window.freeGames.text);
        Assert.True(window.holeButtons[19].button.interactable);
        Pick(window, 20, 20);
        Assert.False(Pickable(window));
        Engine.RunFrames(1.4f);
        Assert.Equal(0, SlotController.Instance.freeGamesToPlay);
        Engine.RunFrames(0.2f);
        Assert.Equal(55, SlotController.Instance.freeGamesToPlay);
        Assert.False(window.gameObject.activeSelf);
    }

    [Fact]
    public void CreditGetsTheEighteenthPickBonusAndGoesToTheBalance()
    {
        FeatureGoofySettingsController window = Round(0, 100);
        Pick(window, 1, 18);
        Assert.Equal("50054", window.creditText.text);
        Pick(window, 19, 20);
        Engine.RunFrames(1.6f);
        Assert.Equal("50060", balance.text);
        Assert.Equal(15, SlotController.Instance.freeGamesToPlay);
    }

    [Fact]
    public void GopherEndsTheRoundAtOnce()
    {
        FeatureGoofySettingsController window = Round(0, 0);
        Pick(window, 5, 5);
        Assert.True(window.holeButtons[4].Gopher.enabled);
        Assert.False(Pickable(window));
        Engine.RunFrames(1.6f);
        Assert.False(window.gameObject.activeSelf);
        Assert.Equal("0", balance.text);
    }

    [Fact]
    public void ValidateCutsTheCreditShareToWhatFreeGamesLeaveAndGivesTheRestToTheGopher()
    {
        FeatureGoofySettingsController window = Round(70, 50);
        Assert.Equal(30, window.creditHolesPercentage);
        Assert.Equal(0, window.gooferHolesPercentage);
        window = Round(150, 0);
        Assert.Equal(100, window.freeGamesHolesPercentage);
    }

    [Fact]
    public void SoundPanelShowsAfterTheRoundAndItsCloseHandsTheWinningsOn()
    {
        GameObject panel = new GameObject();
        panel.AddComponent<FeatSoundSettngs>();
        FeatureGoofySettingsController window = Round(0, 0);
        Assert.False(panel.activeSelf);
        Pick(window, 1, 1);
        Engine.RunFrames(0.9f);
        Assert.False(panel.activeSelf);
        Engine.RunFrames(0.2f);
        Assert.True(panel.activeSelf);
        Engine.RunFrames(3);
        Assert.True(window.gameObject.activeSelf);
        window.SoundClose_Click();
        Assert.False(panel.activeSelf);
        Engine.RunFrames(1.4f);
        Assert.True(window.gameObject.activeSelf);
        Engine.RunFrames(0.2f);
        Assert.False(window.gameObject.activeSelf);
    }

    Shop_Data_File Shop(bool iap)
    {
        Menu();
        Shop_Data_File shop = new GameObject().AddComponent<Shop_Data_File>();
        shop.ISREQUIREDIAP = iap;
        shop.StartintAmounts = 500;
        shop.ShopPanel = new GameObject();
        shop.CollectButton = new GameObject();
        shop.CreditButton = new GameObject();
        shop.ShopButton = new GameObject();
        Frame();
        return shop;
    }

    [Fact]
    public void ShopStartWithPurchasesCreditsTheStartingAmountOnTheFirstStartOnly()
    {
        Shop_Data_File shop = Shop(true);
        Assert.Equal("500", balance.text);
        Assert.True(shop.ShopButton.activeSelf);
        Assert.False(shop.CollectButton.activeSelf || shop.CreditButton.activeSelf);
        SceneManager.LoadScene(1);
        Shop(true);
        Assert.Equal("500", balance.text);
    }

    [Fact]
    public void ShopStartWithoutPurchasesShowsTheCreditButtonsAndCreditsNothing()
    {
        Shop_Data_File shop = Shop(false);
        Assert.Equal("0", balance.text);
        Assert.False(shop.ShopButton.activeSelf);
        Assert.True(shop.CollectButton.activeSelf && shop.CreditButton.activeSelf);
    }

    [Fact]
    public void ShopPanelOpensAndClosesAndAPurchaseAddsToTheBalance()
    {
        Shop_Data_File shop = Shop(false);
        shop.OpenShopPanel();
        Assert.True(shop.ShopPanel.activeSelf);
        shop.IAPBUTTONAMOUNTSUCESS(200);
        Assert.Equal("200", balance.text);
        shop.BackButtonFromShop();
        Assert.False(shop.ShopPanel.activeSelf);
    }
}
