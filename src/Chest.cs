/*
 * Collectible chest: interacting plays a sound, removes the chest, gives the player one puzzle
 * piece and shows the chest's sprite in a popup while the player stays frozen.
 */
using UnityEngine;
using UnityEngine.UI;

public class Chest : Interactable
{
    [SerializeField]
    private Sprite chestItem;

    [SerializeField]
    private GameObject itemPopup;

    [SerializeField]
    private AudioClip interact;

    [SerializeField]
    private PuzzleBase1 puzzleBase1;

    // Start is called before the first frame update
    private void Start()
    {
        chestItem = GetComponent<SpriteRenderer>().sprite;
    }

    public override void Interact(PlayerController player)
    {
        base.Interact(player);
        Singleton<SoundController>.Instance.audioSource.PlayOneShot(interact);
        // Destroy takes effect at the end of the frame, so the steps below still run.
        Destroy(gameObject);
        player.puzzlePieces++;
        puzzleBase1.UpdateUI();
        itemPopup.transform.GetChild(1).GetComponent<Image>().sprite = chestItem;
        player.Freeze();
        itemPopup.SetActive(true);
    }
}
