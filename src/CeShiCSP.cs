using UnityEngine;

public class CeShiCSP : MonoBehaviour
{
    private H_BarrageTimeDow btd;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // GetKeyDown is true only on the frame the key goes down, so each branch runs once per
        // press.
        if(Input.GetKeyDown(KeyCode.Q)){
        }
        if(Input.GetKeyDown(KeyCode.W)){
        }
        if(Input.GetKeyDown(KeyCode.E)){
        }
        if(Input.GetKeyDown(KeyCode.R)){
        }
        if(Input.GetKeyDown(KeyCode.T)){
        }
    }
}
