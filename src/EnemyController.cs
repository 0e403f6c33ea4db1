/*
 * Patrols a looping list of waypoints and chases the player once a child trigger has set
 * playerDetected and the player is within detectionRange. The first chase frame plays a jumpscare,
 * freezes the player and holds the enemy still. A coroutine then releases the enemy at speed 12
 * and unfreezes the player only after the player has died. Reaching attackRange kills the player
 * and clears detection, which sends the enemy back to patrol. Move turns the chosen target into
 * velocity, facing, and the rotation of the vision collider and first light.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering.Universal;

public class EnemyController : MonoBehaviour
{
    [SerializeField]
    private List<Transform> waypoints = new();

    [SerializeField]
    private float speed = 5f;

    [SerializeField]
    private float rotationSpeed = 5f;

    [SerializeField]
    private float detectionRange = 5f;

    [SerializeField]
    private float attackRange = 1f;

    [SerializeField]
    private AudioSource audiosource;

    [SerializeField]
    private AudioClip soundJumpscare;

    public PlayerController playerController;
    public bool playerDetected;
    private EnemyLightControl[] enemyLightControl;
    private Transform player;
    private Transform target;
    private int waypointIndex;
    private bool isChasing;
    private bool isDelayStopped;
    private Rigidbody2D rb;
    private PolygonCollider2D _polygonCollider2D;

    // Start is called before the first frame update
    private void Start()
    {
        audiosource = Singleton<SoundController>.Instance.GetComponent<AudioSource>();
        _polygonCollider2D = GetComponentInChildren<PolygonCollider2D>();
        rb = GetComponent<Rigidbody2D>();
        player = GameObject.FindGameObjectWithTag("Player").transform;
        playerController = player.GetComponent<PlayerController>();
        enemyLightControl = GetComponentsInChildren<EnemyLightControl>();
        // Needs at least one waypoint; an empty list throws here.
        target = waypoints[waypointIndex];
    }

    // Update is called once per frame
    private void Update()
    {
        // playerDetected stays true after the player leaves range, so walking back within
        // detectionRange resumes the chase without a new trigger.
        if (Vector2.Distance(transform.position, player.position) < detectionRange && playerDetected)
        {
            isChasing = true;
            target = player;
        }
        else
        {
            isChasing = false;
            // Resets patrol speed, overriding the 0 or 12 set during a chase.
            speed = 5f;
            target = waypoints[waypointIndex];
            // A waypoint counts as reached within 0.1 units, and the index wraps after the last
            // one; with 3 waypoints the order is 0, 1, 2, 0.
            if (Vector2.Distance(transform.position, target.position) < 0.1f)
            {
                waypointIndex++;
                if (waypointIndex >= waypoints.Count)
                {
                    waypointIndex = 0;
                }
            }
        }

        if (playerDetected && isChasing)
        {
            Chase();
            foreach (EnemyLightControl l in enemyLightControl)
            {
                l.TriggerLight();
            }

            if (Vector2.Distance(transform.position, player.position) < attackRange)
            {
                Attack();
            }
        }
        else
        {
            foreach (EnemyLightControl l in enemyLightControl)
            {
                l.ResetLight();
            }
        }

        Move();
    }

    private void Chase()
    {
        // Keeps the jumpscare, the freeze and the coroutine to a single start until DelayStop
        // finishes after the player's death.
        if (isDelayStopped)
        {
            return;
        }

        audiosource.PlayOneShot(soundJumpscare, 1f);
        isChasing = true;
        target = player;
        speed = 0f;
        rb.velocity = Vector2.zero;
        playerController.Freeze();
        StartCoroutine(DelayStop());
    }

    private IEnumerator DelayStop()
    {
        isDelayStopped = true;
        Debug.Log("Test");
        yield return new WaitForSeconds(0.75f);
        // After the 0.75 second pause the enemy rushes at 12 units per second until Update's
        // patrol branch sets 5 again.
        speed = 12f;
        // Waits frame by frame until Die sets isDead, so the player stays frozen until then.
        while (playerController.isDead == false)
        {
            yield return null;
        }

        playerController.Unfreeze();
        isDelayStopped = false;
    }

    private void Move()
    {
        Vector3 direction = (target.position - transform.position).normalized;
        rb.velocity = direction * speed;
        if (direction.x < 0f)
        {
            FlipRight();
        }
        else
        {
            FlipLeft();
        }

        // Subtracting 90 degrees aims the local up axis along the direction; moving right, (1,0),
        // gives atan2 of 0 and so a rotation of -90.
        Quaternion toRotation = Quaternion.AngleAxis(
            (Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg) - 90,
            Vector3.forward);
        // Slerp with rotationSpeed times deltaTime covers a fraction of the remaining angle each
        // frame, about 5 * 0.016 = 0.08 at 60 fps.
        _polygonCollider2D.transform.rotation = Quaternion.Slerp(
            _polygonCollider2D.transform.rotation,
            toRotation,
            rotationSpeed * Time.deltaTime);
        // Only the first child light is turned.
        enemyLightControl[0].transform.rotation = Quaternion.Slerp(
            enemyLightControl[0].transform.rotation,
            toRotation,
            rotationSpeed * Time.deltaTime);
    }

    // Attack the player
    private void Attack()
    {
        Debug.Log("Attacking");
        playerController.Die();
        // Clearing playerDetected stops the chase on the next frame, so the enemy returns to
        // patrol.
        ResetEnemy();
    }

    public void ResetEnemy()
    {
        target = waypoints[waypointIndex];
        playerDetected = false;
        isChasing = false;
        speed = 5f;
    }

    private void FlipLeft()
    {
        transform.localScale = new Vector3(-0.2f, 0.2f, 0.2f);
    }

    private void FlipRight()
    {
        transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
    }
}
