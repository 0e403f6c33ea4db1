/*
 * Shows stamina as a fraction; 1.5 of 2 sets the slider to 0.75.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIController : Singleton<UIController>
{
    [SerializeField]
    private Slider staminaSlider;

    public void UpdateStaminaSlider(float stamina, float maxStamina)
    {
        staminaSlider.value = stamina / maxStamina;
    }
}
