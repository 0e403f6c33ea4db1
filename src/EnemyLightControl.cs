using UnityEngine;
using UnityEngine.Rendering.Universal;

public class EnemyLightControl : MonoBehaviour
{
    private Light2D light2D;

    // Start is called before the first frame update
    private void Start()
    {
        light2D = GetComponent<Light2D>();
    }

    public void TriggerLight()
    {
        light2D.intensity = 0.5f;
    }

    public void ResetLight()
    {
        // Dim level while not chasing; TriggerLight raises it to 0.5.
        light2D.intensity = 0.001f;
    }
}
