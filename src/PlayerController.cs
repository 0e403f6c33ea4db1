/*
 * Player singleton that reads the movement axes each frame into velocity, facing and flashlight
 * direction, and manages sprint stamina shown through UIController. Freeze and Unfreeze switch off
 * and on all input-driven actions, and chests, puzzles, popups and the enemy all use them. Die
 * hides the player, sets isDead and schedules Respawn two seconds later at spawnPoint.
 */
using UnityEngine;
using UnityEngine.Rendering.Universal;

public class PlayerController : Singleton<PlayerController>
{
    [SerializeField]
    public int speed = 3;

    [SerializeField]
    public bool canMove = true;

    [SerializeField]
    public bool canSprint = true;

    [SerializeField]
    private float stamina = 2f;

    [SerializeField]
    private float maxStamina = 2f;

    private bool canRotate = true;
    private UIController uiController;
    [SerializeField]
    private AudioClip SoundWalk;
    [SerializeField]
    private LightController lightController;

    [SerializeField]
    public bool isDead = false;

    private Animator animator;
    [SerializeField]
    private Transform spawnPoint;
    [SerializeField]
    private bool isFreezing;

    [SerializeField]
    public Rigidbody2D rb;
    private AudioSource _audioSource;

    [SerializeField]
    private AudioClip teleport;

    public int puzzlePieces = 0;

    private void Start()
    {
        _audioSource = Singleton<SoundController>.Instance.GetComponent<AudioSource>();
        animator = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
        uiController = Singleton<UIController>.Instance;
        // Expects the LightController on the first child.
        lightController = gameObject.transform.GetChild(0).gameObject.GetComponent<LightController>();
        uiController.UpdateStaminaSlider(stamina, maxStamina);
    }

    // Update is called once per frame
    private void Update()
    {
        // Sprint runs after Move, so a speed change takes effect on the next frame.
        Move();
        Rotate();
        Sprint();
    }

    private void Move()
    {
        if (canMove == false)
        {
            return;
        }

        float h = Input.GetAxis("Horizontal");
        float v = Input.GetAxis("Vertical");
        animator.SetFloat("Speed", Mathf.Abs(h * speed) + Mathf.Abs(v * speed));
        // Input is not normalized, so full diagonal input at speed 3 gives a speed of about 4.24
        // and an animator value of 6.
        rb.velocity = new Vector2(h * speed, v * speed);

        // Flip the player to face the direction they are moving
        if (h > 0f)
        {
            FlipLeft();
        }
        else if (h < 0f)
        {
            FlipRight();
        }
    }

    private void Sprint()
    {
        // With the defaults, stamina drains at 1 per second, so a full bar of 2 lasts 2 seconds.
        if (Input.GetKey(KeyCode.LeftShift) && stamina > 0f && canSprint)
        {
            speed = 5;
            stamina -= 1f * Time.deltaTime;
            uiController.UpdateStaminaSlider(stamina, maxStamina);
            if (stamina < 0f)
            {
                // Once stamina falls below zero, sprint stays off until CheckSprint sees a full
                // bar again, which takes 8 seconds from empty at 0.25 per second.
                canSprint = false;
            }
        }
        else
        {
            // Regeneration runs whenever Shift is not producing a sprint, including while the
            // player walks.
            speed = 3;
            if (stamina < maxStamina)
            {
                stamina += 0.25f * Time.deltaTime;
                uiController.UpdateStaminaSlider(stamina, maxStamina);
                CheckSprint();
            }
        }
    }

    public void CheckSprint()
    {
        // Sprint comes back only at full stamina, not as soon as stamina is positive.
        if (stamina >= maxStamina)
        {
            canSprint = true;
        }
    }

    // Rotate the light to face the movement direction
    private void Rotate()
    {
        if (canRotate == false)
        {
            return;
        }

        // Get the input from the horizontal and vertical axis
        float h = Input.GetAxis("Horizontal");
        float v = Input.GetAxis("Vertical");

        if (h != 0f || v != 0f)
        {
            // Calculate the angle of the input direction
            float angle = Mathf.Atan2(v, h) * Mathf.Rad2Deg;
            // Subtracting 90 degrees lines up the light's local up axis with the input; pressing
            // up gives 90, so a rotation of 0.
            lightController.transform.rotation = Quaternion.AngleAxis(angle - 90, Vector3.forward);
        }
    }

    public void Die()
    {
        Debug.Log("Player died!");
        gameObject.SetActive(false);
        // EnemyController's DelayStop waits for this flag before it unfreezes the player.
        isDead = true;
        _audioSource.PlayOneShot(teleport);
        Invoke(nameof(Respawn), 2f);
    }

    public void Respawn()
    {
        Debug.Log("Player respawned!");
        gameObject.SetActive(true);
        // Respawn restores movement and sprint, but rotation and light recharging stay off until
        // Unfreeze is called.
        isDead = false;
        transform.position = spawnPoint.position;
        canMove = true;
        canSprint = true;
        lightController.ResetLight();
    }

    public void Freeze()
    {
        Debug.Log("Player frozen!");
        isFreezing = true;
        canMove = false;
        canSprint = false;
        canRotate = false;
        lightController.canGenerate = false;
        // Clearing velocity is needed because Move, which normally sets it, returns early while
        // canMove is false.
        rb.velocity = Vector2.zero;
    }

    public void Unfreeze()
    {
        Debug.Log("Player unfrozen!");
        isFreezing = false;
        canMove = true;
        canSprint = true;
        canRotate = true;
        lightController.canGenerate = true;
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
