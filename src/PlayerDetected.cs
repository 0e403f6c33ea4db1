/*
 * Trigger on an enemy's child that sets the parent EnemyController's playerDetected when the
 * Player enters; only ResetEnemy clears it.
 */
using UnityEngine;

public class PlayerDetected : MonoBehaviour
{
    private EnemyController enemyController;

    // Start is called before the first frame update
    private void Start()
    {
        enemyController = GetComponentInParent<EnemyController>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            Debug.Log("Player detected!");
            enemyController.playerDetected = true;
        }
    }
}
