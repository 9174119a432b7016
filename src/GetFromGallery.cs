/*
 * Redeems a gallery code for a sticker. FromGallery locks the OK button and hands the typed code
 * to ParseManager. Its callback, GetSticker, either reports a bad code, or grants one copy of the
 * returned sticker and reinitialises the game, and then unlocks the button.
 */
using UnityEngine;
using UnityEngine.UI;
using Google2u;
using System;

public class GetFromGallery : MonoBehaviour
{
    [SerializeField] private InputField Code;
    [SerializeField] private Button OkBtn;

    private const int SIZE_CODE = 8;
    private const string MESSAGE_RECEIVED_STICKER = "You received \"{0}\" {1} sticker!";

    private void GetSticker(string stickerId)
    {
        if (string.IsNullOrEmpty(stickerId))
        {
            GameManager.Instance.ShowMessagePopup("Gallery", "Code is not correct!", true, null);
        }
        else
        {
            Code.text = string.Empty;
            GameManager.Instance.ShowMessagePopup("Gallery", string.Format(MESSAGE_RECEIVED_STICKER, GameManager.Instance.GetStickerName(stickerId), GameManager.Instance.GetStickerNumber(stickerId)), true, null);
            // stickerId must match a Stickers.rowIds member name for Enum.Parse to succeed.
            GameManager.Instance.AddNewSticker((Stickers.rowIds)Enum.Parse(typeof(Stickers.rowIds), stickerId), 1);
            GameManager.Instance.ReInit();
        }
        OkBtn.interactable = true;
    }

    public void FromGallery()
    {
        OkBtn.interactable = false;
        ParseManager.Instance.GetStickerForCode(Code.text, GetSticker);
    }

    private void OnChangeText(string newText)
    {
        // Converts the code to upper case as the player types.
        Code.text = Code.text.ToUpper();
    }

    private void OnEnable()
    {
        Code.text = string.Empty;
        OkBtn.interactable = true;
    }

    void Start()
    {
        // The listener is added once per component in Start, while OnEnable clears the field and
        // unlocks the button on each reopen.
        Code.onValueChanged.AddListener(OnChangeText);
    }
}
