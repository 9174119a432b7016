/*
 * Switches a popup between two states around a Facebook sync. InitSynchroFacebook shows the wait
 * messages and makes the OK button non-interactable, and InitAfterSynchroFacebook shows the done
 * messages and makes it interactable again. The button can only be pressed after the second call.
 */
using UnityEngine;
using UnityEngine.UI;

public class FacebookSyncPopup : MonoBehaviour
{
    [SerializeField] private Text TextOne;
    [SerializeField] private Text TextTwo;
    [SerializeField] private Button ButtonOk;

    private const string FACEBOOK_1_1 = "This may take a few seconds...";
    private const string FACEBOOK_1_2 = "Please wait and do not close the game";

    private const string FACEBOOK_2_1 = "Done!";
    private const string FACEBOOK_2_2 = "Your stickers are saved!";

    private void SetOneText(string text)
    {
        TextOne.text = text;
    }

    private void SetTwoText(string text)
    {
        TextTwo.text = text;
    }

    private void SetEnableButton(bool isEnable)
    {
        ButtonOk.interactable = isEnable;
    }

    public void InitSynchroFacebook()
    {
        SetOneText(FACEBOOK_1_1);
        SetTwoText(FACEBOOK_1_2);
        SetEnableButton(false);
    }

    public void InitAfterSynchroFacebook()
    {
        SetOneText(FACEBOOK_2_1);
        SetTwoText(FACEBOOK_2_2);
        SetEnableButton(true);
    }
}
