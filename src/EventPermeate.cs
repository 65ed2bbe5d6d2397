/*
 * Lets a pointer press, release or click on this object also reach one chosen object below it.
 * Each handler re-raycasts at the pointer position and runs the same event on `target` if that
 * object is among the hits.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EventPermeate : MonoBehaviour, IPointerClickHandler,IPointerDownHandler,IPointerUpHandler {
    /// <summary>
    /// Hidden in the Inspector, so it must be set from code; while it is null or not under the
    /// pointer, events are dropped.
    /// </summary>
    [HideInInspector]
    public GameObject target;
    public void OnPointerDown(PointerEventData eventData)
    {
        PassEvent(eventData, ExecuteEvents.pointerDownHandler);
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        PassEvent(eventData, ExecuteEvents.pointerUpHandler);
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        PassEvent(eventData, ExecuteEvents.pointerClickHandler);
    }

    public void PassEvent<T>(PointerEventData data, ExecuteEvents.EventFunction<T> function)
          where T : IEventSystemHandler
    {
        var results = new System.Collections.Generic.List<RaycastResult>();
        EventSystem.current.RaycastAll(data, results);
        GameObject current = data.pointerCurrentRaycast.gameObject;
        for (int i = 0; i < results.Count; i++)
        {
             // Only the first hit equal to `target` receives the event, and only once, because of
             // the break.
             if (target == results[i].gameObject)
            {
                ExecuteEvents.Execute(results[i].gameObject, data, function);
                 break;
            }
        }
    }
}
