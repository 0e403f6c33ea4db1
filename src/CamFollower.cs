using UnityEngine;

public class CamFollower : MonoBehaviour
{
    private Camera cam;

    [SerializeField]
    private Transform target;

    // Start is called before the first frame update
    private void Start()
    {
        cam = GetComponent<Camera>();
    }

    // Update is called once per frame
    private void Update()
    {
        // Half the screen height in units, treating 100 pixels as one unit, e.g. 1080 px gives
        // size 5.4.
        cam.orthographicSize = Screen.height / 100f / 2f;
        if (target)
        {
            transform.position =
                Vector3.Lerp(transform.position, target.position + new Vector3(0, 0, -10), 0.01f);
        }
    }
}
