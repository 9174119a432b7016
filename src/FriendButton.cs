/*
 * Drives one entry in a friends list. A click opens settings for the player's own entry, or an ask
 * or send popup for a friend. The progress setters fill a bar and show a crown only when the
 * collection is exactly complete.
 */
using UnityEngine;
using UnityEngine.UI;

public class FriendButton : MonoBehaviour
{
    public Image BG;
    public Image Avatar;
    public Text Name;
    public Image Progress;
    [SerializeField] private GameObject Crown;
    public bool IsMy;
    public string Id;
    public bool IsAsk;
    public bool IsSend;

    private void SendSticker()
    {
    }

    public void OnClick()
    {
        // The player's own entry takes precedence over the ask and send flags, and ask takes
        // precedence over send.
        if (IsMy)
        {
            GameManager.Instance.ShowSettings();
        }
        else if ((IsAsk) || (IsSend))
        {
            if (IsAsk) GameManager.Instance.ShowMessagePopup("Ask For Sticker", string.Format(GameManager.ASK_MESSAGE, Name.text, GameManager.Instance.GetSelectedStickerName()), false, null);
            else if (IsSend) GameManager.Instance.ShowMessagePopupWithCancel("Send Sticker", string.Format(GameManager.SEND_MESSAGE, GameManager.Instance.GetSelectedStickerName(), Name.text), true, SendSticker);
        }
    }

    public void SetProgressF(float progress)
    {
        Progress.fillAmount = progress;
        Crown.SetActive(progress == 1);
    }

    public void SetProgressI(int progress)
    {
        // Converts a sticker count to a fill fraction; for example, 30 of 120 stickers gives 0.25.
        Progress.fillAmount = (float)progress / GameManager.Instance.FullCountStickers;
        Crown.SetActive(progress == GameManager.Instance.FullCountStickers);
    }
}
