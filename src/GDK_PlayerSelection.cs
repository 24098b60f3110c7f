using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;

/// <summary>
/// Selection screen for frame and rim skins. Buys locked items with coins or in-app purchases,
/// applies the chosen texture to shared materials and saves the choice as FrameNo or RimNo.
/// </summary>
public class GDK_PlayerSelection : MonoBehaviour {
    #region Variables

    [VerticalGroup("PlayerSelection", PaddingTop = 5)] //Odin Inspector
    [BoxGroup("PlayerSelection/Scene Settings")] //Odin Inspector
    [SerializeField] private Scenes PreviousScene; //Scene to load when player go back.
    [BoxGroup("PlayerSelection/Scene Settings")] //Odin Inspector
    [SerializeField] private bool EnableLoadingScreen; //Enable/Disable Loading Scene.

    [VerticalGroup("UI", PaddingTop = 5)] //Odin Inspector
    [FoldoutGroup("UI/UI References")] //Odin Inspector
    [SerializeField] private Selection_UI SelectionUI;

    [System.Serializable]
    public class Selection_UI {
        [Header("Player Attributes")]
        public Text CoinsAmount; //UI Text to display available Coins.

        [Header("UI Buttons")]
        public Button Back; //UI Back Button
    }

    [VerticalGroup("Attributes", PaddingTop = 5)] //Odin Inspector
    [FoldoutGroup("Attributes/Player Attributes")] //Odin Inspector
    [ListDrawerSettings(Expanded = true, ShowIndexLabels = true, DraggableItems = false, ListElementLabelName = "GetPlayerName", ShowPaging = true, NumberOfItemsPerPage = 10)] //OdinInspector
    [SerializeField] private PlayerAttributes[] Players; //Array of Player Atrributes.

    [System.Serializable]
    public class PlayerAttributes {
        [BoxGroup("Player Data")] //Odin Inspector
        public string PlayerName; //Name of the player.
        [BoxGroup("Player Data")] //Odin Inspector
        public GameObject PlayerObject; //Name of the player object.
        /// <summary>
        /// Hidden for unlocked items and shown for locked ones in GetPlayerInfo.
        /// </summary>
        public GameObject PriceObject; //UI object showing the price.
        [BoxGroup("Player Data")] //Odin Inspector
        public bool Frame; //True for a frame skin, false for a rim skin.
        [BoxGroup("Player Data")] //Odin Inspector
        public bool unlocked; //Whether this item is unlocked.
        [BoxGroup("Player Data")] //Odin Inspector
        public Sprite Texture; //Sprite of this item.

        [BoxGroup("Player Purchase Meta")] //Odin Inspector
        public ItemPurchaseTypes PurchaseType; //Type of player to be unlocked.

        [BoxGroup("Player Purchase Meta")] //Odin Inspector
        [ShowIf("VirtualItemBasedUnlock")] //Odin Inspector
        [Tooltip("Price of player in coins.")]
        public int VirtualItemPrice; //Price to be paid when unlocking a player with coins.

        [BoxGroup("Player Purchase Meta")] //Odin Inspector
        [ShowIf("CurrencyBasedUnlock")] //Odin Inspector
        [Tooltip("Price of player in real currency.")]
        public float CurrencyItemPrice;

        [BoxGroup("Player Purchase Meta")] //Odin Inspector
        [ShowIf("CurrencyBasedUnlock")] //Odin Inspector
        [Tooltip("Item index of player in-app in NPSettings.")]
        public int CurrencyItemIndex; //Item index of player in-app in NPSettings.

        [BoxGroup("Player Purchase Meta")] //Odin Inspector
        [ShowIf("LevelBasedUnlock")] //Odin Inspector
        public int LevelRequired; //Level required to unlock this player.

        /// <summary>
        /// Named in ListDrawerSettings.ListElementLabelName, so renaming it breaks the inspector
        /// labels.
        /// </summary>
        public string GetPlayerName() {
            return PlayerName;
        }

        /// <summary>
        /// This and the next two methods are ShowIf targets named by string. Renaming them changes
        /// which price fields the inspector shows.
        /// </summary>
        public bool LevelBasedUnlock() {
            return PurchaseType.Equals(ItemPurchaseTypes.LevelBased);
        }

        public bool VirtualItemBasedUnlock() {
            return PurchaseType.Equals(ItemPurchaseTypes.VirtualItem);
        }

        public bool CurrencyBasedUnlock() {
            return PurchaseType.Equals(ItemPurchaseTypes.CurrencyItem);
        }
    }

