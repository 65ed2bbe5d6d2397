/*
 * Countdown label. InitItem starts a coroutine that shows the time left until the given end time
 * as mm:ss, once per second. When 1000 ms or less remain, it hides the ZS child, clears the text
 * and stops, then closes full-screen windows and asks the network manager for fresh money and
 * profile config.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class M_ZItem : MonoBehaviour
{
    public Text text;
    private string sj = "";
    private Coroutine enumerable;
    private void Start(){
        
    }

    public void InitItem(string times){
        sj = times;
        if (this.gameObject.activeSelf){
            // Calling InitItem while a countdown is running stops it without starting a new one,
            // so a second call turns it off.
            if (enumerable == null){
                enumerable = StartCoroutine(updateMainLotteryProgress(sj));
            } else{
                StopCoroutine(enumerable);
                enumerable = null;
            }
            
        }
    }

    IEnumerator updateMainLotteryProgress(string times){
        while (true){
            var endTime = System.DateTime.Parse(times);
            // Ticks are 100 ns, so multiplying the offset ticks by 0.0001 gives milliseconds, the
            // unit compared with n.
            var s = (endTime.Ticks - 621356256000000000L) * 0.0001;
            var n = TimeFormatTools.GetTimestampForNetManager(2);
            var time = (s - n);
            if (time <= 1000){
                this.gameObject.transform.Find("ZS").gameObject.SetActive(false);
                text.text = "";
                if (enumerable == null){
                    StopAllCoroutines();
                } else{
                    StopCoroutine(enumerable);
                    enumerable = null;
                }
                Singleton<UIManager>.Ins.ClouseAllWindows(UI_Layer._FullScreen);
                MNetManager.GetInstance().Get_GetMoney_Config();
                MNetManager.GetInstance().GetMyInfo_Config();
                break;
            } else{
                // Adding the remaining milliseconds to a zero-time date and formatting mm:ss drops
                // the hours, so 3,725,000 ms shows 02:05.
                var remain = new System.DateTime(1970, 1, 1, 0, 0, 0).AddMilliseconds(time);
                text.text = remain.ToString("mm:ss");
            }
            yield return new WaitForSeconds(1);
        }

        yield return null;
    }
}
