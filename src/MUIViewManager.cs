/*
 * Manages UI views under a canvas root that has two layers, full-screen and pop-up. Pop-ups shown
 * through Show_UIView wait in a queue where only the head is visible; hiding the head through
 * Hide_Current_UIView or Hide_UIView reveals the next one. ShowMore_UIView, HideMore_UIView and
 * Show_UIViewTest show or hide pop-ups outside that queue, and CurrenShow_UIView tracks which view
 * counts as on screen. Views are found by name under their layer or instantiated from Resources,
 * and DOTween fades or scales them on show and hide.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;


//UI_View 管理器

public class MUIViewManager
{
    
    #region 构建
    //内部用
    protected static MUIViewManager _instance;

    /// <summary>
    /// Root under the canvas. Init finds it by name or builds it, and Show_UIView rebuilds it if
    /// Unity has destroyed it.
    /// </summary>
    private GameObject _UI_Father;

   

    /// <summary>
    /// Parents of pop-up and full-screen views; every lookup by view name searches one of these
    /// two.
    /// </summary>
    private GameObject _Pop;
    private GameObject _FullScreen;
    /// <summary>
    /// Last view shown, or the queue head; read by Get_CurrentShowUI.
    /// </summary>
    private GameObject CurrenShow_UIView;

    /// <summary>
    /// Queued pop-ups. The head is the visible one, and the rest stay inactive until they reach the
    /// head.
    /// </summary>
    private Queue<GameObject> _UI_Queue = new Queue<GameObject>();

    /// <summary>
    /// 构造函数
    /// </summary>
    private MUIViewManager()
    {
        // The constructor is private, so GetInstance is the only way in; Show_UIView may call Init
        // again later.
        Init();
    }

    /// <summary>
    /// 获取当前类型的实例化对象
    /// </summary>
    /// <returns></returns>
    public static MUIViewManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = new MUIViewManager();
        }
        return _instance;
    }

    #endregion


    #region 管理器   UI 背景 弹窗

    /// <summary>
    /// 管理器初始化
    /// </summary>
    void Init()
    {
        //搜索一下根节点
        _UI_Father = GameObject.Find("UIViewFather");
        //如果没有找到一下操作
        if (!_UI_Father)
        {
            // Building the root requires an object named "Canvas" in the scene.
            var TempFindCanvas = GameObject.Find("Canvas").transform;
            _UI_Father = new GameObject("UIViewFather", typeof(RectTransform));
            _FullScreen = new GameObject("FULLSCREEN_VIEW", typeof(RectTransform));
            _Pop = new GameObject("POPUP_VIEW", typeof(RectTransform));

            _UI_Father.transform.SetParent(TempFindCanvas);
            _FullScreen.transform.SetParent(_UI_Father.transform);
            _Pop.transform.SetParent(_UI_Father.transform);

            SetRectTransform(_UI_Father);
            SetRectTransform(_Pop);
            SetRectTransform(_FullScreen);
        }
        else
        {
            // A root found in the scene must already have both layer children, or Find returns
            // null here.
            _FullScreen = _UI_Father.transform.Find("FULLSCREEN_VIEW").gameObject;
            _Pop = _UI_Father.transform.Find("POPUP_VIEW").gameObject;
        }
    }
    #region 设置
    /// <summary>
    /// 设置对象的锚点位置为 满屏铺开
    /// </summary>
    /// <param name="obj"></param>
    private void SetRectTransform(GameObject obj)
    {
        // The two edge calls zero the position and size, and the anchors set afterwards then
        // stretch the rect to cover its parent with no margin.
        obj.GetComponent<RectTransform>().SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0, 0);//左右
        obj.GetComponent<RectTransform>().SetInsetAndSizeFromParentEdge(RectTransform.Edge.Bottom, 0, 0);//上下
        obj.GetComponent<RectTransform>().anchorMin = Vector2.zero;
        obj.GetComponent<RectTransform>().anchorMax = Vector2.one;
    }
    #endregion
    #endregion


    #region 队列的使用方法
    /// <summary>
    /// 入队列
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="uiEffect"></param>
    public void EnterQueue(GameObject obj,UI_Effect_Enum uiEffect = UI_Effect_Enum.NORMAL)
    {
        _UI_Queue.Enqueue(obj);
        // The count is always above zero after the enqueue. The real test is whether obj is now
        // the head, which holds when the queue was empty before or obj was already its head. For
        // example, with A showing, B is queued and stays hidden until A is dequeued.
        if (_UI_Queue.Count > 0)
        {
            if(_UI_Queue.Peek().GetInstanceID() == obj.gameObject.GetInstanceID())
            {
                ShowEffect(obj,uiEffect);
                CurrenShow_UIView = obj;
            }
        }
    }
    /// <summary>
    /// 出队列
    /// </summary>
    /// <param name="uiEffect"></param>
    public void DuqueQueue(UI_Effect_Enum uiEffect = UI_Effect_Enum.NORMAL)
    {
        if(_UI_Queue.Count > 0)
        {
            // The head may keep fading after it leaves the queue, because a NORMAL hide
            // deactivates it only when the tween ends.
            HideEffect(_UI_Queue.Peek(), uiEffect);
            _UI_Queue.Dequeue();
            if(_UI_Queue.Count > 0)
            {
                // The next head is only activated, with no show effect or fade.
                _UI_Queue.Peek().SetActive(true);
                CurrenShow_UIView = _UI_Queue.Peek().gameObject;
            }
            else
            {
                // With the queue emptied, no pop-up counts as on screen.
                CurrenShow_UIView = null;
            }
        }
        else
        {
            CurrenShow_UIView = null;
        }
    }
    #endregion


    #region 对外 显示隐藏方法 不加进队列

    /// <summary>
    /// 测试生成方法
    /// </summary>
    /// <param name="name"></param>
    /// <param name="uiType"></param>
    /// <param name="uiEffect"></param>
    /// <returns></returns>
    public GameObject Show_UIViewTest(string name, UI_Enum uiType = UI_Enum.POP, UI_Effect_Enum uiEffect = UI_Effect_Enum.NORMAL)
    {
        Transform findObj = null;

        switch (uiType)
        {
            case UI_Enum.POP:
                findObj = _Pop.transform.Find(name);
                if (findObj)
                {
                    // A pop-up already under the layer is shown again in place; neither the queue
                    // nor the current view changes.
                    ShowEffect(findObj.gameObject, uiEffect);
                    return findObj.gameObject;
                }

                var tmpObj = Object.Instantiate(Resources.Load(string.Format("UIView_Perfabs/{0}", name)), _Pop.transform) as GameObject;
                tmpObj.SetActive(false);
                tmpObj.name = name;
                ShowEffect(tmpObj, uiEffect);
                return tmpObj;
            case UI_Enum.FULLSCREEN:
                findObj = _FullScreen.transform.Find(name);
                if (findObj)
                {
                    findObj.gameObject.transform.localScale = new Vector3(1, 1, 1);
                    ShowEffect(findObj.gameObject, uiEffect);
                    return findObj.gameObject;
                }

                var tmpFullScreenObj = Object.Instantiate(Resources.Load(string.Format("UIView_Perfabs/{0}", name)), _FullScreen.transform) as GameObject;
                tmpFullScreenObj.SetActive(false);
                tmpFullScreenObj.name = name;
                tmpFullScreenObj.gameObject.transform.localScale = new Vector3(1, 1, 1);
                ShowEffect(tmpFullScreenObj, uiEffect);
                return tmpFullScreenObj;
        }
        return findObj.gameObject;
    }

    /// <summary>
    /// 获取当前正在显示的UI
    /// </summary>
    /// <returns></returns>
    public GameObject Get_CurrentShowUI()
    {
        // Unity's null test also catches a destroyed view, so a view destroyed elsewhere is
        // returned as plain null.
        if(CurrenShow_UIView != null)
        {
            return CurrenShow_UIView;
        }

        return null;
    }

    /// <summary>
    /// 隐藏一个UI
    /// </summary>
    /// <param name="name">UI的名称</param>
    /// <param name="uiType">界面出入方式类型</param>
    /// <param name="uiEffect">动画效果类型</param>
    public void HideMore_UIView(string name, UI_Enum uiType = UI_Enum.POP, UI_Effect_Enum uiEffect = UI_Effect_Enum.NORMAL)
    {
        Transform findObj = null;

        switch (uiType)
        {
            // Only pop-ups are handled. The current view falls back to the queue head, or null,
            // before the named view is hidden, and the queue itself is left as it is.
            case UI_Enum.POP:
                findObj = _Pop.transform.Find(name);
                if (findObj)
                {
                    if (_UI_Queue.Count > 0)
                    {
                        CurrenShow_UIView = _UI_Queue.Peek().gameObject;
                    }
                    else
                    {
                        CurrenShow_UIView = null;
                    }
                    
                    HideEffect(findObj.gameObject, uiEffect);
                    return;
                }
                break;
        }
    }

    /// <summary>
    /// 展示一个UI
    /// </summary>
    /// <param name="name">UI的名称</param>
    /// <param name="uiType">界面出入方式类型</param>
    /// <param name="uiEffect">动画效果类型</param>
    /// <returns></returns>
    public GameObject ShowMore_UIView(string name, UI_Enum uiType = UI_Enum.POP, UI_Effect_Enum uiEffect = UI_Effect_Enum.NORMAL)
    {
        Transform findObj = null;

        switch (uiType)
        {
            case UI_Enum.POP:
                findObj = _Pop.transform.Find(name);
                if (findObj)
                {
                    // Deactivating first lets ShowEffect reset the fade and reactivate the view,
                    // so showing an open view replays its effect.
                    findObj.gameObject.SetActive(false);
                    ShowEffect(findObj.gameObject, uiEffect);
                    CurrenShow_UIView = findObj.gameObject;
                    return findObj.gameObject;
                }
                var tmpObj = Object.Instantiate(Resources.Load(string.Format("UIView_Perfabs/{0}", name)), _Pop.transform) as GameObject;
                tmpObj.name = name;
                tmpObj.SetActive(false);
                ShowEffect(tmpObj, uiEffect);
                CurrenShow_UIView = tmpObj;
                return tmpObj;
        }
        return null;
    }
    #endregion


    #region 加入队列的方法

    /// <summary>
    /// 展示一个UI
    /// </summary>
    /// <param name="name">UI的名称</param>
    /// <param name="uiType">界面出入方式类型</param>
    /// <param name="uiEffect">动画效果类型</param>
    /// <returns></returns>
    public GameObject Show_UIView(string name, UI_Enum uiType = UI_Enum.POP, UI_Effect_Enum uiEffect = UI_Effect_Enum.NORMAL)
    {
        // Unity's overloaded null check is true for a destroyed root too, so a root lost with its
        // scene is rebuilt here, and the pop-ups queued under the old one go with it.
        if(_UI_Father == null)
        {
            _UI_Queue.Clear();
            Init();
        }

        switch (uiType)
        {
            case UI_Enum.POP:
                var findObj = _Pop.transform.Find(name);
                if (findObj)
                {
                    // A view already queued is not queued twice: shown again at the head, left
                    // waiting behind it.
                    if (_UI_Queue.Contains(findObj.gameObject))
                    {
                        if (_UI_Queue.Peek() == findObj.gameObject)
                        {
                            findObj.gameObject.SetActive(false);
                            ShowEffect(findObj.gameObject, uiEffect);
                        }
                        return findObj.gameObject;
                    }
                    // The view is deactivated before queuing, because if another pop-up holds the
                    // head this one must stay hidden until DuqueQueue reaches it.
                    findObj.gameObject.SetActive(false);
                    EnterQueue(findObj.gameObject, uiEffect);
                    return findObj.gameObject;
                }
                // Prefabs are loaded from Resources under "UIView_Perfabs/" plus the view name.
                var tmpObj = Object.Instantiate(Resources.Load(string.Format("UIView_Perfabs/{0}",name)),_Pop.transform) as GameObject;
                tmpObj.name = name;
                // The new copy is named after the prefab so that later Find calls by name locate
                // it instead of making another.
                tmpObj.SetActive(false);
                EnterQueue(tmpObj, uiEffect);
                return tmpObj;
        }
        return null;
    }

   /// <summary>
   /// 关闭当前队列中的Ui
   /// </summary>
   /// <param name="uiType"></param>
   /// <param name="uiEffect"></param>
    public void Hide_Current_UIView(UI_Enum uiType = UI_Enum.POP, UI_Effect_Enum uiEffect = UI_Effect_Enum.NORMAL)
    {
        switch (uiType)
        {
            case UI_Enum.POP:
                // Only pop-ups use the queue: the head is hidden and the next one, if any, is
                // activated.
                if (_UI_Queue.Count > 0)
                {
                    DuqueQueue(uiEffect);
                }
                break;
        }
    }
    /// <summary>
    /// 设置隐藏UI
    /// </summary>
    /// <param name="name"></param>
    /// <param name="uiEffect"></param>
    public void Hide_UIView(string name, UI_Enum uiType = UI_Enum.POP, UI_Effect_Enum uiEffect = UI_Effect_Enum.NORMAL)
    {
        switch (uiType)
        {
            case UI_Enum.POP:
                var findObj = _Pop.transform.Find(name);
                if (findObj)
                {
                    // The name only has to exist under the pop-up layer; what gets hidden is the
                    // queue head, whichever view that is.
                    if (_UI_Queue.Count > 0)
                    {
                        DuqueQueue(uiEffect);
                        return;
                    }
                }
                break;
            case UI_Enum.FULLSCREEN:
                var findObj1 = _FullScreen.transform.Find(name);
                if (findObj1)
                {
                    // Full-screen views are not queued, so the named one is hidden directly.
                    HideEffect(findObj1.gameObject, uiEffect);
                    return;
                }
                break;
        }       
    }
    #endregion

    #region 显示隐藏动画
    /// <summary>
    /// 弹出动画
    /// </summary>
    /// <param name="obj"></param>
    void ShowEffect(GameObject obj,UI_Effect_Enum ueType = UI_Effect_Enum.NORMAL)
    {
        // A hide still fading out would deactivate the view once it is shown again.
        if (obj.GetComponent<Image>() != null)
        {
            obj.GetComponent<Image>().DOKill();
        }
        if (obj.GetComponent<RawImage>() != null)
        {
            obj.GetComponent<RawImage>().DOKill();
        }

        #region 弹出的均先透明化
        // For NORMAL the view is set to half alpha at once, unless it is named "Pop_ProGetReward";
        // it is then activated and faded up below.
        switch (ueType)
        {
            case UI_Effect_Enum.NORMAL:
                //背景初始
                if(obj.name != "Pop_ProGetReward")
                {
                    if (obj.GetComponent<Image>() != null)
                    {
                        obj.GetComponent<Image>().DOFade(0.5f, 0);
                    }
                    if (obj.GetComponent<RawImage>() != null)
                    {
                        obj.GetComponent<RawImage>().DOFade(0.5f, 0);
                    }
                }
                break;
        }

        obj.SetActive(true);

        #endregion

        #region 配置显示动画效果
        // NORMAL fades to 0.85 over 0.3 s; the Image is skipped for "Pop_ProGetReward", but a
        // RawImage is faded whatever the name. SCALE_EFFECT grows the view to 1.2 over 0.8 s.
        // Other values only activate the view.
        switch (ueType)
        {
            case UI_Effect_Enum.NORMAL:
                //目标 动画
                if (obj.GetComponent<Image>() != null)
                {
                    if(obj.name != "Pop_ProGetReward")
                    {
                        obj.GetComponent<Image>().DOFade(0.85f, 0.3f);
                    }
                }
                if (obj.GetComponent<RawImage>() != null)
                {
                    obj.GetComponent<RawImage>().DOFade(0.85f, 0.3f);
                }
                break;
            case UI_Effect_Enum.SCALE_EFFECT:
                // The return to scale 1 over 1 s starts from OnComplete, so the two steps play one
                // after the other.
                obj.transform.DOScale(1.2f, 0.8f).OnComplete(() =>
                {
                    obj.transform.DOScale(1f, 1f);
                });
                break;
        }
        #endregion
    }

    /// <summary>
    /// 隐藏动画
    /// </summary>
    /// <param name="obj"></param>
    void HideEffect(GameObject obj, UI_Effect_Enum ueType = UI_Effect_Enum.NORMAL)
    {
        #region 配置隐藏动画
        // For NORMAL, a view with an Image, unless named "Pop_ProGetReward", fades to half alpha
        // over 0.3 s and is deactivated when that ends. Otherwise a RawImage does the same over
        // 0.2 s, and a view with neither is deactivated at once. Every other effect deactivates at
        // once.
        switch (ueType)
        {
            case UI_Effect_Enum.NORMAL:
                //目标 动画
                if (obj.GetComponent<Image>() != null)
                {
                    if(obj.name != "Pop_ProGetReward")
                    {
                        obj.GetComponent<Image>().DOFade(0.5f, 0.3f).onComplete = () =>
                        {
                            obj.SetActive(false);
                        };
                        // Returning here keeps a view that has both components from starting a
                        // second fade on its RawImage.
                        return;
                    }
                }
                if (obj.GetComponent<RawImage>() != null)
                {
                    obj.GetComponent<RawImage>().DOFade(0.5f, 0.2f).onComplete = () =>
                    {
                        obj.SetActive(false);
                    };
                    return;
                }
                obj.SetActive(false);
                break;
            case UI_Effect_Enum.SCALE_EFFECT:
                obj.SetActive(false);
                break;
            case UI_Effect_Enum.SHRINK_EFFECT:
                obj.SetActive(false);
                break;
            default:
                obj.SetActive(false);
                break;
        }
        #endregion
    }
    #endregion
}
