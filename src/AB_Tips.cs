/*
 * Shows a hint popup whose first text comes from the shared Bcorrect_Model and closes itself 1.3
 * seconds after being enabled unless the player closes it first. The close button and the timer in
 * Update run the same five steps: request the next question, request answer-view info, hide the
 * current popup, broadcast a zero position and broadcast the answer-right effect. The boo flag
 * links the two paths, so whichever runs first stops the other from repeating the steps.
 */
using UnityEngine;
using UnityEngine.UI;

public class AB_Tips : UIBase 
{

    public override UI_Layer layerType
    {
        get
        {
           return UI_Layer._AB_Tips;
        }
    }

    public Text txtOne;
    public Text txtTwo;
    public Button closebtn;
    private bool boo;
    private bool isClouse;
    private float time;


    public override void Init()
    {
        Debug.Log("XXQ ABABABABA" +Singleton<Bcorrect_Model>.Ins._HintOne + "-->" + Singleton<Bcorrect_Model>.Ins._Hint_Money / 10000);
       
        txtOne.text = Singleton<Bcorrect_Model>.Ins._HintOne;
    }
    private void OnEnable()
    {
        // Re-armed on every enable, so a reused popup starts a fresh 1.3-second countdown.
        boo = true;
        time = 0;
        
    }

     private void Start()
    {
       

        closebtn.onClick.AddListener(() => {

            // Closed by hand, so the auto-close must not run as well while the popup fades out.
            boo = false;
            MEventControl.MRequestNextQuestion.BroadCastEvent();
            MEventControl.MRequestAnswerViewInfo.BroadCastEvent();
            MUIViewManager.GetInstance().Hide_Current_UIView(UI_Enum.POP, UI_Effect_Enum.NORMAL);
            MEventControl.MRedPPos.BroadCastEvent(Vector3.zero);
            MEventControl.MShowAnswerRightEffet.BroadCastEvent();
        });
    }

    private void Update()
    {
        if (boo)
        {
            time += Time.deltaTime;
            if (time >= 1.3f)
            {
               
                MEventControl.MRequestNextQuestion.BroadCastEvent();
                MEventControl.MRequestAnswerViewInfo.BroadCastEvent();
                MUIViewManager.GetInstance().Hide_Current_UIView(UI_Enum.POP, UI_Effect_Enum.NORMAL);
                MEventControl.MRedPPos.BroadCastEvent(Vector3.zero);
                MEventControl.MShowAnswerRightEffet.BroadCastEvent();
                boo = false;
                time = 0;
            }
        }       
    }


}
