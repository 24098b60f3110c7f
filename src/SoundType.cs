/// <summary>
/// Sounds of the game. GDK_SFXController holds one clip per member, in this order.
/// </summary>
public enum SoundType {
    GameSplash,
    MenusMusic,
    ButtonPressed,
    VirtualItemPurchased,
    LevelComplete,
    LevelFailed,
    CountDown
}
