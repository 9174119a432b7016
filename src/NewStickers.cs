/*
 * Shows the new-sticker reveal. Init turns on only the top and bottom pack art that match the pack
 * type. SetSticker places a sticker in a numbered slot and tints that slot's particle effect by
 * rarity, and StickersOut plays the exit animation.
 */
using UnityEngine;

public class NewStickers : MonoBehaviour
{
    [SerializeField]
    private GameObject FreeTopPacket;
    [SerializeField]
    private GameObject CommonTopPacket;
    [SerializeField]
    private GameObject UncommonTopPacket;
    [SerializeField]
    private GameObject RareTopPacket;

    [SerializeField]
    private GameObject FreeDownPacket;
    [SerializeField]
    private GameObject CommonDownPacket;
    [SerializeField]
    private GameObject UncommonDownPacket;
    [SerializeField]
    private GameObject RareDownPacket;

    [SerializeField]
    private Animator animator;
    /// <summary>
    /// placesForStickers and particlesForPlaces are paired by index, and SetSticker reads both with
    /// the same place.
    /// </summary>
    [SerializeField]
    private Transform[] placesForStickers;
    [SerializeField]
    private ParticleSystem[] particlesForPlaces;

    [SerializeField]
    private Color UncommonColor;
    [SerializeField]
    private Color RareColor;

    public void Init(Google2u.TypeStickers.rowIds type)
    {
        FreeTopPacket.SetActive(type == Google2u.TypeStickers.rowIds.Id_Free);
        CommonTopPacket.SetActive(type == Google2u.TypeStickers.rowIds.Id_Common);
        UncommonTopPacket.SetActive(type == Google2u.TypeStickers.rowIds.Id_Uncommon);
        RareTopPacket.SetActive(type == Google2u.TypeStickers.rowIds.Id_Rare);

        FreeDownPacket.SetActive(type == Google2u.TypeStickers.rowIds.Id_Free);
        CommonDownPacket.SetActive(type == Google2u.TypeStickers.rowIds.Id_Common);
        UncommonDownPacket.SetActive(type == Google2u.TypeStickers.rowIds.Id_Uncommon);
        RareDownPacket.SetActive(type == Google2u.TypeStickers.rowIds.Id_Rare);
    }

    public void SetSticker(Transform sticker, int place, string type)
    {
        // A place past the last slot is ignored; the bound comes from placesForStickers.
        if (place > placesForStickers.Length - 1)
            return;
        sticker.SetParent(placesForStickers[place]);
        // Common stickers get no particles, and any other type turns them on.
        particlesForPlaces[place].gameObject.SetActive(!type.Equals(GameManager.TYPE_COMMON));
        // Only uncommon and rare set a start color; any other non-common type keeps the color the
        // particle system already has.
        if (type.Equals(GameManager.TYPE_UNCOMMON))
        {
            // The main module is a handle whose setters write to the particle system itself, so
            // assigning through the local variable takes effect.
            var settings = particlesForPlaces[place].main;
            settings.startColor = UncommonColor;
        }
        else if (type.Equals(GameManager.TYPE_RARE))
        {
             var settings = particlesForPlaces[place].main;
            settings.startColor = RareColor;
        }
    }

    public void StickersOut()
    {
        animator.Play("StickersOut");
    }
}
