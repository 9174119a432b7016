/// <summary>
/// A sticker's rarity, with the numbers of TypeStickers.rowIds.
/// </summary>
public enum StickerType
{
    Common = 2,
    Uncommon = 3,
    Rare = 4
}
