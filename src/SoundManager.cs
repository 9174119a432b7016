/*
 * A single persistent SoundManager holds AudioSources assigned in the Inspector and plays them on
 * request. Playback is gated by GameManager readiness and the sound and music settings in
 * GameData. Awake keeps the first instance across scene loads and destroys later copies, so
 * Instance always points at that first one. Effect methods all funnel into PlayAudioSource, while
 * PlayMusic handles the music track separately.
 */
using UnityEngine;
using System;

public class SoundManager : MonoBehaviour {

    [SerializeField]
    AudioSource Music;
    [SerializeField]
    AudioSource GrabStickerPack;
    [SerializeField]
    AudioSource StickersFlyToMenu;
    [SerializeField]
    AudioSource StickerZoom;
    [SerializeField]
    AudioSource StickerOutZoom;
    [SerializeField]
    AudioSource OpenShop;
    [SerializeField]
    AudioSource StickSticker;
    [SerializeField]
    AudioSource ShowPopup;
    [SerializeField]
    AudioSource GenericButtonClick;
    [SerializeField]
    AudioSource TimerAppear;
    [SerializeField]
    AudioSource PickupSticker;
    [SerializeField]
    AudioSource FlySingleSticker;
    [SerializeField]
    AudioSource FlySingleSticker1;
    [SerializeField]
    AudioSource FlySingleSticker2;

    /// <summary>
    /// Set by the first SoundManager to run Awake; Instance returns null if it is read before then.
    /// </summary>
    static SoundManager _instance;
	
    public static SoundManager Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        // A copy made when a scene holding this object loads again is destroyed, so the first
        // instance and its assigned sources stay in use.
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Brings playback in line with the music setting: it starts only when music is enabled and not
    /// already playing, so repeated calls never restart the track. It stops when music is disabled
    /// but playing, and otherwise does nothing. Volume is applied only when starting.
    /// </summary>
    public void PlayMusic(float volume = 1f)
    {
        if(GameData.Instance.MusicEnabled && !Music.isPlaying)
        {
            Music.volume = volume;
            Music.Play();
        }
        else if (!GameData.Instance.MusicEnabled && Music.isPlaying)
        {
            Music.Stop();
        }
    }

    public void PlayAudioSource(AudioSource source, float volume = 1f)
    {
        // An exception here, such as from a null singleton or an unassigned source, is caught and
        // logged, so a failed sound never breaks the caller.
        try
        {
            if (GameManager.Instance.isAllInited)
            {
                if (GameData.Instance.SoundEnabled)
                {
                    // Volume is written onto the source itself, so it stays in effect for later
                    // plays of that source until another call changes it.
                    source.volume = volume;
                    source.Play();
                }
            }
        }
        catch (Exception)
        {
            Debug.Log("Exception for sound play!");
        }
        
    }

    public void PlayGrabStickerPack(float volume = 1f)
    {
        PlayAudioSource(GrabStickerPack, volume);
    }

    public void PlayStickersFlyToMenu(float volume = 1f)
    {
        PlayAudioSource(StickersFlyToMenu, volume);
    }

    public void PlayStickerZoom(float volume = 1f)
    {
        PlayAudioSource(StickerZoom, volume);
    }

    public void PlayStickerOutZoom(float volume = 1f)
    {
        PlayAudioSource(StickerOutZoom, volume);
    }

    public void PlayOpenShop(float volume = 1f)
    {
        PlayAudioSource(OpenShop, volume);
    }

    public void PlayStickSticker(float volume = 1f)
    {
        PlayAudioSource(StickSticker, volume);
    }

    public void PlayShowPopup(float volume = 1f)
    {
        PlayAudioSource(ShowPopup, volume);
    }

    public void PlayButtonClick( float volume = 1f)
    {
        PlayAudioSource(GenericButtonClick, 1f);
    }
    
    public void PlayButtonClick()
    {
        PlayAudioSource(GenericButtonClick, 1f);
    }

    public void PlayTimerAppear()
    {
        PlayAudioSource(TimerAppear, 1f);
    }

    public void PlayPickupSticker()
    {
        PlayAudioSource(PickupSticker, 1f);
    }

    public void PlayFlySingleSticker()
    {
        PlayAudioSource(FlySingleSticker, 1f);
    }

    public void PlayFlySingleStickerTwo()
    {
        PlayAudioSource(FlySingleSticker1, 1f);
    }

    public void PlayFlySingleStickerThree()
    {
        PlayAudioSource(FlySingleSticker2, 1f);
    }

    /// <summary>
    /// Lets callers check whether each of the three fly-sticker sources is already sounding.
    /// </summary>
    public bool IsPlayFlySingleSticker()
    {
        return FlySingleSticker.isPlaying;
    }

    public bool IsPlayFlySingleStickerTwo()
    {
        return FlySingleSticker1.isPlaying;
    }

    public bool IsPlayFlySingleStickerThree()
    {
        return FlySingleSticker2.isPlaying;
    }
}
