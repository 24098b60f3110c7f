/// <summary>
/// State of the round being played.
/// </summary>
public enum GameState {
    None,
    GamePaused,
    GameWin,
    GameLoose
}
