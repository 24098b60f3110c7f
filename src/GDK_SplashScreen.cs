using System.Collections;
using Sirenix.OdinInspector;
using UnityEngine;

/// <summary>
/// Splash scene. Prepares saved unlock flags, plays the splash sound, then loads NextScene after
/// WaitTime.
/// </summary>
public class GDK_SplashScreen : MonoBehaviour {
    #region Variables

    [VerticalGroup("SplashScreen", PaddingTop = 5, PaddingBottom = 5)] //Odin Inspector
    [BoxGroup("SplashScreen/Scene Settings")] //Odin Inspector
    [SerializeField] private Scenes NextScene; //Next scene to load
    [BoxGroup("SplashScreen/Scene Settings")] //Odin Inspector
    [SerializeField, Range(1, 10)] private float WaitTime; //How long to wait before loading next scene

    private float FadeDuration = 0.5f; //Length of time for fade between scenes
    #endregion

    /// <summary>
    /// Start method
    /// </summary>
    private void Start() {
        GameManager.Instance.InitializeGame();
        // Pads the unlock list to GDKSettings.GetTotalPlayers(), the count GDK_PlayerSelection
        // stores with SetTotalPlayers.
        InitializePlayers();
        FadeDuration = GDKSettings.GetFadeDuration();
        if (GameManager.Instance.IsSFXControllerAvailable()) {
            GDK_SFXController.Instance.PlaySingleSFX(SoundType.GameSplash);
        }
        StartCoroutine(StartGame());
    }

    /// <summary>
    /// Method to check if all players are unlocked.
    /// </summary>
    private void InitializePlayers() {
        if (SaveData.Instance.isPlayerUnlocked.Count == 0) {
            for (int i = 0; i < GDKSettings.GetTotalPlayers(); i++) {
                if (i == 0) {
                    SaveData.Instance.isPlayerUnlocked.Add(true);
                } else {
                    SaveData.Instance.isPlayerUnlocked.Add(false);
                }
            }
        } else if (SaveData.Instance.isPlayerUnlocked.Count < GDKSettings.GetTotalPlayers()) {
            // Appends only the missing indexes as locked. Existing flags are kept.
            for (int i = 0; i < GDKSettings.GetTotalPlayers(); i++) {
                if (i > SaveData.Instance.isPlayerUnlocked.Count - 1) {
                    SaveData.Instance.isPlayerUnlocked.Add(false);
                }
            }
        }
        GDK_SaveLoad.SaveProgress();
    }

    /// <summary>
    /// Method to wait for wait time and load next scene.
    /// </summary>
    /// <returns></returns>
    private IEnumerator StartGame() {
        // WaitTime is limited to 1 to 10 seconds by its Range attribute, in the inspector only.
        yield return new WaitForSeconds(WaitTime);
        LoadNextScene();
    }

    /// <summary>
    /// Method to load next scene once wait time is over.
    /// </summary>
    private void LoadNextScene() {
        // Marks the session as started from the splash screen.
        GameManager.Instance.SessionStartScene = Scenes.SplashScreen;
        Fader.Instance.FadeIn(FadeDuration).LoadLevel(NextScene.ToString()).FadeOut(FadeDuration);
    }
}
