using UnityEngine;

/// <summary>
/// Holds the session's state across scenes and ends a round through the scene's GameHandler.
/// </summary>
public class GameManager {
    private static GameManager instance;

    public static GameManager Instance {
        get {
            if (instance == null) {
                instance = new GameManager();
            }
            return instance;
        }
    }

    #region Variables
    public Scenes SessionStartScene; //Scene the session was started from.
    public bool FirstLaunch = true; //True until the first main menu clears it.
    public GameMode CurrentGameMode; //Mode chosen in the main menu.
    public Scenes NextSceneToLoad; //Scene the loading screen loads.
    public GameState CurrentGameState; //State of the round being played.
    public int Tries; //Rounds started since the last interstitial.
    public int CurrentLevel; //Level being played.
    #endregion

    /// <summary>
    /// Method to create the progress and load it from disk, once.
    /// </summary>
    public void InitializeGame() {
        if (SaveData.Instance == null) {
            SaveData.Instance = new SaveData();
            GDK_SaveLoad.LoadProgress();
        }
    }

    /// <summary>
    /// Method to collect garbage before a level starts.
    /// </summary>
    public void InitializeGC() {
        System.GC.Collect();
    }

    public bool IsSFXControllerAvailable() {
        return GDK_SFXController.Instance != null;
    }

    public void PauseTimer() {
        CurrentGameState = GameState.GamePaused;
    }

    public void ResumeTimer() {
        CurrentGameState = GameState.None;
    }

    /// <summary>
    /// Method to lose the round. The number is not read.
    /// </summary>
    public void GameLoose(int reason = 0) {
        GetGameHandler().GameOver();
    }

    /// <summary>
    /// Method to win the round.
    /// </summary>
    public void ObjectiveComplete() {
        GetGameHandler().GameComplete();
    }

    private GameHandler GetGameHandler() {
        return GameObject.FindGameObjectWithTag("GameController").GetComponent<GameHandler>();
    }
}
