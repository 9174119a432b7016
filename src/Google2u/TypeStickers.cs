namespace Google2u
{
  /// <summary>
  /// The pack types; the numbers match StickerType.
  /// </summary>
  public sealed class TypeStickers
  {
    public enum rowIds
    {
      Id_Free = 1,
      Id_Common,
      Id_Uncommon,
      Id_Rare
    }
  }
}
