using UnityEngine;

public class Dead : MonoBehaviour
{
    [SerializeField]
    private GameObject fire1;

    [SerializeField]
    private GameObject fire2;

    [SerializeField]
    private GameObject fire3;

    private Animator animator;

    // Start is called before the first frame update
    private void Start()
    {
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    private void Update()
    {
        // Waits until all three fires are active, then triggers once and disables itself.
        if (!fire1.activeSelf || !fire2.activeSelf || !fire3.activeSelf)
        {
            return;
        }

        animator.SetTrigger("Dead");
        enabled = false;
    }
}
