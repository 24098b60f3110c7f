using UnityEngine;

/// <summary>
/// Store of the main menu. Its screen holds the remove-ads and restore buttons that GDK_MainMenu
/// serves.
/// </summary>
public class GDK_StoreManager : MonoBehaviour {
    [SerializeField] private GameObject StoreScreen; //UI Store Screen.

    /// <summary>
    /// Method to show the store screen. The flag is not read.
    /// </summary>
    public void OpenStore(bool fromGamePlay) {
        StoreScreen.SetActive(true);
    }
}
