/*
 * Shared audio player whose AudioSource is cached in Awake for PlayOneShot calls.
 */
using UnityEngine;

public class SoundController : Singleton<SoundController>
{
    public AudioSource audioSource;

    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }
}
