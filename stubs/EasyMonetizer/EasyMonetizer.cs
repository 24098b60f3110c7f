// Stand-in for the EasyMonetizer ad plugin. No ad network is reached: each ad shown is a log line,
// and a rewarded video counts as watched as soon as it is shown.
using System;
using UnityEngine;

namespace BrireLio.EasyMonetizer {
    public class EasyMonetizer {
        public static EasyMonetizer Instance { get; } = new EasyMonetizer();

        public static event Action OnRewardedVideoCompleted;

        /// <summary>True unless a test says that no video is loaded.</summary>
        public bool RewardedVideoLoaded { get; set; } = true;

        public bool IsRewardedVideoAvailable(int index = 0) {
            return RewardedVideoLoaded;
        }

        public void ShowRewardedVideoAd(int index = 0) {
            if (!RewardedVideoLoaded) {
                Debug.Log("Ad: no rewarded video is loaded");
                return;
            }
            Debug.Log("Ad: rewarded video " + index + " watched");
            OnRewardedVideoCompleted?.Invoke();
        }

        public void ShowConsentDialogue() {
            Debug.Log("Ad: consent dialogue");
        }

        public void ShowIcon() {
            Debug.Log("Ad: icon");
        }

        public void ShowBanner(int index) {
            Debug.Log("Ad: banner " + index);
        }

        public void HideBanner() {
            Debug.Log("Ad: banner hidden");
        }

        public void ShowInterstitial(int sequenceId, string sceneName) {
            Debug.Log("Ad: interstitial " + sequenceId + " in " + sceneName);
        }

        public void TrackEvent(string eventName) {
            Debug.Log("Ad event: " + eventName);
        }
    }
}
