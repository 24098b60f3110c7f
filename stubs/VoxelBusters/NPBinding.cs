// Stand-in for the VoxelBusters native plugins (alerts, share sheet, rate prompt, app store).
// What a device would show is one line through Debug.Log. The store answers unpaid: only a test's
// own call may set AnswersPaid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace VoxelBusters.NativePlugins {
    public class ShareSheet {
        public string Text { get; set; }
        public string URL { get; set; }
    }

    public enum eShareResult {
        CLOSED,
        COMPLETED
    }

    public delegate void SharingCompletion(eShareResult result);

    public delegate void AlertDialogCompletion(string buttonPressed);

    public static class NPBinding {
        public static UIBinding UI { get; } = new UIBinding();
        public static SharingBinding Sharing { get; } = new SharingBinding();
        public static UtilityBinding Utility { get; } = new UtilityBinding();
        public static BillingBinding Billing { get; } = new BillingBinding();
    }

    public class UIBinding {
        // Anchors a popover on a tablet; this host shows no popover, so there is nothing to anchor.
        public void SetPopoverPointAtLastTouchPosition() {
        }

        public void ShowAlertDialogWithSingleButton(string title, string message, string button, AlertDialogCompletion onCompletion) {
            Debug.Log("Alert: " + title + ": " + message.Trim());
            onCompletion?.Invoke(button);
        }
    }

    public class SharingBinding {
        /// <summary>Shows the sheet and answers a finished share.</summary>
        public void ShowView(ShareSheet sheet, SharingCompletion onCompletion) {
            Debug.Log("Share sheet: " + sheet.Text.Replace("\n", " | ") + " | " + sheet.URL);
            onCompletion(eShareResult.COMPLETED);
        }
    }

    public class UtilityBinding {
        public RateMyAppBinding RateMyApp { get; } = new RateMyAppBinding();
    }

    public class RateMyAppBinding {
        public void AskForReviewNow() {
            Debug.Log("Store review prompt opens.");
        }
    }

    public class BillingBinding {
        private readonly List<int> purchased = new List<int>();

        /// <summary>False: every purchase fails. Only a test's own call sets it.</summary>
        public bool AnswersPaid { get; set; }

        public void BuyProduct(int productIndex, Action<int, bool> onFinished) {
            Debug.Log("Store: buy product " + productIndex + (AnswersPaid ? ": paid" : ": not paid"));
            if (AnswersPaid) {
                purchased.Add(productIndex);
            }
            onFinished(productIndex, AnswersPaid);
        }

        public void RestorePurchases(Action<List<int>> onFinished) {
            Debug.Log("Store: restore finds " + purchased.Count + " purchase(s)");
            onFinished(new List<int>(purchased));
        }

        /// <summary>For a test: forgets the purchases and answers unpaid again.</summary>
        public void Clear() {
            purchased.Clear();
            AnswersPaid = false;
        }
    }
}
