/*
 * Exercises the event system from a test component: Start sets player data, subscribes handlers to
 * the zero-, one-, two- and three-argument events, and schedules S, which broadcasts MGameStart
 * every two seconds.
 */
using UnityEngine;

public class MUserUseEventTest : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        MPlayerDataManager.GetInstance().UserName = "1";
        MPlayerDataManager.GetInstance().UserHeadUrl = "123";
        string ss = MPlayerDataManager.GetInstance().UserID;
        MEventControl.MGameStart.Subscribe(Test);
        // InvokeRepeating finds S by its name string, first after 2 seconds and then every 2;
        // renaming S without updating the string breaks the calls.
        InvokeRepeating("S",2f,2f);
        MEventControl.MTestInt.Subscribe(MTestIntOne);
        MEventControl.MTestIntTwo.Subscribe(MTestIntTwo);
        MEventControl.MTestIntThree.Subscribe(MTestIntThree);

        MEventControl.MApiBack_One.Subscribe(APIBack);

    }

    private void APIBack(string obj)
    {
        if (obj != null)
        {


            RootObject da = LitJson.JsonMapper.ToObject<RootObject>(obj);



            MEventControl.MApiBack_One.Subscribe(APIBack).Release();

        }
    }

    private void Test()
    {

        // Destroy(this) removes only this component, not its GameObject.
        Destroy(this);
   
    }
    private void MTestIntOne(int  a)
    {
    }
    private void MTestIntTwo(int a, int bc)
    {
    }
    private void MTestIntThree(int a,string b, bool c)
    {
    }
    private void S()
    {
        MEventControl.MGameStart.BroadCastEvent();
        MEventControl.MGameStart.Subscribe(Test).Release();
    }
    
}
