/*
 * Base for views opened by UIManager, which reads layerType and calls Init.
 */
using UnityEngine;

public abstract class UIBase : MonoBehaviour
{
    public abstract UI_Layer layerType { get; }
    public abstract void Init();
}
