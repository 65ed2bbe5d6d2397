/*
 * Toggle switch for the barrage. Each click slides the knob between x = 15 (open sprites) and x =
 * -15 (closed sprites), then toggles H_BarrageTimeDow, which is found at a fixed scene path.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpenThebarrage : MonoBehaviour
{

    public Button btn;


    private H_BarrageTimeDow _brgtd;

    public Image bckImg;

    public Image btnIma;

    private Sprite ImaOpen, Imaclouse;
    private Sprite ImaOpenBtn, ImaclouseBtn;

    private void Start()
    {

        // The four sprites are loaded from Resources once, at start.
        ImaOpen = Resources.Load<Sprite>("H_Images/Barrage/bullet chat open bg");
        Imaclouse = Resources.Load<Sprite>("H_Images/Barrage/bullet chat close bg");

        ImaOpenBtn = Resources.Load<Sprite>("H_Images/Barrage/bullet chat open");
        ImaclouseBtn = Resources.Load<Sprite>("H_Images/Barrage/bullet chat close");
        
        _brgtd = GameObject.Find("Canvas/UIViewFather/BarragePerFather").GetComponent<H_BarrageTimeDow>();

        btn.onClick.AddListener(() =>
        {
            // These are exact float comparisons: if the knob sits at neither 15 nor -15, the
            // sprites stay as they are, yet the barrage still toggles below.
            if (btn.transform.localPosition.x == 15)
            {
                
                btn.transform.localPosition = new Vector3(-15, 0, 0);               
                bckImg.sprite = Imaclouse;
                btnIma.sprite = ImaclouseBtn;
            }
            else if (btn.transform.localPosition.x == -15)
            {
               
                btn.transform.localPosition = new Vector3(15, 0, 0);               
                bckImg.sprite = ImaOpen;
                btnIma.sprite = ImaOpenBtn;
            }

            _brgtd.Btn_OpenOrClouseBarrage();
        });
    }

    private void Update()
    {

    }
}
