/*
 * Drives the screen that sends one sticker to the gallery. On enable it clears the code field,
 * disables Save and passes the stickerId set by Init to ParseManager to request a code. GetCode
 * receives that code, records it in StickersGallery, takes one copy from the player's stock, saves
 * and sets IsNeedReinit. SaveToGallery captures a screenshot through the native plugin and reports
 * the result in a message popup.
 */
using Google2u;
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;
using VoxelBusters.NativePlugins.MediaLibrary;

public class SendToGallery : MonoBehaviour
{
    [SerializeField]
    private InputField Code;
    [SerializeField]
    private Button SaveBtn;
    [SerializeField]
    private Image StickerImage;
    [SerializeField]
    private Text PageName;
    [SerializeField]
    private Image PageImage;
    [SerializeField]
    private GameObject TypeCommon;
    [SerializeField]
    private GameObject TypeUncommon;
    [SerializeField]
    private GameObject TypeRare;

    private string stickerId;
    /// <summary>
    /// Set when a sticker was stored in the gallery so the caller can rebuild its views; it is
    /// cleared on every enable.
    /// </summary>
    public bool IsNeedReinit { get; set; }

    public string StickerId
    {
        get { return stickerId; }
    }

    private void GetCode(string code)
    {
        Code.text = code;
        // A null or empty code changes no data; only the Save button is re-enabled.
        if(!string.IsNullOrEmpty(code))
        {
            Stickers.rowIds id = GameManager.Instance.GetStickerIdByStr(stickerId);
            if (GameData.Instance.StickersGallery.ContainsKey(id))
            {
                // A different code replaces the stored one and still consumes a copy, while the
                // same code only shows the already-sent message.
                if (GameData.Instance.StickersGallery[id] != code)
                {
                    GameData.Instance.RemoveSticker(id, 1);
                    GameData.Instance.StickersGallery[id] = code;
                    // Once no copies of the sticker remain in stock, it is removed from its album
                    // page's new-sticker list.
                    if (!GameData.Instance.StickersAvailable.ContainsKey(id) || (GameData.Instance.StickersAvailable.ContainsKey(id) && GameData.Instance.StickersAvailable[id].Count == 0))
                    {
                        AlbumPages.rowIds type = GameManager.Instance.GetAlbumIdForSticker(id);
                        GameManager.Instance.Pages[type].RemoveFromNewSticker(id);
                    }
                }
                else
                {
                    GameManager.Instance.ShowMessagePopup("Gallery", "This sticker has already been sent!", true);
                }
            }
            else
            {
                GameData.Instance.RemoveSticker(id, 1);
                GameData.Instance.StickersGallery.Add(id, code);
                if (!GameData.Instance.StickersAvailable.ContainsKey(id) || (GameData.Instance.StickersAvailable.ContainsKey(id) && GameData.Instance.StickersAvailable[id].Count == 0))
                {
                    AlbumPages.rowIds type = GameManager.Instance.GetAlbumIdForSticker(id);
                    GameManager.Instance.Pages[type].RemoveFromNewSticker(id);
                }
            }
            // Saves the stock after either branch, then flags that views need rebuilding.
            ParseManager.Instance.SaveAvailableStickers(true, true);
            IsNeedReinit = true;
        }
        // Save is re-enabled on every response, including an empty code.
        SaveBtn.interactable = true;
    }

    public void Init(string categorie, Sprite categorieSprite, Sprite stickerSprite, string type, string stickerId)
    {
        this.stickerId = stickerId;
        StickerImage.sprite = stickerSprite;
        PageImage.sprite = categorieSprite;
        PageName.text = categorie;

        TypeCommon.SetActive(type.Equals(GameManager.TYPE_COMMON));
        TypeUncommon.SetActive(type.Equals(GameManager.TYPE_UNCOMMON));
        TypeRare.SetActive(type.Equals(GameManager.TYPE_RARE));
    }

    void OnEnable()
    {
        Code.text = string.Empty;
        IsNeedReinit = false;
        SaveBtn.interactable = false;
        ParseManager.Instance.SendStickerAndGetCode(stickerId, GetCode);
    }

    private void SaveImageToGalleryCompletion(bool _success)
    {
        SaveBtn.interactable = true;
        if (_success)
        {
            GameManager.Instance.ShowMessagePopup("Gallery", "Screenshot saved to the gallery!", true);
        }
        else
        {
            GameManager.Instance.ShowMessagePopup("Gallery Error", "Screenshot not saved!", true);
        }
    }

    public void SaveToGallery()
    {
        // Stays disabled until the completion callback runs, so a second capture cannot start in
        // the meantime.
        SaveBtn.interactable = false;
        NPBinding.MediaLibrary.SaveScreenshotToGallery(SaveImageToGalleryCompletion);
    }
}
