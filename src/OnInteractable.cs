/*
 * Tracks the interactable trigger that the player's interaction zone is touching. It plays that
 * object's feedbacks on entering and on leaving, and calls its Interact when E is pressed.
 */
using MoreMountains.Feedbacks;
using TMPro;
using UnityEngine;

public class OnInteractable : MonoBehaviour
{
    private Collider2D col;
    private TextMeshProUGUI interactText;

    [SerializeField]
    private MMFeedbacks interactButtonFeedbacks;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Interactable"))
        {
            col = other;
            interactButtonFeedbacks = col?.GetComponent<MMFeedbacks>();
            interactButtonFeedbacks?.PlayFeedbacks();
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Interactable"))
        {
            // Only the last entered collider is held, so leaving any interactable clears it even
            // if another one still overlaps.
            col = null;
            interactButtonFeedbacks?.PlayFeedbacks();
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.E))
        {
            // The parent object must carry the PlayerController.
            col?.GetComponent<Interactable>()
                ?.Interact(transform.parent.GetComponent<PlayerController>());
        }
    }
}
