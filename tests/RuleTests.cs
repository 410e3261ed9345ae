/*
 * Checks the rules the features rest on: the order in which burger slots accept items, where
 * dragging is allowed, grill capacity, when finish popups come, when the tray timer runs, and how
 * unlocking and NextLevel treat their bounds. Some tests play through commands; others set
 * GrillManager fields directly and call CheckForFinish or NextLevel.
 */
using System;
using UnityEngine;
using Xunit;
using AllTypes = GrillManager.AllTypes;

// The rules that the features rest on.
public class RuleTests : GameTest
{
    [Fact]
    public void BurgerSlots_NeededSlotBlocksLaterOnes_WrongItemRefused()
    {
        Level1();
        OrderItemInfo[] slots = GM.CurrentTray.Burger;
        // Before the bun, cheese and lettuce fit no slot, so both are refused.
        Do("click Bowl_Cheese", "drop Tray", "click Bowl_Lettuce", "drop Tray");
        Assert.All(slots, s => Assert.False(s.Added));
        // With the bun in, cheese is still refused because slot 1, the burger, must come before
        // slot 2.
        Do("click Bowl_Buns", "drop Tray", "click Bowl_Cheese", "drop Tray");
        Assert.True(slots[0].Added);
        Assert.False(slots[2].Added);
        // Slot 2 stays empty, yet the bun top lands in slot 3 and the tray ends disabled.
        Do("click Bowl_Raw_Product", "drop Grill", "wait 5.1", "click Spot1_Burger", "drop Tray", "click Bowl_Bun_Top", "drop Tray");
        Assert.True(slots[3].Added);
        Assert.False(slots[2].Added);
        Assert.False(GM.CurrentTray.enabled);
    }

    [Fact]
    public void DragCopy_OnlyInItsCameraPosition()
    {
        // In camera position 2 only side-order bowls such as fries can be dragged. In position 1,
        // fries cannot be dragged.
        Do("button HidePOP_Start false", "button SwitchCameraPosition 2", "click Bowl_Buns");
        Assert.Equal(AllTypes.None, GM.DraggingObjectID);
        Do("click Bowl_Fries");
        Assert.Equal(AllTypes.Fries, GM.DraggingObjectID);
        Do("drop Bowl_Fries", "button SwitchCameraPosition 1", "click Bowl_Fries");
        Assert.Equal(AllTypes.None, GM.DraggingObjectID);
    }

    [Fact]
    public void FullGrill_RefusesTheFourthItem()
    {
        Level1();
        // The grill holds three items, and the fourth drop prints the full-grill message instead.
        for (int i = 0; i < 4; i++)
        {
            Do("click Bowl_Raw_Product", "drop Grill");
        }
        Assert.Contains("Grill is full!", Said());
        Assert.Equal(3, GM.ItemsOnGrill_Burger);
    }

    [Fact]
    public void FinishPopup_AfterAFailedTrayIsTheSecond_ThenEverySecondTray()
    {
        Do("button HidePOP_Start false", "wait 4");
        ServeAndWait();
        ServeAndWait();
        // The third tray is left to fail, so the popup is POP_Finish_2. After it, one more served
        // tray brings nothing and the next brings POP_Finish, with TraysFinished at 5.
        Do("wait 31", "wait 1.5");
        Assert.True(GM.POP_Finish_2.activeSelf);
        Assert.False(GM.POP_Finish.activeSelf);
        Do("button HidePOP_Finish_2", "wait 3");
        ServeAndWait();
        Assert.False(GM.POP_Finish.activeSelf);
        Serve();
        Do("wait 1.5");
        Assert.True(GM.POP_Finish.activeSelf);
        Assert.Equal(5, PlayerPrefs.GetInt("TraysFinished"));
    }

    [Fact]
    public void TrayTimer_StandsStillUnderAPopup_AndIsAbsentInLevelMode()
    {
        Do("button HidePOP_Start false", "wait 4", "button ShowPOP_Quit");
        // A popup freezes TrayTimer through 40 seconds, and closing it lets the timer grow again.
        float fill = GM.TrayTimer;
        Do("wait 40");
        Assert.Equal(fill, GM.TrayTimer);
        Do("button HidePOP_Quit", "wait 1");
        Assert.True(GM.TrayTimer > fill);

        // In level mode the timer stays hidden and 40 seconds fail nothing.
        Do("button CloseButton", "button HidePOP_Start true", "button SelectLevel 1", "wait 40");
        Assert.False(GM.TrayTimerGO.activeSelf);
        Assert.False(GM.LastMenuFailed);
        Assert.True(GM.CurrentTray.TrayInPlace);
    }

    [Fact]
    public void LevelUnlock_NeverGoesDown()
    {
        // At dish 2 CheckForFinish reports a finish yet keeps a stored unlock of 6. Dish 1 of
        // level 2 is not a finish.
        GM.LevelMode = true;
        GM.CurrentDish = 2;
        PlayerPrefs.SetInt("Game_LevelsUnlocked", 6);
        Assert.True(GM.CheckForFinish());
        Assert.Equal(6, PlayerPrefs.GetInt("Game_LevelsUnlocked"));
        GM.CurrentLevel = 3;
        GM.CurrentDish = 3;
        GM.CheckForFinish();
        Assert.Equal(6, PlayerPrefs.GetInt("Game_LevelsUnlocked"));
        GM.CurrentLevel = 2;
        GM.CurrentDish = 1;
        Assert.False(GM.CheckForFinish());
    }

    [Fact]
    public void NextLevel_LastLevelRepeats()
    {
        // Past the last level, NextLevel stays on it and starts again at dish 0.
        GM.LevelMode = true;
        GM.CurrentLevel = GM.Levels.Length - 1;
        GM.CurrentDish = 3;
        GM.NextLevel();
        Assert.Equal(GM.Levels.Length - 1, GM.CurrentLevel);
        Assert.Equal(0, GM.CurrentDish);
    }

    [Fact]
    public void CloseButton_ResetsCustomersAndTheFinishCount()
    {
        Do("button HidePOP_Start false", "wait 4");
        ServeAndWait();
        ServeAndWait();
        // Close resets the finish count, so after the restart the popup waits for the new run's
        // second served tray.
        Do("button CloseButton", "button HidePOP_Start false", "wait 4");
        Assert.True(GM.CurrentTray.TrayInPlace);
        ServeAndWait();
        Assert.False(GM.POP_Finish.activeSelf);
        Serve();
        Do("wait 1.5");
        Assert.True(GM.POP_Finish.activeSelf);
    }
}
