/*
 * Pickup that removes itself and adds one puzzle piece to the player.
 */
using UnityEngine;

public class PuzzleItem : Interactable
{
    public override void Interact(PlayerController player)
    {
        base.Interact(player);
        Destroy(gameObject);
        player.puzzlePieces++;
    }
}
