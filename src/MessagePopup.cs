/*
 * Fills a popup's title, message and OK button state, and runs an optional callback when OK is
 * clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessagePopup : MonoBehaviour
{
    [SerializeField]
    private Text Title;
    [SerializeField]
    private Text Message;
    [SerializeField]
    private Button ButtonOk;

    private System.Action callBack;

    public void Init(string title, string message, bool isEnableBtn, System.Action callBack=null)
    {
        Title.text = title;
        Message.text = message;
        ButtonOk.interactable = isEnableBtn;
        this.callBack = callBack;
    }

    /// <summary>
    /// The callback is cleared after it runs, so repeated clicks invoke it at most once per Init.
    /// </summary>
    public void ClickOk()
    {
        if (callBack != null)
        {
            callBack();
            callBack = null;
        }
    }
}
