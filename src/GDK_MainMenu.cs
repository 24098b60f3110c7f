using BrireLio.EasyMonetizer;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;

/// <summary>
/// Main menu scene. Starts play in level or survival mode, grants coins for rewarded videos,
/// handles share, rate and store links, and toggles the settings and exit screens.
/// </summary>
public class GDK_MainMenu : MonoBehaviour {
    #region Variables

    [VerticalGroup("MainMenu", PaddingTop = 5, PaddingBottom = 5)] //Odin Inspector
    [BoxGroup("MainMenu/Scene Settings")] //Odin Inspector
    [SerializeField] private Scenes NextScene; //Scene to load when player starts gameplay.
    [BoxGroup("MainMenu/Scene Settings")] //Odin Inspector
    [SerializeField] private bool EnableLoadingScreen; //Enable/Disable Loading Scene.
    [BoxGroup("MainMenu/Scene Settings")] //Odin Inspector
    [SerializeField] private bool EnableSurvivalMode; //Enable/Disable Survival Mode for MainMenu.
    [BoxGroup("MainMenu/Scene Settings")] //Odin Inspector
    [ShowIf("EnableSurvivalMode")] //Odin Inspector
    [SerializeField] private Scenes SurvivalModeScene; //Scene to load when player starts gameplay in Survival Mode.

    [BoxGroup("MainMenu/Share Settings")] //Odin Inspector
    [MultiLineProperty(3)] //Odin Inspector
    [SerializeField]
    private string ShareMessage; //Message to be displayed when player shares game.

    [FoldoutGroup("UI References")] //Odin Inspector
    [SerializeField]
    private Text Coins; //UI Text to display available Coins.
    
    [FoldoutGroup("UI References")] //Odin Inspector
    [SerializeField]
    private GameObject Freecoins; //UI object offering free coins for a rewarded video.

    [FoldoutGroup("UI References")] //Odin Inspector
    [SerializeField]
    private GameObject SettingsScreen; //UI Settings Screen - Has SFX and Rate Us button.

    [FoldoutGroup("UI References")] //Odin Inspector
    [SerializeField]
    private GameObject ExitScreen; //UI Exit Screen.

    private bool EnableAd; //Toggle to Enable/Disable ad.

    private int SequenceID; //Sequence of the ad to play.

    private bool StartLoadNextScene; //Variable to avoid loading next scene more than once. It can happan if player pressed play button 2 times or more.
    private AdTypes AdType; //Variable to minimize the amount of code to write.

    private Scenes CurrentScene; //Variable to minimize the amount of code to write.

    private float FadeDuration = 0.5f; //Length of time for fade between scenes.
    #endregion

    /// <summary>
    /// Awake method.
    /// </summary>
    private void Awake() {
        Application.targetFrameRate = 60;
        // Runs before InitializeAds, which reads GameManager.Instance.FirstLaunch.
        GameManager.Instance.InitializeGame();
        InitializeAds();
    }

    private void OnEnable() {
        // The event is reached through the type, so it is static; each subscribe here is paired
        // with the unsubscribe in OnDisable so an inactive or destroyed menu no longer receives
        // rewards.
        EasyMonetizer.OnRewardedVideoCompleted += RewardedVideoCompleted; // Register rewarded ad finished event.
    }

    private void OnDisable() {
        EasyMonetizer.OnRewardedVideoCompleted -= RewardedVideoCompleted; // Un-Register rewarded ad finished event.
    }

    public void ShowRewardedVideo() {
        // Index 0 must match the index checked in Start, or the free coins offer and the ad shown
        // can disagree.
        EasyMonetizer.Instance.ShowRewardedVideoAd(0); // Show a rewarded video ad if available.
    }

    /// <summary>
    /// Event fired when the user completes a rewarded video to grant rewarded coins.
    /// </summary>
    private void RewardedVideoCompleted() {
        // The int overload of Random.Range excludes its upper bound, so 101 is needed for 100 to
        // be possible. The label picks up the new total in LateUpdate.
        SaveData.Instance.Coins += Random.Range(50, 101);// 50-100 coins.
    }
    /// <summary>
    /// Start method.
    /// </summary>
    private void Start() {
        // The free coins offer is shown or hidden only once here. It does not change if a video
        // becomes available later.
        if (EasyMonetizer.Instance.IsRewardedVideoAvailable(0)) {
            Freecoins.SetActive(true);
        } else {
            Freecoins.SetActive(false);
        }

        InitializeScene();
        if (GameManager.Instance.IsSFXControllerAvailable()) {
            GDK_SFXController.Instance.PlayMusicLoop(SoundType.MenusMusic);
        }
        // CurrentScene was already set in Awake by InitializeAds.
        AdsManager.SceneLoadEvent(CurrentScene.ToString());
    }

