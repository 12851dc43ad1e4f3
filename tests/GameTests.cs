/*
 * Checks the game's scripts against the stubbed engine, one xUnit fact per behaviour. Every test
 * starts from Engine.Reset, so objects, timers, scene and PlayerPrefs are static state shared by
 * all tests, and test parallelization is turned off. Helpers build the slot scene or a vehicle,
 * then run one frame so that Start runs before the test acts. Time moves only through RunFrames,
 * so each expected delay is checked from both sides: a call shortly before it must not yet show
 * the effect, and a call just after it must.
 */
using Mirelix;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    public GameTests()
    {
        Engine.Reset();
    }

    [Fact]
    public void SplashLoadsSceneOneAfterFiveSecondsFromSceneZeroAndQuitsElsewhere()
    {
        // The object belongs to scene 0, which is the active scene after Reset.
        new GameObject().AddComponent<sciptload>();
        Engine.RunFrames(4.9f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        // The expected switch to scene 1 lies between 4.9 and 5.1 s.
        Engine.RunFrames(0.2f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.False(Application.hasQuit);
        // This one is made while scene 1 is active, where the expected result is Application.Quit.
        new GameObject().AddComponent<sciptload>();
        Engine.RunFrames(5.1f);
        Assert.True(Application.hasQuit);
    }

    AddSnowForce Pushed(float speed)
    {
        AddSnowForce snow = SlotScene.Vehicle();
        Engine.RunFrames(0.02f);
        snow.RefuseThebrake(speed);
        snow.RefuseThebrake(3);
        return snow;
    }

    [Fact]
    public void SnowPushRunsAboutSixteenSecondsOnlyOnceSpeedPassedTheLimit()
    {
        // The three vehicles share the same frames. Only the first one passes SpeedLimit 30 with
        // the skid active.
        AddSnowForce snow = Pushed(40);
        AddSnowForce slow = Pushed(20);
        AddSnowForce off = SlotScene.Vehicle();
        off.SnowSkidActive = false;
        off.RefuseThebrake(40);
        off.RefuseThebrake(3);
        Engine.RunFrames(18);
        float pushed = snow.Rb.velocity.z;
        // A further second with no change shows that the push has ended.
        Engine.RunFrames(1);
        Assert.Equal(pushed, snow.Rb.velocity.z);
        // The bounds are written as seconds times 50, matching about sixteen seconds of push.
        Assert.InRange(pushed, 15.5f * 50, 17 * 50);
        Assert.Equal(0, slow.Rb.velocity.z + off.Rb.velocity.z);
    }

    /// <summary>
    /// Purchases are turned off, unlike the SlotScene default. Because min equals max, each
    /// free-games hole is expected to give exactly 2 and each credit hole exactly 3.
    /// </summary>
    SlotScene Round(int freeGamesPercentage, int creditPercentage, bool withSoundPanel = false)
    {
        SlotScene scene = new SlotScene(withSoundPanel);
        scene.shop.ISREQUIREDIAP = false;
        scene.window.freeGamesHolesPercentage = freeGamesPercentage;
        scene.window.creditHolesPercentage = creditPercentage;
        scene.window.freeGamesMin = scene.window.freeGamesMax = 2;
        scene.window.creditMin = scene.window.creditMax = 3;
        Engine.RunFrames(0.02f);
        return scene;
    }

    /// <summary>
    /// The hole numbers are 1-based and inclusive. Invoking onClick ignores interactable.
    /// </summary>
    void Pick(SlotScene scene, int first, int last)
    {
        for (int i = first; i <= last; i++)
            scene.window.holeButtons[i - 1].button.onClick.Invoke();
    }

    [Fact]
    public void FreeGamesGetTheNinthPickBonusAndGoToTheSlotAfterTheTwentiethPick()
    {
        SlotScene scene = Round(100, 0);
        Pick(scene, 1, 9);
        // 33 is 9 picks times 2 plus a bonus of 15, and 55 below is 20 times 2 plus the same 15.
        Assert.Equal("33", scene.window.freeGames.text);
        Pick(scene, 10, 20);
        Assert.Equal("55", scene.window.freeGames.text);
        // The winnings are expected to reach the slot between 1.4 and 1.6 s after the last pick.
        Engine.RunFrames(1.4f);
        Assert.Equal(0, SlotController.Instance.freeGamesToPlay);
        Engine.RunFrames(0.2f);
        Assert.Equal(55, SlotController.Instance.freeGamesToPlay);
        Assert.False(scene.window.gameObject.activeSelf);
    }

    [Fact]
    public void CreditGetsTheEighteenthPickBonusAndGoesToTheBalance()
    {
        SlotScene scene = Round(0, 100);
        Pick(scene, 1, 17);
        // 17 picks times 3 gives 51, with no bonus yet. 50060 below is 20 times 3 plus a bonus of
        // 50000.
        Assert.Equal("51", scene.window.creditText.text);
        Pick(scene, 18, 20);
        Engine.RunFrames(1.6f);
        Assert.Equal("50060", scene.menu.balanceText.text);
    }

    [Fact]
    public void GopherEndsTheRoundAtOnce()
    {
        // With both shares at 0, every hole is expected to be a gopher.
        SlotScene scene = Round(0, 0);
        Pick(scene, 5, 5);
        Assert.DoesNotContain(scene.window.holeButtons, hole => hole.button.interactable);
        Engine.RunFrames(1.6f);
        Assert.False(scene.window.gameObject.activeSelf);
    }

    [Fact]
    public void ValidateCutsTheCreditShareToWhatFreeGamesLeaveAndGivesTheRestToTheGopher()
    {
        // 70 plus 50 is more than 100, so credit is expected to drop to 100 minus 70, which is 30,
        // leaving 0 for the gopher.
        SlotScene scene = Round(70, 50);
        Assert.Equal(30, scene.window.creditHolesPercentage);
        Assert.Equal(0, scene.window.gooferHolesPercentage);
    }

    [Fact]
    public void SoundPanelShowsAfterTheRoundAndItsCloseHandsTheWinningsOn()
    {
        SlotScene scene = Round(0, 0, true);
        Assert.False(scene.soundPanel.activeSelf);
        Pick(scene, 1, 1);
        // The panel is expected between 0.9 and 1.1 s after the pick. While it shows, the window
        // stays open for as long as it stays.
        Engine.RunFrames(0.9f);
        Assert.False(scene.soundPanel.activeSelf);
        Engine.RunFrames(0.2f);
        Assert.True(scene.soundPanel.activeSelf);
        Engine.RunFrames(3);
        Assert.True(scene.window.gameObject.activeSelf);
        scene.soundClose.onClick.Invoke();
        Assert.False(scene.soundPanel.activeSelf);
        Engine.RunFrames(1.4f);
        Assert.True(scene.window.gameObject.activeSelf);
        Engine.RunFrames(0.2f);
        Assert.False(scene.window.gameObject.activeSelf);
    }

    [Fact]
    public void ShopStartCreditsTheStartingAmountOnlyOnTheFirstStartWithPurchases()
    {
        SlotScene scene = Round(0, 0);
        Assert.Equal(("0", false, true, true), (scene.menu.balanceText.text, scene.shop.ShopButton.activeSelf, scene.shop.CollectButton.activeSelf, scene.shop.CreditButton.activeSelf));
        for (int start = 0; start < 2; start++)
        {
            // The first load removes scene 0's objects. The second, made while scene 1 is active,
            // removes scene 1's objects. PlayerPrefs is kept, so the 1000 shown both times means
            // it was credited once.
            SceneManager.LoadScene(1);
            // The new scene keeps the constructor's ISREQUIREDIAP true.
            scene = new SlotScene(false);
            Engine.RunFrames(0.02f);
            Assert.Equal(("1000", true, false, false), (scene.menu.balanceText.text, scene.shop.ShopButton.activeSelf, scene.shop.CollectButton.activeSelf, scene.shop.CreditButton.activeSelf));
        }
    }

    [Fact]
    public void ShopPanelOpensAndClosesAndAPurchaseAddsToTheBalance()
    {
        SlotScene scene = Round(0, 0);
        scene.shop.OpenShopPanel();
        Assert.True(scene.shop.ShopPanel.activeSelf);
        // The balance starts at 0, so a purchase of 200 shows as "200".
        scene.shop.IAPBUTTONAMOUNTSUCESS(200);
        Assert.Equal("200", scene.menu.balanceText.text);
        scene.shop.BackButtonFromShop();
        Assert.False(scene.shop.ShopPanel.activeSelf);
    }
}
