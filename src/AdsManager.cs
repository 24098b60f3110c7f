/*
 * Routes ad requests and analytics events to the EasyMonetizer singleton. Every show and track
 * call first asks GDKSettings.IsAdvertisementsEnabled, which turns false once remove-ads is
 * bought. ShowAds takes the values GDKSettings holds for a scene and chooses a banner or an
 * interstitial.
 */
using BrireLio.EasyMonetizer;

/// <summary>
/// Shows the game's ads through EasyMonetizer. Shows nothing while advertisements are disabled.
/// </summary>
public static class AdsManager {
    public static void ShowIcon() {
        if (GDKSettings.IsAdvertisementsEnabled()) {
            EasyMonetizer.Instance.ShowIcon();
        }
    }

    public static void ShowBanner(int index) {
        if (GDKSettings.IsAdvertisementsEnabled()) {
            EasyMonetizer.Instance.ShowBanner(index);
        }
    }

    public static void HideBanner() {
        // Not gated by the settings, so GDK_InAppController can take the banner down right after
        // ads are removed.
        EasyMonetizer.Instance.HideBanner();
    }

    /// <summary>
    /// Method to show a scene's ad, when its flag is on.
    /// </summary>
    public static void ShowAds(int sequenceID, bool enabled, AdTypes adType, Scenes scene) {
        if (!enabled) {
            return;
        }
        // A banner uses the sequence ID as its index; any other type shows an interstitial tagged
        // with the scene's name.
        if (adType == AdTypes.Banner) {
            ShowBanner(sequenceID);
        } else {
            ShowAdvertisement(sequenceID, scene.ToString());
        }
    }

    public static void ShowAdvertisement(int sequenceID, string sceneName) {
        if (GDKSettings.IsAdvertisementsEnabled()) {
            EasyMonetizer.Instance.ShowInterstitial(sequenceID, sceneName);
        }
    }

    public static void SceneLoadEvent(string sceneName) {
        TrackEvent("scene loaded: " + sceneName);
    }

    public static void LevelCompletedEvent(int level) {
        TrackEvent("level completed: " + level);
    }

    public static void LevelFailedEvent(int level) {
        TrackEvent("level failed: " + level);
    }

    /// <summary>
    /// Events are plain strings, such as "level completed: 3" for LevelCompletedEvent(3).
    /// </summary>
    private static void TrackEvent(string eventName) {
        if (GDKSettings.IsAdvertisementsEnabled()) {
            EasyMonetizer.Instance.TrackEvent(eventName);
        }
    }
}
