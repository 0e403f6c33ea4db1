/*
 * Interacting opens puzzleUI and freezes the player until something unfreezes them.
 */
using UnityEngine;

public class PuzzleBase2 : Interactable
{
    [SerializeField]
    private GameObject puzzleUI;

    public override void Interact(PlayerController player)
    {
        base.Interact(player);
        puzzleUI.SetActive(true);
        player.Freeze();
    }
}
