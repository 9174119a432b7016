using Google2u;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class RareSticker : MonoBehaviour {

    // ID that stores Parse class column for RareStickers
    public Stickers.rowIds StickerID;

    public SkeletonGraphic Item;
    // for modifying scale from Rarestickerprefab for customScale variation
    public Vector3 ScaleForContainer = Vector3.one;
}
