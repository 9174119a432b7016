/*
 * Binds the settings popup. On enable it copies the music, sound and alert flags from GameData
 * into the toggles and then listens for changes. Each change writes its flag back and saves
 * GameData. The listeners are removed on disable.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsPopup : MonoBehaviour
{
    [SerializeField]
    private Toggle MusicCheckBox;
    [SerializeField]
    private Toggle SoundCheckBox;
    [SerializeField]
    private Toggle AlertsCheckBox;
    [SerializeField]
    private Text UserName;

    private string templateLogOutName;

    public void UpdatePopup()
    {
        MusicCheckBox.isOn = GameData.Instance.MusicEnabled;
        SoundCheckBox.isOn = GameData.Instance.SoundEnabled;
        AlertsCheckBox.isOn = GameData.Instance.AlertsEnabled;

        // Listeners are added after isOn is set, so loading the stored values does not trigger
        // saves.
        MusicCheckBox.onValueChanged.AddListener(OnMusicValueChanged);
        SoundCheckBox.onValueChanged.AddListener(OnSoundValueChanged);
        AlertsCheckBox.onValueChanged.AddListener(OnAlertsValueChanged);
    }

    void OnEnable()
    {
        if (templateLogOutName == null)
        {
            // Keeps the label text from the first enable only; later enables leave it as it is.
            templateLogOutName = UserName.text;
        }
        UpdatePopup();
    }

    void OnDisable()
    {
        MusicCheckBox.onValueChanged.RemoveListener(OnMusicValueChanged);
        SoundCheckBox.onValueChanged.RemoveListener(OnSoundValueChanged);
        AlertsCheckBox.onValueChanged.RemoveListener(OnAlertsValueChanged);
    }

    private void OnMusicValueChanged(bool newValue)
    {
        GameData.Instance.MusicEnabled = newValue;
        GameData.Instance.Save();
        // PlayMusic is called after the flag is stored, whether music was turned on or off.
        SoundManager.Instance.PlayMusic(1f);
    }

    private void OnSoundValueChanged(bool newValue)
    {
        GameData.Instance.SoundEnabled = newValue;
        GameData.Instance.Save();
    }

    private void OnAlertsValueChanged(bool newValue)
    {
        GameData.Instance.AlertsEnabled = newValue;
        // Turning alerts off calls CancelNotification before GameData is saved.
        if (!newValue)
            GameManager.Instance.CancelNotification();
        GameData.Instance.Save();
    }

    public void OnClickPrivacy()
    {
        Application.OpenURL(GameSettings.Instance.PrivacyPolicyLink);
    }

    public void OnClickTerms()
    {
        Application.OpenURL(GameSettings.Instance.TermsOfServiceLink);
    }
}
