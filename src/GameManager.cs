using UnityEngine;

public class GameManager : MonoBehaviour
{
    // Update is called once per frame
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Application.Quit is ignored in the editor and only takes effect in builds.
            Application.Quit();
        }
    }
}
