/*
 * Shakes the UI element between (20,-20) and (-20,20) in ten 0.15 s yoyo loops, restarting after 2
 * s on each completion.
 */
using DG.Tweening;
using UnityEngine;

public class NewBehaviourScript : MonoBehaviour {
    void Start(){
        Tween tw = gameObject.GetComponent<RectTransform>().DOLocalMove(new Vector3(-20, 20, 0), 0.15f).SetLoops(10, LoopType.Yoyo).SetEase(Ease.Linear).ChangeStartValue(new Vector3(20, -20, 0));
        tw.onComplete = delegate {
            tw.Restart(true, 2);
        };
    }


    void Update () {
		
	} 
}
