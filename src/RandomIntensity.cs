/*
 * Flickers a 2D light by picking a random intensity and outer radius.
 */
using UnityEngine;
using UnityEngine.Rendering.Universal;

public class RandomIntensity : MonoBehaviour
{
    [SerializeField]
    private int frequency = 2;
    private Light2D light2D;

    // Start is called before the first frame update
    private void Start()
    {
        light2D = GetComponent<Light2D>();
        // Integer Random.Range excludes its maximum, so frequency is 2 or 3.
        frequency = Random.Range(2, 4);
    }

    private void FixedUpdate()
    {
        // Uses the render frame count, so with frequency 3 changes land on frames 3, 6 and 9 when
        // a fixed step runs in them.
        if (Time.frameCount % frequency == 0)
        {
            light2D.intensity = Random.Range(0.5f, 1f);
            light2D.pointLightOuterRadius = Random.Range(1f, 2f);
        }
    }
}
