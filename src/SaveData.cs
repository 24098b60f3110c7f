using System.Collections.Generic;

/// <summary>
/// The player's progress, written to disk by GDK_SaveLoad.
/// </summary>
[System.Serializable]
public class SaveData {
    public static SaveData Instance; //Progress in use. Null until GameManager.InitializeGame.

    public int Coins; //Coins available.
    public int Level = 1; //Newest unlocked level. Level 0 would build an empty track.
    /// <summary>
    /// Starts empty, so a new save holds no flag for any skin.
    /// </summary>
    public List<bool> isPlayerUnlocked = new List<bool>(); //Unlock flag of each skin.
    public int FrameNo; //Selected frame skin.
    public int RimNo; //Selected rim skin.
    public bool AdsRemoved; //Whether the remove-ads product was bought.
}
