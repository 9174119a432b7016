/*
 * Plays the serialized AudioSource through SoundManager.Instance whenever this object becomes
 * enabled.
 */
using UnityEngine;

public class PlayAudioOnEnable : MonoBehaviour
{
    [SerializeField]
    private AudioSource audioForPlay;

    void OnEnable()
    {
        SoundManager.Instance.PlayAudioSource(audioForPlay, 1f);
    }
}
