/*
 * Checks how PlayerSelection puts skins on and buys them with coins, with money through the store,
 * or by reaching a level, using the skin numbers listed below. Open sets coins, level and the
 * saved unlock flags before loading, and the scene pads the list to six, so skins not listed start
 * locked. SelectThis handles every skin: an unlocked one is put on the frame or rim material and
 * saved, and a locked one is bought or refused.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;
using Xunit;

/// <summary>
/// The PlayerSelection scene's skins: 0 Red Frame (free), 1 Blue Frame (50 coins), 2 Gold Frame
/// (money, product 1), 3 Chrome Rim (40 coins), 4 Neon Rim (level 3), 5 Carbon Rim (money, product 2).
/// </summary>
public class SelectionTests : GameTest {
    /// <summary>
    /// Unlock flags are given in skin order, so Open(0, 1, true, false, false, true) unlocks skins
    /// 0 and 3.
    /// </summary>
    private static GDK_PlayerSelection Open(int coins, int level, params bool[] unlocked) {
        SaveData.Instance = new SaveData { Coins = coins, Level = level };
        SaveData.Instance.isPlayerUnlocked.AddRange(unlocked);
        Load(Scenes.PlayerSelection);
        return Find<GDK_PlayerSelection>();
    }

    private static GDK_PlayerSelection.PlayerAttributes[] Skins(GDK_PlayerSelection selection) {
        return Field<GDK_PlayerSelection.PlayerAttributes[]>(selection, "Players");
    }

    [Fact]
    public void SelectingAnUnlockedSkinPutsItOnTheMaterialAndSavesIt() {
        // Selecting the rim sets both the rim material and its temporary copy to the same texture
        // and saves RimNo; selecting skin 0 does the same for the frame and FrameNo.
        GDK_PlayerSelection selection = Open(0, 1, true, false, false, true);
        selection.SelectThis(3);
        Assert.Equal("Chrome Rim", selection._rimMat.mainTexture.name);
        Assert.Same(selection._rimMat.mainTexture, selection._TemprimMat.mainTexture);
        Assert.Equal(3, SaveData.Instance.RimNo);
        selection.SelectThis(0);
        Assert.Equal("Red Frame", selection._frameMat.mainTexture.name);
        Assert.Equal(0, SaveData.Instance.FrameNo);
    }

    [Fact]
    public void CoinsBuyAtExactlyThePriceNotBelowAndMoneyUnpaidStaysLockedThenBackGoesToTheMenu() {
        // 50 coins buy Blue Frame at exactly its price of 50, leaving 0, unlocking it, putting it
        // on and hiding its price.
        GDK_PlayerSelection selection = Open(50, 1);
        selection.SelectThis(1);
        Assert.Equal(0, SaveData.Instance.Coins);
        Assert.True(SaveData.Instance.isPlayerUnlocked[1]);
        Assert.Equal("Blue Frame", selection._frameMat.mainTexture.name);
        Assert.Equal(1, SaveData.Instance.FrameNo);
        Assert.Equal("0", Field<GDK_PlayerSelection.Selection_UI>(selection, "SelectionUI").CoinsAmount.text);
        Assert.False(Skins(selection)[1].PriceObject.activeSelf);
        Assert.Contains("Sound: VirtualItemPurchased", Log);

        // With 0 coins, Chrome Rim at 40 is refused with an alert, and the temporary frame
        // material keeps Blue Frame.
        selection.SelectThis(3);
        Assert.False(SaveData.Instance.isPlayerUnlocked[3]);
        Assert.Contains("Alert: Purchase Failed: You need 40 coins to buy this item.", Log);
        Assert.Equal("Blue Frame", selection._TempframeMat.mainTexture.name);

        // Gold Frame asks the store for product 1, which answers unpaid, so the skin stays locked.
        selection.SelectThis(2);
        Assert.False(SaveData.Instance.isPlayerUnlocked[2]);
        Assert.Contains("Store: buy product 1: not paid", Log);

        // Back reaches the menu and starts its music once, and the FrameNo of 1 saved by the
        // purchase comes back through InitializeGame.
        selection.BackButton();
        Engine.Run(1.5f);
        Assert.Equal("MainMenu", Engine.ActiveScene);
        Assert.Single(Log, "Music: MenusMusic (loop)");
        SaveData.Instance = null;
        GameManager.Instance.InitializeGame();
        Assert.Equal(1, SaveData.Instance.FrameNo);
    }

    [Theory]
    [InlineData(2, "Plain Rim")]
    [InlineData(3, "Neon Rim")]
    public void LevelBasedSkinStaysLockedBelowItsLevelAndIsPutOnFromIt(int level, string rim) {
        GDK_PlayerSelection selection = Open(500, level);
        // At level 2 Neon Rim's price stays shown and selecting it leaves Plain Rim on; at level 3
        // the price is hidden and Neon Rim is put on, yet it is not marked unlocked and no coins
        // are spent.
        Assert.Equal(level < 3, Skins(selection)[4].PriceObject.activeSelf);
        selection.SelectThis(4);
        Assert.Equal(rim, selection._rimMat.mainTexture.name);
        Assert.False(SaveData.Instance.isPlayerUnlocked[4]);
        Assert.Equal(500, SaveData.Instance.Coins);
    }

    [Fact]
    public void PaidStoreUnlocksTheSkinBoughtWithMoney() {
        GDK_PlayerSelection selection = Open(0, 1);
        // Set after Open, so the store pays for this purchase: product 2 unlocks Carbon Rim and
        // hides its price.
        NPBinding.Billing.AnswersPaid = true;
        selection.SelectThis(5);
        Assert.True(SaveData.Instance.isPlayerUnlocked[5]);
        Assert.False(Skins(selection)[5].PriceObject.activeSelf);
        Assert.Contains("Store: buy product 2: paid", Log);
    }
}
