/*
 * Drives the game through the shared Do command runner, one scenario per test, and checks the
 * manager's public state, the log read back through Said, and PlayerPrefs. Tests start either in
 * endless mode ("HidePOP_Start false") or through level selection via Level1. They then advance
 * simulated time with wait commands whose lengths sit just around the game's timings, such as 4.9
 * and 5.1 seconds around a five-second bake. Serve and ServeAndWait fill trays as a player would,
 * and each test gets a fresh scene and prefs file from GameTest.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using AllTypes = GrillManager.AllTypes;
using SecondaryType = GrillManager.SecondaryType;

// One test for each thing the game does, from the start screen on.
public class FeatureTests : GameTest
{
    [Fact]
    public void StartScreen_WaitsPausedForAStartButton()
    {
        // Clicking and waiting on the start screen must not pick anything up or bring a tray: the
        // game stays paused until a start button is pressed.
        Do("click Bowl_Buns", "wait 5");
        Assert.True(GM.POP_Start.activeSelf);
        Assert.True(GM.Paused);
        Assert.Equal(AllTypes.None, GM.DraggingObjectID);
        Assert.False(GM.TrayTimerGO.activeSelf);
        Assert.Null(GM.CurrentTray);
    }

    [Fact]
    public void EndlessMode_CustomerDrivesUpAndARandomTraySlidesIn()
    {
        // The false argument picks endless mode; true, as Level1 uses, opens level selection
        // instead.
        Do("button HidePOP_Start false", "wait 1");
        Assert.False(GM.Paused);
        Assert.Null(GM.CurrentTray);
        // One second in there is still no tray; four seconds in, one has arrived.
        Do("wait 3");
        // Endless mode picks one of seven tray objects, so only the name pattern can be checked.
        Assert.Matches("^Grill_Tray_[1-7]$", GM.CurrentTray.gameObject.name);
        Assert.True(GM.CurrentTray.TrayInPlace);
        // The customer has stopped within 0.1 of z = 0.
        Assert.InRange(GM.CurrentCustomer.transform.position.z, 0f, 0.1f);
    }

    [Fact]
    public void MainCourse_FilledTraySlidesOutAndTheNextCustomerComes()
    {
        // Level 1 begins with tray 1 and follows it with tray 7.
        Level1();
        Tray tray = GM.CurrentTray;
        DriveTroughCustomers first = GM.CurrentCustomer;
        Serve();
        Assert.All(tray.Burger, s => Assert.True(s.Added && s.Object.activeSelf));
        Do("wait 4.5");
        // Unity's overloaded == is true for a destroyed object, so this checks that the served
        // tray was destroyed within 4.5 seconds.
        Assert.True(tray == null);
        Assert.Equal("Grill_Tray_7", GM.CurrentTray.gameObject.name);
        Assert.NotSame(first, GM.CurrentCustomer);
    }

    [Fact]
    public void Grill_BakesRawProductAndGivesItToTheTray()
    {
        Level1();
        // The first raw product goes to the first grill spot, which becomes a burger spot and
        // shows its timer and particles.
        Do("click Bowl_Raw_Product", "drop Grill");
        GrillSpot spot = GM.GrillSpots[0];
        ItemInfo burger = spot.ItemsInSpot[0];
        Assert.Equal(SecondaryType.Burger, spot.CurrentItemType);
        Assert.Equal(1, GM.ItemsOnGrill_Burger);
        Assert.True(spot.GrillSpotTimer.activeSelf && spot.PS.gameObject.activeSelf);
        // The bake takes five seconds: it is not done at 4.9 and is done by 5.1.
        Do("wait 4.9");
        Assert.False(burger.Baked);
        Do("wait 0.2");
        Assert.True(burger.Baked);
        Assert.False(spot.GrillSpotTimer.activeSelf);
        // Picking up a baked burger hides it, and dropping it on the cheese bowl, which does not
        // take it, shows it again.
        Do("click Spot1_Burger");
        Assert.False(burger.gameObject.activeSelf);
        Do("drop Bowl_Cheese");
        Assert.True(burger.gameObject.activeSelf);
        // The bun goes first because slot 0 blocks the burger in slot 1. Once the burger is on the
        // tray, the spot is freed and the grill count drops to 0.
        Do("click Bowl_Buns", "drop Tray", "click Spot1_Burger", "drop Tray");
        Assert.True(GM.CurrentTray.Burger[1].Added);
        Assert.Equal(SecondaryType.None, spot.CurrentItemType);
        Assert.Equal(0, GM.ItemsOnGrill_Burger);
        Assert.False(burger.gameObject.activeSelf);
        // An item reset while still baking stops baking.
        Do("click Bowl_Raw_Product", "drop Grill");
        // Resetting the item mid-bake means the 5.1-second wait must not end with it baked.
        burger.ResetItem();
        Do("wait 5.1");
        Assert.False(burger.Baked);
    }

    [Fact]
    public void SideOrders_FilledInCameraPosition2_ThenViewReturns()
    {
        // Level 2 must be unlocked first. Its side orders are filled with the camera at position
        // 2, which is x = 8.
        PlayerPrefs.SetInt("Game_LevelsUnlocked", 3);
        Do("button HidePOP_Start true", "button SelectLevel 2", "wait 4", "button SwitchCameraPosition 2");
        Tray tray = GM.CurrentTray;
        Assert.Equal(8, Camera.main.transform.position.x);
        Do("click Bowl_Fries", "drop Tray");
        Assert.True(tray.SideOrders[0].Added && tray.SideOrders[0].Object.activeSelf);
        Assert.Equal(2, GM.GCM.CameraPosition);
        // After the soda, the camera is back at position 1 (x = 0) and the tray is still enabled.
        Do("click Bowl_Soda", "drop Tray");
        Assert.Equal(1, GM.GCM.CameraPosition);
        Assert.Equal(0, Camera.main.transform.position.x);
        Assert.True(tray.enabled);
    }

    [Fact]
    public void TrayTimer_FillsOverThirtySecondsThenTheTrayFails()
    {
        // Only endless mode runs the tray timer.
        Do("button HidePOP_Start false", "wait 3.5");
        Tray tray = GM.CurrentTray;
        Do("wait 15");
        // Fifteen of thirty seconds leave the fill near 0.5, and the range allows for when the
        // tray arrived.
        Assert.InRange(GM.TrayTimerGO.transform.Find("FillCircle").GetComponent<Image>().fillAmount, 0.49f, 0.52f);
        Do("wait 15");
        // At thirty seconds the tray is marked failed, and it is destroyed a second later.
        Assert.True(GM.LastMenuFailed);
        Do("wait 1");
        Assert.True(tray == null);
    }

    [Fact]
    public void FinishPopup_OnTheThirdTray_WithAdAndLifetimeCount()
    {
        Do("button HidePOP_Start false", "wait 4");
        // Two served trays bring no popup. The third brings the finish popup, a pause, an
        // interstitial ad request and 3 stored under TraysFinished.
        ServeAndWait();
        ServeAndWait();
        Assert.False(GM.POP_Finish.activeSelf);
        Serve();
        Do("wait 1.5");
        Assert.True(GM.POP_Finish.activeSelf);
        Assert.True(GM.Paused);
        Assert.Contains("Ads: interstitial ad requested", Said());
        Assert.Equal(3, PlayerPrefs.GetInt("TraysFinished"));
        Do("button HidePOP_Finish");
        Assert.False(GM.POP_Finish.activeSelf);
        Assert.False(GM.Paused);
    }

    [Fact]
    public void LevelMode_PlaysTheLevelsDishesThenUnlocksTheNext()
    {
        Do("button HidePOP_Start true");
        Assert.True(GM.LevelSelection.activeSelf);
        Assert.True(GM.Paused);
        // With fresh prefs only level 1 can be chosen, so selecting level 2 leaves the selection
        // screen up.
        Do("button SelectLevel 2");
        Assert.True(GM.LevelSelection.activeSelf);
        Do("button SelectLevel 1", "wait 4");
        Assert.False(GM.LevelSelection.activeSelf);
        Assert.Equal("Grill_Tray_1", GM.CurrentTray.gameObject.name);
        ServeAndWait();
        Assert.Equal("Grill_Tray_7", GM.CurrentTray.gameObject.name);
        // Finishing level 1's two trays stores 3 under Game_LevelsUnlocked and, unlike endless
        // mode, requests no ad.
        Serve();
        Do("wait 1.5");
        Assert.True(GM.POP_Finish_LevelMode.activeSelf);
        Assert.Equal(3, PlayerPrefs.GetInt("Game_LevelsUnlocked"));
        Assert.DoesNotContain("Ads:", Said());
        // NextLevel moves to level 2, which begins with tray 6.
        Do("button NextLevel", "wait 4");
        Assert.Equal(2, GM.CurrentLevel);
        Assert.Equal("Grill_Tray_6", GM.CurrentTray.gameObject.name);
    }

    [Fact]
    public void CloseButton_OpensMoreGamesOnTheStartScreen_ElseGoesBackToIt()
    {
        // On the start screen Close opens the more games popup. During play it tears the run down:
        // tray destroyed, every customer hidden, game paused on the start screen.
        Do("button CloseButton");
        Assert.True(GM.POP_MoreGames.activeSelf);
        Do("button ShowMoregames", "button HidePOP_Start false", "wait 4", "button ShowPOP_Quit");
        Tray tray = GM.CurrentTray;
        Do("button CloseButton");
        Assert.True(GM.POP_Start.activeSelf);
        Assert.False(GM.POP_Quit.activeSelf);
        Assert.True(GM.Paused);
        Assert.True(tray == null);
        Assert.All(GM.Customers, c => Assert.False(c.activeSelf));
    }

    [Fact]
    public void Quit_PopupOpensAndClosesAndQuitGameEndsTheProgram()
    {
        Do("button ShowPOP_Quit");
        Assert.True(GM.POP_Quit.activeSelf && GM.Paused);
        Do("button HidePOP_Quit");
        Assert.False(GM.POP_Quit.activeSelf);
        // Run returns false for QuitGame, which the test reads as the program ending.
        Assert.False(Example.Run("button QuitGame"));
    }

    [Fact]
    public void RateAndMoreGames_HandOnToTheirServices()
    {
        // Both buttons only hand off, and each service prints one line that Said picks up.
        Do("button RateGame", "button ShowMoregames");
        string said = Said();
        Assert.Contains("Rateme: store rating prompt shown", said);
        Assert.Contains("MoreGames: more games panel shown", said);
    }

    [Fact]
    public void Arrows_PointAtWhatTheTrayNeedsNext()
    {
        Level1();
        // Arrows lists the visible arrows: the bun bowl first, then both drop targets while
        // dragging, then the raw product bowl. A baked burger back in spot 1 gets that spot's
        // arrow, and a full tray shows none.
        Assert.Equal("Arrow_Buns", Arrows());
        Do("click Bowl_Buns");
        Assert.Equal("DragArrow_Tray DragArrow_Grill", Arrows());
        Do("drop Tray");
        Assert.Equal("Arrow_Raw_Product", Arrows());
        Do("click Bowl_Raw_Product", "drop Grill", "wait 5.1", "click Spot1_Burger", "drop Bowl_Cheese");
        Assert.Equal("Spot1_Arrow", Arrows());
        Do("click Spot1_Burger", "drop Tray", "click Bowl_Cheese", "drop Tray", "click Bowl_Bun_Top", "drop Tray");
        Assert.Equal("", Arrows());
    }

    [Fact]
    public void Sounds_PlayForClickBakingNewTrayAndFinish()
    {
        Level1();
        // Each step below checks only what was printed since the previous Said call.
        Assert.Contains("sound: new tray", Said());
        Do("click Bowl_Raw_Product");
        Assert.Contains("sound: click", Said());
        Do("drop Grill");
        Assert.Contains("sound: baking", Said());
        Do("wait 5.1");
        Assert.Contains("sound: baking done", Said());
        Do("button ShowPOP_Finish");
        Assert.Contains("sound: finish", Said());
    }

    [Fact]
    public void ScreenFader_FadesOutAtStartAndAroundAPopup()
    {
        ScreenFader fader = UnityEngine.Object.FindObjectOfType<ScreenFader>();
        // The fader starts part-way through a fade-out and is done, with its image disabled, by
        // 0.2 seconds.
        Assert.InRange(fader.Fader.color.a, 0.5f, 0.99f);
        Do("wait 0.2");
        Assert.True(fader.FadingOutDone);
        Assert.False(fader.Fader.enabled);
        // Showing a popup fades in first. The popup appears only once the fade completes, within
        // 0.4 seconds, and then the screen fades out again.
        Do("button HidePOP_Start false", "button ShowPOP_Finish");
        Assert.True(fader.FadingIn);
        Assert.False(GM.POP_Finish.activeSelf);
        Do("wait 0.4");
        Assert.True(GM.POP_Finish.activeSelf);
        Assert.True(fader.FadingOut);
        Do("wait 0.2");
        Assert.False(fader.Fader.enabled);
        // SetAlphaZero cuts a running fade-in short, leaving alpha 0 and the image disabled.
        fader.StartFadeIn();
        Do("wait 0.1");
        fader.SetAlphaZero();
        Assert.Equal(0, fader.Fader.color.a);
        Assert.False(fader.Fader.enabled);
    }

    [Fact]
    public void Analytics_LogsTraySpawnsAndAdsOnlyWithItsObjectInTheScene()
    {
        Do("button HidePOP_Start false", "wait 4");
        Assert.Contains("Analytics: gameplay / Trays / Spawn = 1", Said());
        ScreenFader fader = UnityEngine.Object.FindObjectOfType<ScreenFader>();
        fader.ShowAdvertisement();
        Assert.Contains("Analytics: Ads / Interstitial / Called = 1", Said());
        // Destroy takes effect only at the end of the frame, hence the short wait before the
        // second ad call, which must log nothing.
        UnityEngine.Object.Destroy(GameObject.Find("Analytics"));
        Do("wait 0.02");
        fader.ShowAdvertisement();
        Assert.DoesNotContain("Analytics", Said());
    }

    /// <summary>
    /// Unity reports Euler angles in 0..360; this maps them to -180..180, so 330 becomes -30.
    /// </summary>
    static float Signed(float angle) => angle > 180 ? angle - 360 : angle;

    [Fact]
    public void Motion_RotatorLookAtCameraAndShaker()
    {
        // The play button is sampled 100 times at 0.02 s, two seconds in all, and must swing
        // between 30 and 62 degrees each way.
        Rotator rotator = GM.GAM.Bowls[0].Arrow.GetComponent<Rotator>();
        rotator.RotateX = rotator.RotateY = true;
        Transform shaker = GameObject.Find("PlayButton").transform;
        float low = 0, high = 0;
        for (int i = 0; i < 100; i++)
        {
            Do("wait 0.02");
            low = Math.Min(low, Signed(shaker.eulerAngles.z));
            high = Math.Max(high, Signed(shaker.eulerAngles.z));
        }
        Assert.InRange(low, -62f, -30f);
        Assert.InRange(high, 30f, 62f);

        // With both extra axes on, the rotator turns x, y and z by the same angle. That angle
        // stays within 26 degrees of zero and keeps changing.
        Level1();
        Do("wait 3");
        Vector3 spin = rotator.transform.eulerAngles;
        Assert.Equal(spin.x, spin.y);
        Assert.Equal(spin.x, spin.z);
        Assert.InRange(Math.Abs(Signed(spin.z)), 0f, 26f);
        Do("wait 0.3");
        Assert.NotEqual(spin.z, rotator.transform.eulerAngles.z);

        Transform bubble = GM.CurrentCustomer.transform.Find("Bubble");
        Vector3 toCamera = Camera.main.transform.position - bubble.position;
        // A yaw-only forward is (sin y, 0, cos y), so a negative dot product with the vector to
        // the camera means the bubble's forward points away from it.
        double yaw = bubble.eulerAngles.y * Math.PI / 180;
        Assert.True(Math.Sin(yaw) * toCamera.x + Math.Cos(yaw) * toCamera.z < 0);
    }

    [Fact]
    public void ResetTray_HidesEveryOrderedItem()
    {
        Level1();
        Do("click Bowl_Buns", "drop Tray");
        Assert.True(GM.CurrentTray.Burger[0].Object.activeSelf);
        // ResetTray must hide every burger slot object, not just the one filled.
        GM.CurrentTray.ResetTray();
        Assert.All(GM.CurrentTray.Burger, s => Assert.False(s.Object.activeSelf));
    }
}
