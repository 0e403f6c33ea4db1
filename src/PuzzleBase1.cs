/*
 * Puzzle base that takes one piece from the player per interaction and counts it toward
 * requiredPuzzlePieces, playing a sound and the "Over" transition when the count is reached.
 * UpdateUI shows placed and carried pieces, and Chest also calls it after a pickup.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PuzzleBase1 : Interactable
{
    [SerializeField]
    private int requiredPuzzlePieces = 3;

    [SerializeField]
    private int currentPuzzlePieces = 0;

    [SerializeField]
    private AudioClip puzzleCompleteSound;

    [SerializeField]
    private Animator transition;

    [SerializeField]
    private TextMeshProUGUI text;

    // Start is called before the first frame update
    private void Start()
    {
        UpdateUI();
    }

    public override void Interact(PlayerController player)
    {
        base.Interact(player);

        // if the player has one or more pieces, add one take one from the player
        if (player.puzzlePieces >= 1)
        {
            player.puzzlePieces--;
            currentPuzzlePieces++;
            // Equality makes completion fire once; further pieces push the count past the target
            // without firing it again.
            if (currentPuzzlePieces == requiredPuzzlePieces)
            {
                Debug.Log("Puzzle complete!");
                Singleton<SoundController>.Instance.audioSource.PlayOneShot(puzzleCompleteSound);
                transition.SetTrigger("Over");
            }
        }
        else
        {
            Debug.Log("You don't have any puzzle pieces!");
        }

        UpdateUI();
    }

    public void UpdateUI()
    {
        // One placed and two carried pieces show "1/3Picture Pieces" and "In Inventory : 2".
        text.text = currentPuzzlePieces + "/" + requiredPuzzlePieces + "Picture Pieces\n" +
            "In Inventory : " + Singleton<PlayerController>.Instance.puzzlePieces + "\n";
    }
}
