using UnityEngine;

public class SelfRotation : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Turns one degree about -Z each frame, so the speed depends on frame rate.
        transform.Rotate(Vector3.back);
    }
}
