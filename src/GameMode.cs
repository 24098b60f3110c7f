/// <summary>
/// Mode chosen in the main menu.
/// </summary>
public enum GameMode {
    LevelMode,
    SurvivalMode,
    TimeLimit,
    MovesLimit
}
