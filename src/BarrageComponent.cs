/*
 * Builds a scrolling row of messages: it clones a prefab loaded from Resources once per test
 * string under BarragNodeFarther and sizes its text and backing plate to fit. Each clone starts to
 * the right of the parent's centre at a quarter of the screen height. A coroutine per clone waits
 * a staggered delay and then tweens it leftward, hiding it when the move ends.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BarrageComponent : MonoBehaviour
{
    List<string> BarrageTestStr = new List<string>();
    public GameObject BarragNodeFarther;

    GameObject MBarragePerfab;

    void Start()
    {
        MBarragePerfab = Resources.Load("UIView_Perfabs/BarragePer") as GameObject;
        BarrageTestStr.Add("弹幕测shi长度与测试幕测shi长度与测123试");
        BarrageTestStr.Add("弹幕测Ahi长度与测试");
        BarrageTestStr.Add("恭喜某某某获得了某某某的金额");
        for (int i = 0; i < BarrageTestStr.Count; i++)
        {
            //用于阵地的克隆
            GameObject tempBoxObj = Instantiate(MBarragePerfab, BarragNodeFarther.transform);
            tempBoxObj.GetComponentInChildren<Text>().text = BarrageTestStr[i];
            //计算文字带出UI大小
            tempBoxObj.GetComponentInChildren<Text>().gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(CalcTextWidth(tempBoxObj.GetComponentInChildren<Text>()) * 1f, tempBoxObj.GetComponentInChildren<Text>().gameObject.GetComponent<RectTransform>().sizeDelta.y);
            //底板加上100个宽度
            RectTransform tempTFBoxRT = tempBoxObj.GetComponent<RectTransform>();
            // The plate is the measured text width plus 100; for example, 300-wide text gives a
            // 400-wide plate.
            tempTFBoxRT.sizeDelta = new Vector2(tempBoxObj.GetComponentInChildren<Text>().gameObject.GetComponent<RectTransform>().sizeDelta.x + 100, tempTFBoxRT.sizeDelta.y);
            //设置位置
            Vector2 tempVec2 = new Vector2(Screen.width * 0.5f + tempTFBoxRT.rect.width * tempTFBoxRT.pivot.x, Screen.height * 0.25f);
            // Adding width times pivot.x offsets the plate by its pivot-side width. With a 1920
            // screen, a 400 plate and pivot 0.5, x = 960 + 200 = 1160.
            tempTFBoxRT.localPosition = tempVec2;
            //移动
            StartCoroutine(MoveNextTest(tempTFBoxRT, i));
        }
    }
    /// <summary>
    /// 弹幕的协程
    /// </summary>
    /// <param name="rT">Rt.</param>
    private IEnumerator MoveNextTest(RectTransform rT, int num)
    {
        //跟弹幕送到对应挂在节点上计算弹幕顺序 这个等待时间自己来确定
        yield return new WaitForSeconds(num * 5);
        // Message i waits 5i seconds, and each move lasts 5 seconds, so messages run one after
        // another. The target mirrors the start x, and finished plates are deactivated, not
        // destroyed.
        rT.DOLocalMove(new Vector3(-Screen.width * 0.5f - rT.rect.width * rT.pivot.x, rT.localPosition.y, 0), 5f).SetEase(Ease.Linear).onComplete = () => {
            //改成重复使用idle方式
            rT.gameObject.SetActive(false);
        };
    }
    /// <summary>
    /// 计算文本的宽度
    /// </summary>
    /// <returns>The width of the text.</returns>
    /// <param name="text">Text.</param>
    float CalcTextWidth(Text text)
    {
        TextGenerator generator = text.cachedTextGeneratorForLayout;
        TextGenerationSettings setting = text.GetGenerationSettings(Vector2.zero);
        // Preferred width is measured with zero extents, then divided by pixelsPerUnit to match
        // RectTransform units.
        return generator.GetPreferredWidth(text.text, setting) / text.pixelsPerUnit;
    }
}
