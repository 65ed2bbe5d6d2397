using UnityEngine;

/// <summary>
/// Empty component; it has no behaviour as written.
/// </summary>
public class AddListerenAndroidReturnBack_UI : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
