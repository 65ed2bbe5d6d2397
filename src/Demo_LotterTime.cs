/*
 * Runs a one-second countdown towards a time string. PlayCountDown converts the string to a
 * millisecond target and restarts Show_BigTime. Each tick pushes mm:ss text into a queue, and
 * Update drains it into DjsType. When at most a second remains, the coroutine writes "0:00" to
 * Lottery_Model and ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class Demo_LotterTime : MonoBehaviour
{
    private Queue<string> queue = new Queue<string>();
    Coroutine XXC;

    public Text DjsType;

    public bool TheDjsBoo;

    // Update is called once per frame
    void Update()
    {
        if (queue.Count > 0)
        {
            DjsType.text = queue.Dequeue();
        }    
    }

    public void PlayCountDown(string _time)
    {
        if(XXC != null)
        {
            StopCoroutine(XXC);
            XXC = null;
        }
        Debug.Log("<color=red>开始倒计时</color>");
        
        // Ticks count 100 ns, so multiplying by 0.0001 gives milliseconds, the scale compared
        // against the timestamp in Show_BigTime.
        double th = (DateTime.Parse(_time).Ticks - 621356256000000000) * 0.0001;
        

        XXC = StartCoroutine(Show_BigTime(th));
    }

    string str;
    double n;
    IEnumerator Show_BigTime(double t)
    {
        while (true)
        {
            n = TimeFormatTools.GetTimestampForNetManager(2);
            double D3 = t - n;

            if (D3 <= 1000)
            {
                Singleton<Lottery_Model>.Ins.TimesDJS = "0:00";
                // XXC is still null when this runs inside StartCoroutine, before its first wait.
                if (XXC != null)
                {
                    StopCoroutine(XXC);
                }
                break;
            }
            System.DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0);
            // Example: 125000 ms left formats as 02:05. Hours are dropped, so 3725000 ms also
            // shows 02:05.
            dt = dt.AddMilliseconds(D3);
            str = dt.ToString("mm:ss");
            queue.Enqueue(str);
            yield return new WaitForSeconds(1);
        }
    }
}