    /// <summary>
    /// When false, GetPlayerInfo skips every purchase type check.
    /// </summary>
    private bool LockPlayers; //Toggle to Lock/Unlock Player.

    private bool EnableAd; //Toggle to Enable/Disable ad.

    private int SequenceID; //Sequence of the ad to play.

    private AdTypes AdType; //Variable to minimize the amount of code to write.

    /// <summary>
    /// Index into both Players and SaveData.isPlayerUnlocked. Defaults to 0.
    /// </summary>
    private int currentPlayer; //Current left to load on the scene during UI selection.

    private bool StartLoadNextScene; //Variable to avoid loading next scene more than once. It can happan if player pressed play button 2 times or more.
    private Scenes CurrentScene; //Variable to minimize the amount of code to write.
    public GameObject Rider;
    public Material _frameMat;
    public Material _rimMat;
    /// <summary>
    /// The Temp materials mirror the applied ones. Selecting a locked item resets them to the
    /// applied texture.
    /// </summary>
    public Material _TempframeMat;
    public Material _TemprimMat;
    private float FadeDuration = 0.5f; //Length of time for fade between scenes.
    #endregion

    /// <summary>
    /// Awake method.
    /// </summary>
    private void Awake() {
        GameManager.Instance.InitializeGame();
        InitializeAds();
    }

    /// <summary>
    /// Start method.
    /// </summary>
    private void Start() {
        // InitializePlayers must run before GetPlayerInfo. GetPlayerInfo reads isPlayerUnlocked[i]
        // for every Players entry, and InitializePlayers pads that list to Players.Length.
        InitializeScene();
        InitializePlayers();
        GetPlayerInfo();
        if (GameManager.Instance.IsSFXControllerAvailable()) {
            GDK_SFXController.Instance.PlayMusicLoop(SoundType.MenusMusic);
        }
        AdsManager.SceneLoadEvent(CurrentScene.ToString());
        AdsManager.HideBanner();
    }

    /// <summary>
    /// Method to get state of ad set for this scene.
    /// </summary>
    private void InitializeAds() {
        //Get Ad related settings from GDKSettings for this scene. ---->START
        CurrentScene = Scenes.PlayerSelection;
        AdType = GDKSettings.GetCurrentSceneAdType(CurrentScene);
        SequenceID = GDKSettings.GetCurrentSceneSequenceID(CurrentScene);
        EnableAd = GDKSettings.GetCurrentSceneAdStatus(CurrentScene);
        //Get Ad related settings from GDKSettings for this scene. <----END

        //Call on AdsManager.cs to Show Ad as per the sequence.
        AdsManager.ShowAds(SequenceID, EnableAd, AdType, CurrentScene);
    }

    /// <summary>
    /// Method to check if locking is enabled and unlock all players.
    /// </summary>
    private void InitializePlayers() {
        //Get Total Number of Players from this script and assign to variable in GDKSettings.
        GDKSettings.SetTotalPlayers(Players.Length);

        //Check if player is unlocked and update it in SaveData.
        if (SaveData.Instance.isPlayerUnlocked.Count == 0) {
            // First run: only index 0 is unlocked. For example, 5 items give [true, false, false,
            // false, false].
            for (int i = 0; i < Players.Length; i++) {
                if (i == 0) {
                    SaveData.Instance.isPlayerUnlocked.Add(true);
                } else {
                    SaveData.Instance.isPlayerUnlocked.Add(false);
                }
            }
        } else if (SaveData.Instance.isPlayerUnlocked.Count < Players.Length) {
            // The saved list is shorter than Players when items were added. For example, with 3
            // saved and 5 items, indexes 3 and 4 are appended as locked. A longer list is left as
            // it is.
            for (int i = 0; i < Players.Length; i++) {
                // Count grows with each Add, so every index from the old Count upward is appended
                // exactly once.
                if (i > SaveData.Instance.isPlayerUnlocked.Count - 1) {
                    SaveData.Instance.isPlayerUnlocked.Add(false);
                }
            }
        }
        GDK_SaveLoad.SaveProgress();
    }

    /// <summary>
    /// Method to apply scene settings.
    /// </summary>
    private void InitializeScene() {
        UpdateCoinsAmount();
        FadeDuration = GDKSettings.GetFadeDuration();
        LockPlayers = GDKSettings.GetPlayerLockStatus();

        for (int i = 0; i < Players.Length; i++) {
            // Every item's label gets VirtualItemPrice, whatever its purchase type.
            Players[i].PlayerObject.GetComponentInChildren<Text>().text = Players[i].VirtualItemPrice.ToString();
        }
    }

