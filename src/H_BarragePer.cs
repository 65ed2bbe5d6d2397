/*
 * Drives one pooled barrage bubble that scrolls left across the screen. ModelInit only stores the
 * avatar address and text. OnEnable applies them: it downloads the avatar, sizes the bubble to its
 * text and places it on one of two lanes. Update then moves the bubble and hands it back to
 * ObjectPool after 8 seconds, or as soon as the view changes or barrage is switched off.
 */
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class H_BarragePer : UIBase
{

    private Image _headima;
    private Text _txt;

    private Vector3 pos1, pos2;
    private bool boo = false;
    private string _headstr;
    private string _txtstr;
    private RectTransform tGoRT;
    private Sprite _headSprite;

    void Awake()
    {
        tGoRT = gameObject.GetComponent<RectTransform>();


        // The two lane positions are found by fixed scene paths, so that hierarchy must exist when
        // the bubble wakes.
        pos1 = GameObject.Find("Canvas/UIViewFather/BarragePerFather/Pos1").transform.localPosition;
        pos2 = GameObject.Find("Canvas/UIViewFather/BarragePerFather/Pos2").transform.localPosition;

        _headima = transform.Find("Img/head").GetComponent<Image>();
        _txt = transform.Find("Text").GetComponent<Text>();

    }

    /// <summary>
    /// 弹幕预制件  初始化
    /// </summary>
    /// <param name="_headtxt">头像路径</param>
    /// <param name="_contenttxt">文字内容</param>
    public void ModelInit(string _headtxt,string _contenttxt)
    {

       // These values take effect on the next OnEnable, so this must be called before the bubble
       // is activated.
       _headstr = _headtxt;
       _txtstr = _contenttxt;
    }

    

    float times = 0;
    void OnEnable()
    {
        times = 0;
        if (_headstr != string.Empty && _headstr != "")
        {
            StartCoroutine(RequestAvatar(_headima.gameObject, _headstr));
            
        }

        if (_txtstr != string.Empty && _txtstr != "")
        {
            _txt.text = _txtstr;

            // The text box is resized to the text's preferred width and the bubble to that width
            // plus 100; for example, text 240 wide gives a bubble 340 wide.
            _txt.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(CalcTextWidth(_txt)*1f, _txt.gameObject.GetComponent<RectTransform>().sizeDelta.y);
            tGoRT.sizeDelta = new Vector2((gameObject.GetComponentInChildren<Text>().gameObject.GetComponent<RectTransform>().sizeDelta.x + 100), tGoRT.sizeDelta.y);
            Vector2 vec = new Vector2((Screen.width * 0.5f + tGoRT.rect.width * tGoRT.pivot.x), Screen.height * 0.25f);
            tGoRT.localPosition = vec;
        }



        // The lane comes from the parity of the pool's index: an even index places the bubble at
        // Pos1 and an odd one at Pos2, replacing the position set above.
        if (Singleton<ObjectPool>.Ins.index % 2 == 0)
        {
            gameObject.transform.localPosition = pos1;
        }
        else
        {
            gameObject.transform.localPosition = pos2;
        }

        boo = true;
       
    }

    IEnumerator RequestAvatar(GameObject headObject, string url)
    {
        WWW www = new WWW(url);
        yield return www;

        if (www.error == null)
        {
            Texture2D liga = www.texture;
            
            Sprite tupianliga = Sprite.Create(liga, new Rect(0, 0, liga.width, liga.height), new Vector2(0.5f, 0.5f));
            headObject.GetComponent<CircleImage>().sprite = tupianliga;
            // The pooled bubble's previous avatar goes with its texture.
            if (_headSprite != null)
            {
                Destroy(_headSprite.texture);
                Destroy(_headSprite);
            }
            _headSprite = tupianliga;
        }
        www.Dispose();

    }


    void Update()
    {
        // Leaving the "Manin" view or switching barrage off resets the pool index and returns the
        // bubble at once.
        if (Singleton<Model_Singleton>.Ins.TheMbName != "Manin" || !Singleton<Model_Singleton>.Ins.isOpenTheBarrage)
        {
            Singleton<ObjectPool>.Ins.index = 0;
            Singleton<ObjectPool>.Ins.SetgameObject(gameObject);
        }

        if (boo)
        {
            times += Time.deltaTime;
            // At 175 units per second the bubble travels 1400 units in its 8 seconds.
            transform.localPosition += (Vector3.left * Time.deltaTime * 175);
            if (times >= 8)
            {
                Singleton<ObjectPool>.Ins.SetgameObject(gameObject);
            }
        }

    }

    public override UI_Layer layerType
    {
        get
        {
            return UI_Layer._Barrage;
        }
    }

    public override void Init()
    {
        return;
    }

    /// <summary>
    /// 计算字符串的实际宽度
    /// </summary>
    /// <param name="text">要计算的Text</param>
    /// <returns>文本的实际宽度（像素）</returns>
    private float CalcTextWidth(Text text)
    {
        TextGenerator textGen = text.cachedTextGeneratorForLayout;
        TextGenerationSettings setting = text.GetGenerationSettings(Vector2.zero);
        // Measured with zero extents so no wrapping limits the width, then divided by
        // pixelsPerUnit.
        return textGen.GetPreferredWidth(text.text, setting) / text.pixelsPerUnit;
    }
}
