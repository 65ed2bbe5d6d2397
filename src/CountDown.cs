/*
 * Runs a lottery deadline countdown triggered by a CountDown_Lottery message. The message sends
 * one tip at once and starts a coroutine that runs once a second. Each pass recomputes the time
 * left from the deadline string, sends a tip, stores the mm:ss text in Lottery_Model and raises
 * Lottery_DJS. XXC holds the running coroutine, so a new message restarts the countdown instead of
 * running two at once.
 */
using System;

using System.Collections;

using UnityEngine;


/// <summary>
/// 大倒计时，在下一次倒计时到来之前通知用户“剩余抽奖时间将至”
/// </summary>

public class CountDown : Singleton<CountDown>
{
    private Coroutine XXC;
    public void Start()
    {

        Singleton<MessageManager>.Ins.EventListen(Info_id.CountDown_Lottery, PlayCountDown);
    }

    /// <summary>
    /// 创建携程Show_BigTime
    /// </summary>
    private void PlayCountDown(object obj)
    {
        if (XXC != null)
        {
            StopCoroutine(XXC);
            XXC = null;
        }

        // The message payload must be an object array with the deadline string at index 0.
        string _data = (obj as object[])[0] as string;

        double tTmSeconds, timeLeft;
        DateTime tGoDate = DateTime.Parse(_data);
        // Ticks are 100 ns each, so after the fixed offset is subtracted, multiplying by 0.0001
        // yields milliseconds, the unit in which the time left is later treated.
        double ll = (tGoDate.Ticks - 621356256000000000L) * 0.0001;
        tTmSeconds = TimeFormatTools.GetTimestampForNetManager(2);
        timeLeft = ll - tTmSeconds;

        Singleton<MessageManager>.Ins.Sendmessage(Info_id.G_ShowTips, "本次抽奖机会即将失效，剩余<color=red>" + new DateTime(1970, 1, 1, 0, 0, 0).AddMilliseconds(timeLeft).ToString("mm:ss")+"</color>");

        XXC = StartCoroutine(Show_BigTime(_data));
    }


    /// <summary>
    /// 收到用户领取抽奖时间信息后
    /// 开启大倒计时，并每秒发送剩余时间的提醒
    /// </summary>
    /// <param name="_time">截止时间</param>
    private IEnumerator Show_BigTime(string _time)
    {
        while (true)
        {
            double tTmSeconds,timeLeft;
            // Recomputed from the deadline on each pass, so delays in the one-second wait do not
            // add up.
            DateTime tGoDate = DateTime.Parse(_time);
            double ll = (tGoDate.Ticks - 621356256000000000L) * 0.0001;
            tTmSeconds = TimeFormatTools.GetTimestampForNetManager(2);
            timeLeft = ll - tTmSeconds;

            ///判断剩余时间是不是已经不足1秒
            if (timeLeft <= 1000)
            {
               
                Singleton<Lottery_Model>.Ins.TimesDJS = "0:00";

                if (Singleton<Model_Singleton>.Ins.TheMbName =="MyMain")
                {
                    Singleton<UIManager>.Ins.ClouseAllWindows(UI_Layer._FullScreen);
                    MNetManager.GetInstance().Get_GetMoney_Config();
                    MNetManager.GetInstance().GetMyInfo_Config();
                }
             

                StopCoroutine(XXC);
                break;
            }

            Singleton<MessageManager>.Ins.Sendmessage(Info_id.G_ShowTips, "本次抽奖机会即将失效，剩余<color=red>" + new DateTime(1970, 1, 1, 0, 0, 0).AddMilliseconds(timeLeft).ToString("mm:ss")+"</color>");
            // Only minutes and seconds are formatted: 95000 ms left gives 01:35.
            Singleton<Lottery_Model>.Ins.TimesDJS = new DateTime(1970, 1, 1, 0, 0, 0).AddMilliseconds(timeLeft).ToString("mm:ss");

            Singleton<MessageManager>.Ins.Sendmessage(Info_id.Lottery_DJS);

            yield return new WaitForSeconds(1);

        }
    }
}