    /// <summary>
    /// Method to get player info and toggle scenario based on player state.
    /// </summary>
    private void GetPlayerInfo() {
        for (int i = 0; i < Players.Length; i++) {
            if (i == currentPlayer) {
                Players[i].PlayerObject.SetActive(true);
            } else if (i != currentPlayer) {
                Players[i].PlayerObject.SetActive(true);
            }

            // The runtime unlocked flag is re-synced from the save on every call, including after
            // each purchase. A level-based item is unlocked once the saved level reaches its own.
            Players[i].unlocked = SaveData.Instance.isPlayerUnlocked[i] || (Players[i].LevelBasedUnlock() && SaveData.Instance.Level >= Players[i].LevelRequired);
            Players[i].PlayerObject.GetComponent<Image>().sprite = Players[i].Texture;
            if (Players[i].unlocked)
                Players[i].PriceObject.SetActive(false);
            else
                Players[i].PriceObject.SetActive(true);
        }
        //Check if player system is locked.
        if (!LockPlayers) { //If Locked is false, everything is unlocked. No need for any other checks.

        } else if (LockPlayers) { //If Locked is true, check further state of player unlock method.
            if (IsPlayerUnlocked()) { //Check if player is already unlocked and return value to IsPlayerUnlocked method.

            } else if (!IsPlayerUnlocked()) { //If player is not unlocked based on player attribute method.
                switch (Players[currentPlayer].PurchaseType) { //Set Anything to text of BuyButton based on player attribute method.
                    case ItemPurchaseTypes.LevelBased: //Level Based Unlock.
                        break;
                    case ItemPurchaseTypes.VirtualItem: //Virtual Item Based Unlock.
                        Players[currentPlayer].PlayerObject.GetComponentInChildren<Text>().text = Players[currentPlayer].VirtualItemPrice.ToString();
                        break;
                    case ItemPurchaseTypes.CurrencyItem: //Real Time Currency Item Based Unlock.
                        break;
                }
            }
        }

        SetSelectionButtonsState(); //Method to toggle state of next and previous buttons.
    }

    /// <summary>
    /// Method to check if player is unlocked.
    /// </summary>
    /// <returns></returns>
    private bool IsPlayerUnlocked() { //Check if player is unlocked. Made this to expand on.
        // None and unknown types count as unlocked. LevelBased compares the saved level, so Level
        // 4 with LevelRequired 5 is locked. Purchase types use the saved flag.
        switch (Players[currentPlayer].PurchaseType) {
            case ItemPurchaseTypes.None:
                return true;

            case ItemPurchaseTypes.LevelBased: //Level Based Unlock.
                if (SaveData.Instance.Level >= Players[currentPlayer].LevelRequired) {
                    return true;
                } else {
                    return false;
                }

            case ItemPurchaseTypes.VirtualItem: //Virtual Item Based Unlock.
            case ItemPurchaseTypes.CurrencyItem: //Real Time Currency Item Based Unlock.
                return SaveData.Instance.isPlayerUnlocked[currentPlayer];

            default:
                return true;
        }
    }

    /// <summary>
    /// Method to get buttons active based on current player selected for buy, select and playlevel button.
    /// </summary>
    private void SetSelectionButtonsState() {
    }

