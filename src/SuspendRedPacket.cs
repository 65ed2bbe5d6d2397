/*
 * Floating red packet that circles around its spawn point and opens a reward popup when tapped.
 * OnSetSuspend must run first: it copies the mission ids and reward from a FloatCoinListItem and
 * sets the origin, phase and angular speed that FixedUpdate, Play and Stop rely on.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using EmbedSdk.Api;

public class SuspendRedPacket : MonoBehaviour
{
    string mid = "";
    string videoMissionId = "";
    int reward;
    public Vector3 offset;//抖动偏移
    public float frequency;//频率
    public bool playAwake;//播放显示抖动
    Vector3 originPosition;//创建之前的位置
    float tick;
    float angularSpeed;
    bool animate;//游动开关
    private void Start()
    {
    }
    public void Play()
    {
        transform.localPosition = originPosition;
        animate = true;
    }

    public void Stop()
    {
        transform.localPosition = originPosition;
        animate = false;
    }

    void FixedUpdate()
    {
        if (animate)
        {
            // angularSpeed is 2π/frequency per second, so one full circle takes `frequency` seconds.
            // For example, frequency 2 gives π per second and one loop every 2 seconds.
            tick += Time.fixedDeltaTime * angularSpeed;
            Vector3 nextPos = new Vector3(Mathf.Cos(tick) * offset.x, Mathf.Sin(tick) * offset.y, 0f);
            transform.localPosition = originPosition + nextPos;
        }
    }
    public void OnSetSuspend(FloatCoinListItem floatCoinList, Vector3 mPos)
    {
        mid = floatCoinList.missionId;
        videoMissionId = floatCoinList.videoMissionId;
        reward = floatCoinList.reward;

        // A zero frequency would make angularSpeed divide by zero, so it falls back to 1, giving
        // one circle per second.
        if (Mathf.Approximately(frequency, 0f))
        {
            frequency = 1f;
        }

        transform.localPosition = mPos;
        originPosition = transform.localPosition;

        // A random start phase in [0, 2π) keeps several packets from circling in step.
        tick = Random.Range(0f, 2 * Mathf.PI);
        angularSpeed = Mathf.PI * 2f / frequency;
        animate = playAwake;

    }
    public void Btn_GetSuspendReward()
    {
        Embed.Instance.ReportAdRewardClick("COIN_GET_SCREEN_AD_ID");
        // The int reward is passed on as text, so 50 becomes "50"; the packet then destroys its
        // own GameObject.
        MUIViewManager.GetInstance().Show_UIView(UIViewName.ToReceiveRedPacket_XuanFu, UI_Enum.POP, UI_Effect_Enum.NORMAL).GetComponent<PopAnswerRightRedPacket>().OnSetRedPacketView(mid, videoMissionId, reward.ToString(), "", "", ReadPacketType.SusppendT);
        Destroy(gameObject);
    }
}
