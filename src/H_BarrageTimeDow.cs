/*
 * Feeds barrage messages to ObjectPool. Responses arriving on H_GetBarrageConfig are queued, and
 * the BarrageDow coroutine dequeues them and spawns bubbles. Start fires the first data request,
 * prepares the pool and starts the coroutine. Btn_OpenOrClouseBarrage stops or restarts the
 * coroutine and mirrors the state into Model_Singleton, where the bubbles read it.
 */
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class H_BarrageTimeDow : MonoBehaviour
{
    public Transform tran;
    public Queue<CarouselMessageDto> queue_barrage = new Queue<CarouselMessageDto>();

    private bool isOpenTheBarrageDow = true;

    private Coroutine TheBarrage;

    void Awake()
    {
        MEventControl.H_GetBarrageConfig.Subscribe(GetBarrageConfig);
    }

    void OnDestroy()
    {
        MEventControl.H_GetBarrageConfig.RemoveEventHandler(GetBarrageConfig);
    }

    void Start()
    {
        MNetManager.GetInstance().GetBarrageData();
        Singleton<ObjectPool>.Ins.Init("Pop_Barrage", tran);

       TheBarrage = StartCoroutine("BarrageDow");
        Debug.Log("DM 默认开启携程,请求弹幕消息");
    }

    public void Btn_OpenOrClouseBarrage()
    {
        isOpenTheBarrageDow = !isOpenTheBarrageDow;
        if (isOpenTheBarrageDow)
        {
            Singleton<Model_Singleton>.Ins.isOpenTheBarrage = true;
            TheBarrage = StartCoroutine("BarrageDow");
        }
        else
        {
            Singleton<Model_Singleton>.Ins.isOpenTheBarrage = false;
            Debug.Log("DM 关掉协成");
            StopCoroutine(TheBarrage);
        }

    }

    IEnumerator BarrageDow()
    {
        // After a 2-second start delay, each cycle spawns up to two bubbles 2.6 seconds apart,
        // then waits 9.5 seconds, so one cycle lasts 12.1 seconds.
        yield return new WaitForSeconds(2f);

        while (true)
        {


            if (queue_barrage.Count>0)
            {
                CarouselMessageDto carousel = GetTheQueue();
                Singleton<ObjectPool>.Ins.GetGameObject(carousel.avatar, carousel.message);
            }

            yield return new WaitForSeconds(2.6f);

            if (queue_barrage.Count > 0)
            {
                CarouselMessageDto carousel = GetTheQueue();
                Singleton<ObjectPool>.Ins.GetGameObject(carousel.avatar, carousel.message);
            }
            yield return new WaitForSeconds(9.5f);



        }
    }

    /// <summary>
    /// 取弹幕
    /// </summary>
    CarouselMessageDto GetTheQueue()
    {
        // With four or fewer entries queued, more data is requested. The reply arrives later
        // through GetBarrageConfig, so this call still dequeues from the current queue, which
        // callers first check is non-empty.
        if (queue_barrage.Count <= 4)
        {
            MNetManager.GetInstance().GetBarrageData();
        }
        return    queue_barrage.Dequeue();
    }

    void GetBarrageConfig(string obj)
    {
        // Null or empty replies are ignored; otherwise every entry is appended behind those
        // already queued.
        if (obj != null && obj!=string.Empty)
        {
            Debug.Log("DM 弹幕回调已收到");
            BarrageConfig bb = JsonMapper.ToObject<BarrageConfig>(obj);

            for (int i = 0; i < bb.data.Count; i++)
            {
                queue_barrage.Enqueue(bb.data[i]);
            }
        }

    }





}
