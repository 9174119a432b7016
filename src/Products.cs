/// <summary>
/// The shop's products; ProductsManager turns a name into the store id by '_' to '.'.
/// </summary>
public enum Products
{
    id_small_set,
    id_middle_pack,
    id_big_pack
}
