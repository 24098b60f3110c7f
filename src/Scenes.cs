/// <summary>
/// The game's scenes. A scene's name is its member's name.
/// </summary>
public enum Scenes {
    SplashScreen,
    MainMenu,
    LoadingScreen,
    PlayerSelection,
    GamePlay
}
