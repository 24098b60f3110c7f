using System.Collections.Generic;
using UnityEngine;
using VoxelBusters.NativePlugins;

/// <summary>
/// Buys and restores in-app products through the store. Product 0 removes the ads; any other
/// product is a skin of the PlayerSelection scene.
/// </summary>
public class GDK_InAppController {
    private static GDK_InAppController instance;

    public static GDK_InAppController Instance {
        get {
            if (instance == null) {
                instance = new GDK_InAppController();
            }
            return instance;
        }
    }

    /// <summary>
    /// Method to buy a product by its index in the store.
    /// </summary>
    public void BuyInAppProduct(int index) {
        NPBinding.Billing.BuyProduct(index, PurchaseFinished);
    }

    /// <summary>
    /// Method to ask the store for earlier purchases.
    /// </summary>
    public void RestorePurchases() {
        NPBinding.Billing.RestorePurchases(RestoreFinished);
    }

    private void PurchaseFinished(int index, bool paid) {
        if (!paid) {
            NPBinding.UI.ShowAlertDialogWithSingleButton("Purchase Failed", " The purchase was not completed.", "Ok", null);
        } else if (index == 0) {
            RemoveAds();
        } else {
            GameObject.FindObjectOfType<GDK_PlayerSelection>().PlayerPurchased();
        }
    }

    private void RestoreFinished(List<int> products) {
        if (products.Contains(0)) {
            RemoveAds();
        } else {
            NPBinding.UI.ShowAlertDialogWithSingleButton("Restore Purchases", " No purchase to restore.", "Ok", null);
        }
    }

    private void RemoveAds() {
        SaveData.Instance.AdsRemoved = true;
        GDK_SaveLoad.SaveProgress();
        AdsManager.HideBanner();
    }
}
