/*
 * Drives the player's flashlight from a power value. Holding Space recharges it at powerRegen per
 * second while the player is held in place; otherwise it drains at powerUse per second.
 * FixedUpdate maps power to the light's cone angles and radii, and the slider mirrors it. Freezing
 * the player turns recharging off through canGenerate.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;

public class LightController : MonoBehaviour
{
    private PlayerController playerController;
    [SerializeField]
    private Slider slider;
    [SerializeField]
    private float power = 100f;
    [SerializeField]
    private float maxPower = 100f;
    [SerializeField]
    private float powerRegen = 4f;
    [SerializeField]
    private float powerUse = 2f;

    [SerializeField]
    private Light2D light2D;

    public bool canGenerate = true;

    // Start is called before the first frame update
    private void Start()
    {
        // Must sit on a direct child of the player object.
        playerController = gameObject.transform.parent.GetComponent<PlayerController>();
        light2D = GetComponent<Light2D>();
        UpdateSliderUI();
    }

    // Update is called once per frame
    private void Update()
    {
        GeneratePower();
        UsePower();
    }

    // power control method
    private void GeneratePower()
    {
        if (Input.GetKey(KeyCode.Space))
        {
            // At full power, holding Space neither adds power nor stops the player.
            if (power >= maxPower)
            {
                return;
            }
            if (canGenerate == false)
            {
                return;
            }

            power += powerRegen * Time.deltaTime;
            playerController.rb.velocity = Vector2.zero;
            playerController.canMove = false;
            playerController.canSprint = false;

            UpdateSliderUI();
        }

        // Releasing Space gives movement back; sprint returns only if stamina is full.
        if (Input.GetKeyUp(KeyCode.Space) && canGenerate)
        {
            playerController.canMove = true;
            playerController.CheckSprint();
        }
    }

    // reduce power out of time
    private void UsePower()
    {
        // disable when using power
        if (power > 0 && !Input.GetKey(KeyCode.Space))
        {
            // With the defaults, a full 100 drains to 0 in 50 seconds, and recharging from 0 takes
            // 25 seconds of holding Space.
            power -= powerUse * Time.deltaTime;
            // update slider
            UpdateSliderUI();
        }
    }

    // light control method
    private void FixedUpdate()
    {
        // Power 100 gives an outer angle of 200, clamped to 140, an inner angle of 90, an outer
        // radius of 10 and an inner radius of 2.5; power 40 gives 80, 40, 4 and 2.
        light2D.pointLightOuterAngle = power / 0.5f;
        light2D.pointLightOuterAngle = Mathf.Clamp(light2D.pointLightOuterAngle, 60, 140);
        light2D.pointLightInnerAngle = power;
        light2D.pointLightInnerAngle = Mathf.Clamp(light2D.pointLightInnerAngle, 30, 90);
        light2D.pointLightOuterRadius = power / 10f;
        light2D.pointLightInnerRadius = power / 20f;
        light2D.pointLightInnerRadius = Mathf.Clamp(light2D.pointLightInnerRadius, 0, 2.5f);
    }

    public void ResetLight()
    {
        // Called from Respawn to refill power and turn the light back to its default rotation.
        power = maxPower;
        transform.rotation = Quaternion.Euler(0, 0, 0);
    }

    private void UpdateSliderUI()
    {
        slider.value = power;
        slider.maxValue = maxPower;
    }
}
