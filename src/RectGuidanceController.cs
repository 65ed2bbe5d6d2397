using UnityEngine;

/// <summary>
/// The new-user guide mask: SetTarget moves its frame onto the target and sizes it to fit.
/// </summary>
public class RectGuidanceController : MonoBehaviour
{
    public RectTransform Frame;

    public void SetTarget(RectTransform target)
    {
        Frame.position = target.position;
        Frame.sizeDelta = target.sizeDelta;
    }
}
