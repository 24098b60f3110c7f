/// <summary>
/// Kinds of ad that AdsManager shows for a scene.
/// </summary>
public enum AdTypes {
    Interstitial,
    Banner
}
