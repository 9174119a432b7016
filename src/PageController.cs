/*
 * Unity page component that exposes its title text, background sprite, audio source and template
 * stickers, and tracks the stickers not yet stuck onto it. AddNewSticker reparents a sticker under
 * ParentStickers and places it in a horizontal row starting at PlaceForNewStickers. The remove and
 * clear methods drop entries from that tracking set, and IsHaveNotSticked reports whether any
 * remain.
 */
using System.Collections.Generic;
using Google2u;
using UnityEngine;
using UnityEngine.UI;

public class PageController : MonoBehaviour
{
    public AlbumPages.rowIds IdPage;

    [SerializeField]
    private Text pageNameText;
    [SerializeField]
    private Image pageBGImage;
    [SerializeField]
    private Transform PlaceForNewStickers;
    [SerializeField]
    private Transform ParentStickers;
    [SerializeField]
    private AudioSource audioPage;

    [SerializeField]
    private StickerController[] templateStickers;

    /// <summary>
    /// Keyed by sticker ID, so each ID is tracked at most once; the entry count decides the slot
    /// for the next added sticker.
    /// </summary>
    private Dictionary<Stickers.rowIds, StickerController> newStickers = new Dictionary<Stickers.rowIds, StickerController>();
    /// <summary>
    /// Static, so all pages share this horizontal spacing between queued stickers.
    /// </summary>
    private static float offsetNextNewSticker = 75;

    #region Getters and Setters
    public string PageName
    {
        get
        {
            return pageNameText.text;
        }
        set
        {
            pageNameText.text = value;
        }
    }

    public Sprite PageBG
    {
        get
        {
            return pageBGImage.sprite;
        }
        set
        {
            pageBGImage.sprite = value;
        }
    }

    public bool IsHaveNotSticked
    {
        get
        {
            return newStickers.Count > 0;
        }
    }

    public StickerController[] TemplateStickers
    {
        get
        {
            return templateStickers;
        }
    }

    public AudioSource AudioPage
    {
        get
        {
            return audioPage;
        }
    }
    #endregion

    #region Methods
    public void UpdatePosNewStickers()
    {
        foreach (var newSticker in newStickers)
        {
            Vector3 pos = newSticker.Value.transform.position;
            // Only the world y is replaced, so the horizontal spacing set by AddNewSticker is
            // kept.
            pos.y = PlaceForNewStickers.transform.position.y;
            newSticker.Value.transform.position = pos;
        }
    }

    public void AddNewSticker(StickerController sticker)
    {
        if (!newStickers.ContainsKey(sticker.ID))
        {
            Vector3 posForNewSticker = PlaceForNewStickers.localPosition;
            // With two stickers already tracked and a sticker 100 wide, x becomes the base x plus
            // 75*2 plus 50, which is 200 further along.
            posForNewSticker.x += offsetNextNewSticker * newStickers.Count + sticker.SizeSticker.x/2;

            newStickers.Add(sticker.ID, sticker);
            sticker.transform.SetParent(ParentStickers, false);
            sticker.transform.localPosition = posForNewSticker;
        }
    }

    public void RemoveFromNewSticker(StickerController sticker)
    {
        if (newStickers.ContainsKey(sticker.ID))
        {
            // Removal only stops tracking; the sticker keeps its current parent and position.
            newStickers.Remove(sticker.ID);
        }
    }

    public void RemoveFromNewSticker(Stickers.rowIds stickerId)
    {
        if (newStickers.ContainsKey(stickerId))
        {
            newStickers.Remove(stickerId);
        }
    }

    public void ClearNewStickers()
    {
        newStickers.Clear();
    }
    #endregion
}
