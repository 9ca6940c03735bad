/*
 * Checks buying in the shop with gold and with a rewarded video, and the notice shown when money
 * is short. Purchases go through scene.Run("buy ...") with offer keys that also index scene.shop.
 * Results are read from CharParameters_Kostil.inst.Money, scene.inventory and the Notification
 * label.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ShopTests
{
    [Fact]
    public void BuyingForGoldTakesThePriceAndGivesTheItemOnce()
    {
        var scene = Play.NewScene();
        // 100 − 50 for aid leaves 50; energy's 30 then leaves 20.
        CharParameters_Kostil.inst.Money = 100;
        scene.Run("buy aid");
        Assert.Equal(50, CharParameters_Kostil.inst.Money);
        Assert.Equal(1, scene.inventory.AidKit);
        Assert.Equal("You got a medical aid", Play.Shown("Notification"));
        // A bought offer's button is hidden and disabled, and its check mark is shown.
        Assert.False(scene.shop["aid"].gameObject.activeSelf);
        Assert.False(scene.shop["aid"].interactable);
        Assert.True(GameObject.Find("aidCheck").activeSelf);

        scene.Run("buy energy");
        Assert.Equal(20, CharParameters_Kostil.inst.Money);
        Assert.Equal(1, scene.inventory.EnergyDrink);
    }

    [Fact]
    public void ShortMoneyShowsANoticeForItsSecondsAndChangesNothing()
    {
        var scene = Play.NewScene();
        // 40 is below aid's price of 50.
        CharParameters_Kostil.inst.Money = 40;
        scene.Run("buy aid");
        Assert.Equal(40, CharParameters_Kostil.inst.Money);
        Assert.Equal(0, scene.inventory.AidKit);
        Assert.True(scene.shop["aid"].gameObject.activeSelf);
        Assert.Equal("Not enough money", Play.Shown("Notification"));

        // The seconds are unscaled, so they run out while the game is paused too.
        Time.timeScale = 0;
        // The notice lasts 3 s: it is still shown at 2.9 s and gone at 3.0 s.
        scene.Wait(2.9f);
        Assert.NotNull(Play.Shown("Notification"));
        scene.Wait(0.1f);
        Assert.Null(Play.Shown("Notification"));
    }

    [Fact]
    public void AWatchedVideoGivesTheItemForNoGoldAndIsReported()
    {
        var scene = Play.NewScene();
        CharParameters_Kostil.inst.Money = 100;
        var log = new StringWriter();
        var console = Console.Out;
        // Console output is captured to check what the video purchase reports.
        Console.SetOut(log);
        try
        {
            scene.Run("buy energyvideo");
        }
        finally
        {
            // Console is restored in finally so that a failing purchase does not leave it
            // redirected for later tests.
            Console.SetOut(console);
        }
        // The video purchase costs no gold.
        Assert.Equal(100, CharParameters_Kostil.inst.Money);
        Assert.Equal(1, scene.inventory.EnergyDrink);
        Assert.Contains("Rewarded video shown", log.ToString());
        Assert.Contains("RV_QUEST_Get_enegry_drink", log.ToString());
        Assert.Contains("ShowRewardedVideo", log.ToString());
        Assert.Equal("You got an energy drink", Play.Shown("Notification"));
        Assert.False(scene.shop["energyvideo"].gameObject.activeSelf);
    }
}
