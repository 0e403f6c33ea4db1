using UnityEngine;

public class ClosePopup : MonoBehaviour
{
    // Update is called once per frame
    private void Update()
    {
        // E both closes this popup and gives control back to the player.
        if (Input.GetKeyDown(KeyCode.E))
        {
            gameObject.SetActive(false);
            Singleton<PlayerController>.Instance.Unfreeze();
        }
    }
}
