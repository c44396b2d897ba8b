using UnityEngine;
using MIROVIA.Common.Unity;

public class HTMusic : SingletonBehaviour<HTMusic>
{
    // 0 the menu music, 1 the game music.
    public AudioClip[] clips;

    public void Play(int index)
    {
        AudioSource audioSource = GetComponent<AudioSource>();
        audioSource.clip = clips[index];
        audioSource.Play();
    }
}