    /// <summary>
    /// Update method.
    /// </summary>
    private void Update() {
        // On Android the hardware back button arrives as KeyCode.Escape.
        if (Application.platform == RuntimePlatform.Android) {
            if (Input.GetKeyDown(KeyCode.Escape)) {
                OpenExitScreen();
            }
        }
    }

    /// <summary>
    /// LateUpdate method.
    /// </summary>
    private void LateUpdate() {
        // Refreshed every frame, so coins from rewards, purchases or a reset show without an
        // explicit update.
        Coins.text = SaveData.Instance.Coins.ToString();
    }

    /// <summary>
    /// Method to get state of ad set for this scene.
    /// </summary>
    private void InitializeAds() {
        //Get Ad related settings from GDKSettings for this scene. ---->START
        CurrentScene = Scenes.MainMenu;
        AdType = GDKSettings.GetCurrentSceneAdType(CurrentScene);
        SequenceID = GDKSettings.GetCurrentSceneSequenceID(CurrentScene);
        EnableAd = GDKSettings.GetCurrentSceneAdStatus(CurrentScene);
        //Get Ad related settings from GDKSettings for this scene. <----END

        //Show icon if ads are enabled.
        if (GDKSettings.IsAdvertisementsEnabled() && EnableAd) {
            // The icon needs both the global ads switch and this scene's ad status.
            AdsManager.ShowIcon();
        }
        // On first launch the flag is cleared and neither banner nor sequence ad is shown. Later
        // visits show both.
        if (GameManager.Instance.FirstLaunch) {
            GameManager.Instance.FirstLaunch = false;
            return;
        } else {
            //Call on AdsManager.cs to Show Ad as per the sequence.
            AdsManager.ShowBanner(0);
            AdsManager.ShowAds(SequenceID, EnableAd, AdType, CurrentScene);
        }
    }

    /// <summary>
    /// Method to apply scene settings.
    /// </summary>
    private void InitializeScene() {
        // Replaces the 0.5 second default with the configured value.
        FadeDuration = GDKSettings.GetFadeDuration();
        SettingsScreen.SetActive(false);
        ExitScreen.SetActive(false);
    }

    /// <summary>
    /// Method linked in OnClick event of UI Play Button.
    /// </summary>
    public void PlayLevelsMode() {
        // StartLoadNextScene is never reset in this class, so only the first press of either play
        // button loads a scene.
        if (!StartLoadNextScene) {
            ButtonPressed();
            StartLoadNextScene = true;
            GameManager.Instance.SessionStartScene = CurrentScene;
            // LoadNextScene reads CurrentGameMode, so it must be set before the call.
            GameManager.Instance.CurrentGameMode = GameMode.LevelMode;
            LoadNextScene();
        }
    }

    /// <summary>
    /// Method linked in OnClick event of UI Play Button.
    /// </summary>
    public void PlaySurvivalMode() {
        if (!StartLoadNextScene) {
            ButtonPressed();
            StartLoadNextScene = true;
            GameManager.Instance.SessionStartScene = CurrentScene;
            GameManager.Instance.CurrentGameMode = GameMode.SurvivalMode;
            LoadNextScene();
        }
    }

    /// <summary>
    /// Method linked in OnClick event of UI Share Button.
    /// </summary>
    public void ShareGame() {
        // The share text becomes, for example, "<product name> - Google Play Store", a newline,
        // then ShareMessage.
        string Store = string.Empty;
        if (GDKSettings.IsAmazonDevice()) {
            Store = "Amazon AppStore";
        } else {
            Store = "Google Play Store";
        }

		ShareSheet shareSheet = new ShareSheet();
        shareSheet.Text = Application.productName + " - " + Store + "\n" + ShareMessage;
        // The rate us URL also serves as the store link in the share.
        shareSheet.URL = GDKSettings.GetRateUsURL();
       
        // Anchors the share view at the last touch, for platforms that show it as a popover.
        NPBinding.UI.SetPopoverPointAtLastTouchPosition();
		NPBinding.Sharing.ShowView(shareSheet, FinishedSharing);
    }

    /// <summary>
    /// Event triggered when any sharing activty is completed. Cancelled/Successful
    /// </summary>
    /// <param name="_result"></param>
    private void FinishedSharing(eShareResult _result) {
        // Every result other than CLOSED is treated as a completed share.
        if (!_result.Equals(eShareResult.CLOSED)) {
            NPBinding.UI.ShowAlertDialogWithSingleButton("Share Successfull", "Thank you for sharing our game.", "Ok", null);
        }
    }

    /// <summary>
    /// Method linked in OnClick event of UI Settings Button.
    /// </summary>
    public void OpenSettingsScreen() {
        ButtonPressed();
        SettingsScreen.SetActive(true);
    }

