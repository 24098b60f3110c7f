/*
 * Checks how the splash screen and the main menu start, and what each main-menu button does. Tests
 * call the menu's public methods and read the log lines written for sounds, alerts, the share
 * sheet, the store and opened links, and read private UI fields by name through Field. The store
 * answers unpaid unless a test sets AnswersPaid, so remove-ads and restore are checked on both the
 * unpaid and the paid path.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;
using Xunit;

public class MenuTests : GameTest {
    [Fact]
    public void SplashPadsUnlocksPlaysItsSoundAndLoadsTheMainMenuAfterItsWait() {
        // With three skins, the splash pads the unlock list to the first unlocked and the rest
        // locked; it is still on the splash after 1.8 seconds and on the menu by 2.8.
        GDKSettings.SetTotalPlayers(3);
        Load(Scenes.SplashScreen);
        Assert.Equal(new[] { true, false, false }, SaveData.Instance.isPlayerUnlocked);
        Assert.Contains("Sound: GameSplash", Log);
        Engine.Run(1.8f);
        Assert.Equal("SplashScreen", Engine.ActiveScene);
        Engine.Run(1f);
        Assert.Equal("MainMenu", Engine.ActiveScene);
    }

    [Theory]
    [InlineData(Scenes.SplashScreen, 0)]
    [InlineData(Scenes.SplashScreen, 2)]
    [InlineData(Scenes.SplashScreen, 8)]
    [InlineData(Scenes.PlayerSelection, 0)]
    [InlineData(Scenes.PlayerSelection, 2)]
    [InlineData(Scenes.PlayerSelection, 8)]
    public void UnlockListIsPaddedWithLockedSkinsAndNeverCut(Scenes scene, int saved) {
        GDKSettings.SetTotalPlayers(6);
        SaveData.Instance = new SaveData { isPlayerUnlocked = Enumerable.Repeat(true, saved).ToList() };
        Load(scene);
        // Saved 0 gives six entries with the first true; saved 2 gives two true then four false;
        // saved 8 keeps all eight true. The list is padded to the skin count, never cut, and its
        // first entry is true.
        bool[] expected = Enumerable.Range(0, System.Math.Max(saved, 6)).Select(i => i < System.Math.Max(saved, 1)).ToArray();
        Assert.Equal(expected, SaveData.Instance.isPlayerUnlocked);
    }

    [Fact]
    public void PlayGoesThroughTheLoadingScreenOnceAndSurvivalModeToItsScene() {
        Load(Scenes.MainMenu);
        // Pressing both play buttons at once still loads GamePlay once and keeps level mode, so
        // the second call changes nothing while the first load runs.
        Find<GDK_MainMenu>().PlayLevelsMode();
        Find<GDK_MainMenu>().PlaySurvivalMode();
        Engine.Run(2f);
        Assert.Equal(GameMode.LevelMode, GameManager.Instance.CurrentGameMode);
        Assert.Equal(new[] { "MainMenu", "LoadingScreen", "GamePlay" }, ScenesLoaded());

        Load(Scenes.MainMenu);
        // Survival mode from a fresh menu sets its own mode and ends on GamePlay.
        Find<GDK_MainMenu>().PlaySurvivalMode();
        Engine.Run(2f);
        Assert.Equal(GameMode.SurvivalMode, GameManager.Instance.CurrentGameMode);
        Assert.Equal("GamePlay", Engine.ActiveScene);
    }

    [Fact]
    public void RewardedVideoAddsFiftyToHundredCoinsShownOnTheLabelAndNoVideoHidesTheOffer() {
        Load(Scenes.MainMenu);
        GDK_MainMenu menu = Find<GDK_MainMenu>();
        // The free-coins offer shows while a video is loaded; watching adds 50 to 100 coins, shown
        // on the coin label after one frame.
        Assert.True(Field<GameObject>(menu, "Freecoins").activeSelf);
        menu.ShowRewardedVideo();
        Engine.Frame();
        Assert.InRange(SaveData.Instance.Coins, 50, 100);
        Assert.Equal(SaveData.Instance.Coins.ToString(), Field<Text>(menu, "Coins").text);

        // Reloading the menu with no video loaded hides the offer.
        BrireLio.EasyMonetizer.EasyMonetizer.Instance.RewardedVideoLoaded = false;
        Load(Scenes.MainMenu);
        Assert.False(Field<GameObject>(Find<GDK_MainMenu>(), "Freecoins").activeSelf);
    }

    [Fact]
    public void ShareSendsNameStoreMessageAndLinkThenThanks() {
        Load(Scenes.MainMenu);
        Find<GDK_MainMenu>().ShareGame();
        // The share text holds the product name, the store name and a message on separate lines,
        // which the share-sheet log joins with " | " before the link.
        Assert.Contains("Share sheet: Bike Trial - Google Play Store | Ride the hills with me! | " + GDKSettings.GetRateUsURL(), Log);
        // The sheet answers COMPLETED, which brings the thank-you alert.
        Assert.Contains("Alert: Share Successfull: Thank you for sharing our game.", Log);
    }

    [Fact]
    public void SettingsAndExitScreensOpenAndCloseAndExitQuits() {
        Load(Scenes.MainMenu);
        GDK_MainMenu menu = Find<GDK_MainMenu>();
        GameObject settings = Field<GameObject>(menu, "SettingsScreen");
        GameObject exit = Field<GameObject>(menu, "ExitScreen");
        menu.OpenSettingsScreen();
        Assert.True(settings.activeSelf);
        // After settings close, Escape opens the exit screen; closing that leaves both hidden, and
        // only ExitGame asks to quit.
        menu.CloseSettingsScreen();
        Engine.PressKey(KeyCode.Escape);
        Engine.Frame();
        Assert.True(exit.activeSelf);
        menu.CloseExitScreen();
        Assert.False(settings.activeSelf || exit.activeSelf);
        Assert.False(Engine.QuitRequested);
        menu.ExitGame();
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void RateLikeMoreGamesAndPrivacyReachReviewLinksAndConsent() {
        Load(Scenes.MainMenu);
        GDK_MainMenu menu = Find<GDK_MainMenu>();
        menu.RateGame();
        menu.LikeUs();
        menu.OpenMoreGames();
        menu.PrivacyDialogue();
        // Each button is checked by its log line: the review prompt, the Facebook and more-games
        // links from GDKSettings, and the consent dialogue.
        Assert.Contains("Store review prompt opens.", Log);
        Assert.Contains("Opens URL: " + GDKSettings.GetFacebookURL(), Log);
        Assert.Contains("Opens URL: " + GDKSettings.GetMoreFunURL(), Log);
        Assert.Contains("Ad: consent dialogue", Log);
    }

    [Fact]
    public void StoreOpensAndUnpaidRemoveAdsAndRestoreChangeNothingButSaySo() {
        Load(Scenes.MainMenu);
        GDK_MainMenu menu = Find<GDK_MainMenu>();
        menu.openstore();
        // The store screen is a field of GDK_StoreManager, opened from the menu; unpaid,
        // remove-ads fails with an alert and ads stay on, and restore finds nothing but still
        // answers.
        Assert.True(Field<GameObject>(Find<GDK_StoreManager>(), "StoreScreen").activeSelf);
        menu.RemoveAds();
        menu.RestorePurchases();
        Assert.True(GDKSettings.IsAdvertisementsEnabled());
        Assert.Contains(Log, l => l.StartsWith("Alert: Purchase Failed"));
        Assert.Contains(Log, l => l.StartsWith("Alert: Restore Purchases"));
    }

    [Fact]
    public void PaidRemoveAdsStopsEveryAdAndRestoreBringsItBack() {
        Load(Scenes.MainMenu);
        // With the store paying, ads turn off, and after reloading the menu a shown ad writes
        // nothing but the banner being hidden.
        NPBinding.Billing.AnswersPaid = true;
        Find<GDK_MainMenu>().RemoveAds();
        Assert.False(GDKSettings.IsAdvertisementsEnabled());
        Log.Clear();
        Load(Scenes.MainMenu);
        AdsManager.ShowAdvertisement(0, "MainMenu");
        Assert.DoesNotContain(Log, l => l.StartsWith("Ad: ") && l != "Ad: banner hidden");

        // Clearing the flag and restoring brings it back from the store's record of the purchase
        // made above.
        SaveData.Instance.AdsRemoved = false;
        Find<GDK_MainMenu>().RestorePurchases();
        Assert.True(SaveData.Instance.AdsRemoved);
    }

    [Fact]
    public void ResetReturnsToANewGameOnDiskToo() {
        Load(Scenes.MainMenu);
        SaveData.Instance.Coins = 500;
        SaveData.Instance.Level = 4;
        SaveData.Instance.isPlayerUnlocked.AddRange(new[] { true, true });
        // Progress is saved before the reset, so the reload through InitializeGame shows that the
        // reset cleared the saved copy as well as the one in memory.
        GDK_SaveLoad.SaveProgress();
        Find<GDK_MainMenu>().ResetGame();
        SaveData.Instance = null;
        GameManager.Instance.InitializeGame();
        Assert.Equal(0, SaveData.Instance.Coins);
        Assert.Equal(1, SaveData.Instance.Level);
        Assert.Empty(SaveData.Instance.isPlayerUnlocked);
    }

    [Fact]
    public void SaveLoadAndDeleteRoundTrip() {
        // Each field gets a value unlike a new SaveData's, so any field left out of saving or
        // loading makes the compare fail; after the delete, loading gives 0 coins.
        SaveData.Instance = new SaveData { Coins = 7, Level = 3, FrameNo = 1, RimNo = 4, AdsRemoved = true };
        SaveData.Instance.isPlayerUnlocked.AddRange(new[] { true, false });
        GDK_SaveLoad.SaveProgress();
        SaveData.Instance = new SaveData();
        GDK_SaveLoad.LoadProgress();
        SaveData loaded = SaveData.Instance;
        Assert.Equal((7, 3, 1, 4, true), (loaded.Coins, loaded.Level, loaded.FrameNo, loaded.RimNo, loaded.AdsRemoved));
        Assert.Equal(new[] { true, false }, loaded.isPlayerUnlocked);
        GDK_SaveLoad.DeleteProgress();
        SaveData.Instance = new SaveData();
        GDK_SaveLoad.LoadProgress();
        Assert.Equal(0, SaveData.Instance.Coins);
    }
}
