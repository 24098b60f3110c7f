/// <summary>
/// How a skin is unlocked.
/// </summary>
public enum ItemPurchaseTypes {
    None,
    LevelBased,
    VirtualItem,
    CurrencyItem
}
