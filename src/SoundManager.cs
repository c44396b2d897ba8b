/*
 * Plays the jump, fail and button clips through the AudioSource on this object, fetched in Awake;
 * PlayOneShot lets clips overlap instead of cutting each other off.
 */
using UnityEngine;
using MIROVIA.Common.Unity;

public class SoundManager : SingletonBehaviour<SoundManager>
{
    public AudioClip soundJump;
    public AudioClip soundFail;
    public AudioClip soundButton;

    AudioSource audioSource;
    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    public void PlaySoundFail()
    {
        audioSource.PlayOneShot(soundFail);
    }
    public void PlaySoundJump() {
        audioSource.PlayOneShot(soundJump);
    }
    public void PlaySoundButton()
    {
        audioSource.PlayOneShot(soundButton);
    }
}
