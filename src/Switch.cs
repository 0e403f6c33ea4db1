/*
 * Interacting activates the linked object, disables this component and plays the switch and fire
 * sounds.
 */
using UnityEngine;

public class Switch : Interactable
{
    [SerializeField]
    private GameObject linkedObject;

    [SerializeField]
    private AudioClip switchSound;

    [SerializeField]
    private AudioClip fireSound;

    public override void Interact(PlayerController player)
    {
        base.Interact(player);
        linkedObject.SetActive(true);
        enabled = false;
        // PlayOneShot overlaps clips, so both sounds play at once.
        Singleton<SoundController>.Instance.audioSource.PlayOneShot(switchSound);
        Singleton<SoundController>.Instance.audioSource.PlayOneShot(fireSound);
    }
}
