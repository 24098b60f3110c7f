/// <summary>
/// The game's settings.
/// </summary>
public static class GDKSettings {
    #region Variables
    private static float FadeDuration = 0.5f; //Length of time for fade between scenes.
    private static int TotalPlayers = 6; //Skins of the PlayerSelection scene; SetTotalPlayers keeps it in step.

    /// <summary>
    /// Each ad scene has a type, a sequence ID and an on/off status, which AdsManager.ShowAds
    /// receives in that order; PlayerSelection, for example, gives a banner with index 1.
    /// </summary>
    private static AdTypes MainMenuAdType = AdTypes.Interstitial;
    private static int MainMenuSequenceID = 0;
    private static bool MainMenuAdStatus = true;
    private static AdTypes PlayerSelectionAdType = AdTypes.Banner;
    private static int PlayerSelectionSequenceID = 1;
    private static bool PlayerSelectionAdStatus = true;
    private static AdTypes GamePlayAdType = AdTypes.Interstitial;
    private static int GamePlaySequenceID = 2;
    private static bool GamePlayAdStatus = true;

    /// <summary>
    /// A master switch that IsAdvertisementsEnabled combines with the saved remove-ads flag.
    /// </summary>
    private static bool EnableAdvertisements = true;
    private static bool AmazonDevice = false;
    private static string RateUsURL = "https://example.com/rate-us";
    private static string MoreFunURL = "https://example.com/more-games";
    private static string FacebookURL = "https://example.com/like-us";
    private static bool PlayerLock = true;
    #endregion

    public static float GetFadeDuration() {
        return FadeDuration;
    }

    public static int GetTotalPlayers() {
        return TotalPlayers;
    }

    /// <summary>
    /// The count lives only in this static field, so it holds for the rest of the run and is not
    /// saved.
    /// </summary>
    public static void SetTotalPlayers(int totalPlayers) {
        TotalPlayers = totalPlayers;
    }

    public static AdTypes GetCurrentSceneAdType(Scenes scene) {
        // Any scene other than MainMenu and PlayerSelection, including SplashScreen and
        // LoadingScreen, gets the GamePlay values; the two methods below follow the same rule.
        switch (scene) {
            case Scenes.MainMenu:
                return MainMenuAdType;
            case Scenes.PlayerSelection:
                return PlayerSelectionAdType;
            default:
                return GamePlayAdType;
        }
    }

    public static int GetCurrentSceneSequenceID(Scenes scene) {
        switch (scene) {
            case Scenes.MainMenu:
                return MainMenuSequenceID;
            case Scenes.PlayerSelection:
                return PlayerSelectionSequenceID;
            default:
                return GamePlaySequenceID;
        }
    }

    public static bool GetCurrentSceneAdStatus(Scenes scene) {
        switch (scene) {
            case Scenes.MainMenu:
                return MainMenuAdStatus;
            case Scenes.PlayerSelection:
                return PlayerSelectionAdStatus;
            default:
                return GamePlayAdStatus;
        }
    }

    /// <summary>
    /// False once the remove-ads product is bought.
    /// </summary>
    public static bool IsAdvertisementsEnabled() {
        // Reads SaveData.Instance, so the progress must already exist, as
        // GameManager.InitializeGame ensures.
        return EnableAdvertisements && !SaveData.Instance.AdsRemoved;
    }

    public static bool IsAmazonDevice() {
        return AmazonDevice;
    }

    public static string GetRateUsURL() {
        return RateUsURL;
    }

    public static string GetMoreFunURL() {
        return MoreFunURL;
    }

    public static string GetFacebookURL() {
        return FacebookURL;
    }

    public static bool GetPlayerLockStatus() {
        return PlayerLock;
    }
}