    /// <summary>
    /// Method extracted from SelectionMenu to simplify UI button.
    /// </summary>
    public void PurchasePlayer(int index) {
        // Only VirtualItem and CurrencyItem act here. The other types fall through to the save and
        // refresh below.
        switch (Players[index].PurchaseType) {
            case ItemPurchaseTypes.VirtualItem: //Virtual Item Based Unlock.
                // Equal is enough. With 200 coins and a price of 200, the buyer is left with 0.
                if (SaveData.Instance.Coins >= Players[index].VirtualItemPrice) {
                    // A coin purchase also applies the skin at once and records it as the current
                    // frame or rim.
                    if (Players[index].Frame) {
                        _frameMat.mainTexture = Players[index].Texture.texture;
                        _TempframeMat.mainTexture = _frameMat.mainTexture;
                        SaveData.Instance.FrameNo = index;
                    } else {
                        _rimMat.mainTexture = Players[index].Texture.texture;
                        _TemprimMat.mainTexture = _rimMat.mainTexture;
                        SaveData.Instance.RimNo = index;
                    }
                    SaveData.Instance.Coins -= Players[index].VirtualItemPrice;
                    SaveData.Instance.isPlayerUnlocked[index] = true;
                    Players[index].unlocked = true;

                    if (GameManager.Instance.IsSFXControllerAvailable()) {
                        GDK_SFXController.Instance.PlaySingleSFX(SoundType.VirtualItemPurchased);
                    }
                    NPBinding.UI.ShowAlertDialogWithSingleButton("Skinned Unlocked", " You have unlocked " + Players[index].PlayerName + ".", "Ok", null);
                } else {
                    NPBinding.UI.ShowAlertDialogWithSingleButton("Purchase Failed", " You need " + Players[index].VirtualItemPrice.ToString() + " coins to buy this item.", "Ok", null);
                }
                break;

            case ItemPurchaseTypes.CurrencyItem: //Real Time Currency Item Based Unlock.
                // Only starts the store purchase. The unlock is applied by PlayerPurchased, which
                // uses currentPlayer, so currentPlayer must still point at this item when that
                // call arrives.
                GDK_InAppController.Instance.BuyInAppProduct(Players[index].CurrencyItemIndex); //Buy Player with real time currency with GDK_InAppController.
                break;
        }

        // Runs for every type, including a coin purchase refused for lack of coins.
        GDK_SaveLoad.SaveProgress();
        UpdateCoinsAmount();
        GetPlayerInfo();
    }

    /// <summary>
    /// Method to apply changes to progress if player is purchased from store.
    /// </summary>
    public void PlayerPurchased() {
        // Uses currentPlayer rather than an index. SelectThis sets it before starting a purchase.
        SaveData.Instance.isPlayerUnlocked[currentPlayer] = true;
        GDK_SaveLoad.SaveProgress();
        GetPlayerInfo();
    }

    /// <summary>
    /// Method to update amount of coins in UI.
    /// </summary>
    private void UpdateCoinsAmount() {
        SelectionUI.CoinsAmount.text = SaveData.Instance.Coins.ToString();
    }

    /// <summary>
    /// An unlocked item is applied and saved as the current frame or rim. A locked item becomes
    /// current, its preview material reverts to the applied texture, and a purchase is attempted.
    /// </summary>
    public void SelectThis(int index) {
        ButtonPressed();
        if (Players[index].unlocked) {
            currentPlayer = index;
            if (Players[index].Frame) {
                _frameMat.mainTexture = Players[index].Texture.texture;
                _TempframeMat.mainTexture = _frameMat.mainTexture;
                SaveData.Instance.FrameNo = index;
            } else {
                _rimMat.mainTexture = Players[index].Texture.texture;
                _TemprimMat.mainTexture = _rimMat.mainTexture;
                SaveData.Instance.RimNo = index;
            }
        } else {
            currentPlayer = index;
            if (Players[index].Frame) {
                _TempframeMat.mainTexture = _frameMat.mainTexture;
            } else {
                _TemprimMat.mainTexture = _rimMat.mainTexture;
            }
            PurchasePlayer(currentPlayer);
        }
    }
    /// <summary>
    /// Method to play button SFX when a button is pressed. Called on button onclick event.
    /// </summary>
    private void ButtonPressed() {
        if (GameManager.Instance.IsSFXControllerAvailable()) {
            GDK_SFXController.Instance.PlaySingleSFX(SoundType.ButtonPressed);
        }
    }

    /// <summary>
    /// Method linked to Back UI Button.
    /// </summary>
    public void BackButton() {
        if (!StartLoadNextScene) { //Check if already trying to load next scene.
            ButtonPressed(); //Invoke ButtonPressed method to play button SFX.
            // Progress is saved before the scene changes, so unlock and selection changes persist.
            GDK_SaveLoad.SaveProgress(); //Save progress of the user.
            StartLoadNextScene = true;
            LoadPreviousScene(); //Invoke LoadPreviousScene method to load appropriate scene.
        }
    }

    /// <summary>
    /// Method to load scene as per settings.
    /// </summary>
    private void LoadPreviousScene() {
        // Level mode returns to PreviousScene. Every other mode returns to MainMenu.
        if (GameManager.Instance.CurrentGameMode.Equals(GameMode.LevelMode)) {
            Fader.Instance.FadeIn(FadeDuration).LoadLevel(PreviousScene.ToString()).FadeOut(FadeDuration);
        } else {
            Fader.Instance.FadeIn(FadeDuration).LoadLevel(Scenes.MainMenu.ToString()).FadeOut(FadeDuration);
        }
    }
}