    /// <summary>
    /// Method linked in OnClick event of UI Settings Screen Close Button.
    /// </summary>
    public void CloseSettingsScreen() {
        ButtonPressed();
        SettingsScreen.SetActive(false);
    }

    /// <summary>
    /// Method linked in OnClick event of UI Exit Button.
    /// </summary>
    public void OpenExitScreen() {
        ButtonPressed();
        ExitScreen.SetActive(true);
    }

    /// <summary>
    /// Method linked in OnClick event of UI Cancel Button on Exit Screen.
    /// </summary>
    public void CloseExitScreen() {
        ButtonPressed();
        ExitScreen.SetActive(false);
    }

    /// <summary>
    /// Method linked in OnClick event of UI OK button on Exit Screen.
    /// </summary>
    public void ExitGame() {
        // Unity ignores Application.Quit in the editor.
        Application.Quit();
    }

    public void PrivacyDialogue()
    {
        EasyMonetizer.Instance.ShowConsentDialogue();
    }

    /// <summary>
    /// Method linked in OnClick event of UI MoreFun button.
    /// </summary>
    public void OpenMoreGames() {
        ButtonPressed();
        Application.OpenURL(GDKSettings.GetMoreFunURL());
    }

    /// <summary>
    /// Method linked in OnClick event of UI Star/ Rate Us button.
    /// </summary>
    public void RateGame() {
        if (!GDKSettings.IsAmazonDevice()) {
            // Non-Amazon devices get the native review prompt. Amazon devices open the rate us URL
            // instead.
            NPBinding.Utility.RateMyApp.AskForReviewNow();
        } else {
            Application.OpenURL(GDKSettings.GetRateUsURL());
        }
    }

    /// <summary>
    /// Method linked in OnClick event of UI Like Us button.
    /// </summary>
    public void LikeUs() {
        Application.OpenURL(GDKSettings.GetFacebookURL());
    }

    /// <summary>
    /// Method linked in OnClick event of UI Remove Ad in Game Store button.
    /// Check GDKSettings for Index of Item in NPSettings.
    /// </summary>
    public void RemoveAds() {
        ButtonPressed();
        GDK_InAppController.Instance.BuyInAppProduct(0);
    }

    /// <summary>
    /// Method linked in OnClick event of UI Restore Purchases Button. Restore already brought In-App Items.
    /// </summary>
    public void RestorePurchases() {
        ButtonPressed();
        GDK_InAppController.Instance.RestorePurchases();
    }

    /// <summary>
    /// Method is used to delete user progress.
    /// </summary>
    public void ResetGame() {
        // Order matters. Stored progress is deleted before a new SaveData is created and loaded,
        // so the load starts from an empty save.
        SaveData.Instance = null;
        GDK_SaveLoad.DeleteProgress();
        SaveData.Instance = new SaveData();
        GDK_SaveLoad.LoadProgress();
    }

    /// <summary>
    /// Method to call SFX whenever any button is pressed.
    /// </summary>
    private void ButtonPressed() {
        if (GameManager.Instance.IsSFXControllerAvailable()) {
            GDK_SFXController.Instance.PlaySingleSFX(SoundType.ButtonPressed);
        }
    }

    /// <summary>
    /// Method to load scene as per selected game mode type.
    /// </summary>
    private void LoadNextScene() {
        // Starts at NextScene so that any mode other than the two cases still loads the level
        // scene.
        Scenes SceneToLoad = NextScene;
        switch (GameManager.Instance.CurrentGameMode) {
            case GameMode.LevelMode:
                SceneToLoad = NextScene;
                break;
            case GameMode.SurvivalMode:
                SceneToLoad = SurvivalModeScene;
                break;
        }

        if (EnableLoadingScreen) { //Check if Loading Screen is TRUE in Inspector.
            // The loading screen reads NextSceneToLoad, so it must be set before the LoadingScreen
            // scene is loaded.
            GameManager.Instance.NextSceneToLoad = SceneToLoad;
            Fader.Instance.FadeIn(FadeDuration).LoadLevel(Scenes.LoadingScreen.ToString()).FadeOut(FadeDuration);
        } else {
            Fader.Instance.FadeIn(FadeDuration).LoadLevel(SceneToLoad.ToString()).FadeOut(FadeDuration);
        }
    }

    /// <summary>
    /// Method linked in OnClick Event of UI Select Button.
    /// </summary>
    public void LoadPlayerScene() {
        // Has no StartLoadNextScene guard, so repeated presses each start a fade and load.
        Fader.Instance.FadeIn(FadeDuration).LoadLevel(Scenes.PlayerSelection.ToString()).FadeOut(FadeDuration);
    }

    public void openstore()
    {
        // Requires a GDK_StoreManager in the loaded scene. FindObjectOfType returns null when none
        // exists.
        GameObject.FindObjectOfType<GDK_StoreManager>().OpenStore(false);
    }
}
