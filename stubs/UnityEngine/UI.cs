// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems,
// UnityEngine.Sprites): the widgets hold their values, and a button's onClick runs its listeners
// and the view file's persistent calls.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal class Persistent { public GameObject target; public string method; public object arg; }
        internal List<Persistent> persistent = new List<Persistent>();
        internal void AddPersistent(GameObject target, string method, object arg) => persistent.Add(new Persistent { target = target, method = method, arg = arg });

        internal UnityEventBase CloneWith(Dictionary<Object, Object> map)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            copy.persistent = persistent.Select(p => new Persistent { target = p.target != null && map.TryGetValue(p.target, out var t) ? (GameObject)t : p.target, method = p.method, arg = p.arg }).ToList();
            return copy;
        }

        /// <summary>A persistent call: SetActive on the target, or a public method of one of its components.</summary>
        protected void InvokePersistent(object dynamicArg)
        {
            foreach (var p in persistent.ToList())
            {
                // Unlike Unity, which calls the one method bound on a given component, this looks
                // through all the target's components for the first public method with that name
                // and one parameter, or none if no argument exists.
                if (!p.target) continue;
                if (p.method == "SetActive") { p.target.SetActive((bool)p.arg); continue; }
                var found = p.target.components.Select(c => (c, m: c.GetType().GetMethods().FirstOrDefault(m => m.Name == p.method && m.GetParameters().Length == (p.arg != null || dynamicArg != null ? 1 : 0))))
                    .FirstOrDefault(x => x.m != null);
                if (found.m == null) { Console.Error.WriteLine($"no method {p.method} on {p.target.name}"); continue; }
                var arg = p.arg ?? dynamicArg;
                Engine.Guard(() => found.m.Invoke(found.c, arg == null ? null : new[] { System.Convert.ChangeType(arg, found.m.GetParameters()[0].ParameterType) }));
            }
        }
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke()
        {
            // Runtime listeners run before the persistent calls, unlike Unity, which runs the
            // persistent calls first.
            foreach (var l in listeners.ToList()) Engine.Guard(() => l());
            InvokePersistent(null);
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void RemoveListener(UnityAction<T0> call) => listeners.Remove(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke(T0 arg)
        {
            foreach (var l in listeners.ToList()) Engine.Guard(() => l(arg));
            InvokePersistent(arg);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }

    public class BaseEventData { }
    public struct RaycastResult { public GameObject gameObject; }
    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem system) { }
        public Vector2 position { get; set; }
        public RaycastResult pointerCurrentRaycast { get; set; }
    }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }
        /// <summary>What lies under a point: with no layout here, the active raycast targets, topmost first.</summary>
        public void RaycastAll(PointerEventData data, List<RaycastResult> results) =>
            results.AddRange(Engine.AllObjects().Where(g => g.activeInHierarchy && g.GetComponent<UI.Graphic>() is UI.Graphic gr && gr.raycastTarget)
                .Reverse().Select(g => new RaycastResult { gameObject = g }));
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);
        public static EventFunction<IPointerClickHandler> pointerClickHandler => (h, d) => h.OnPointerClick((PointerEventData)d);
        public static EventFunction<IPointerDownHandler> pointerDownHandler => (h, d) => h.OnPointerDown((PointerEventData)d);
        public static EventFunction<IPointerUpHandler> pointerUpHandler => (h, d) => h.OnPointerUp((PointerEventData)d);
        public static bool Execute<T>(GameObject target, BaseEventData data, EventFunction<T> function) where T : IEventSystemHandler
        {
            var handlers = target.GetComponents<T>();
            foreach (var h in handlers) Engine.Guard(() => function(h, data));
            return handlers.Length > 0;
        }
    }

    public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.Sprites
{
    public static class DataUtility
    {
        /// <summary>
        /// Always the whole texture, unlike Unity, which returns the sprite's own UV rectangle
        /// within its texture or atlas.
        /// </summary>
        public static Vector4 GetOuterUV(Sprite sprite) => new Vector4(0, 0, 1, 1);
    }
}

namespace UnityEngine
{
    public struct TextGenerationSettings { }
    /// <summary>Text measure with no font here: each character is one font size wide.</summary>
    public class TextGenerator
    {
        readonly int size;
        public TextGenerator(int size) => this.size = size;
        public float GetPreferredWidth(string text, TextGenerationSettings settings) => (text ?? "").Length * size;
    }
    public struct UIVertex { public Vector3 position; public Color color; public Vector2 uv0; }
}

namespace UnityEngine.UI
{
    public class VertexHelper
    {
        readonly List<UIVertex> verts = new List<UIVertex>();
        readonly List<int> indices = new List<int>();
        public int currentVertCount => verts.Count;
        public void Clear() { verts.Clear(); indices.Clear(); }
        public void AddVert(UIVertex v) => verts.Add(v);
        public void AddTriangle(int a, int b, int c) => indices.AddRange(new[] { a, b, c });
    }

    public class Graphic : EventSystems.UIBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public RectTransform rectTransform => transform as RectTransform;
        /// <summary>
        /// Does nothing, unlike Unity, which sizes the rect transform to the sprite's pixel size.
        /// </summary>
        public void SetNativeSize() { }
        protected virtual void OnPopulateMesh(VertexHelper vh) { }
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public Sprite sprite;
        public float fillAmount = 1;
        public Type type;
        /// <summary>
        /// Writing this replaces sprite itself, unlike Unity, where overrideSprite is kept apart
        /// and clearing it shows the original sprite again.
        /// </summary>
        public Sprite overrideSprite { get => sprite; set => sprite = value; }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
        public int fontSize = 14;
        public bool supportRichText = true;
        public float preferredWidth => text.Length * fontSize;
        public float preferredHeight => fontSize;
        public float pixelsPerUnit => 1;
        public TextGenerator cachedTextGeneratorForLayout => new TextGenerator(fontSize);
        public TextGenerationSettings GetGenerationSettings(Vector2 extents) => new TextGenerationSettings();
    }

    public class Selectable : EventSystems.UIBehaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;
        public Image image { get => targetGraphic as Image ?? GetComponent<Image>(); set => targetGraphic = value; }
        public bool IsInteractable() => interactable;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue, maxValue = 1;
        float current;
        public float value
        {
            get => current;
            set
            {
                var v = Mathf.Clamp(value, minValue, maxValue);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class InputField : Selectable
    {
        public class SubmitEvent : UnityEvent<string> { }
        public class OnChangeEvent : UnityEvent<string> { }
        public SubmitEvent onEndEdit = new SubmitEvent();
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        string current = "";
        public string text
        {
            get => current;
            set
            {
                var v = value ?? "";
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class ScrollRect : EventSystems.UIBehaviour
    {
        public RectTransform content;
        public RectTransform viewport;
        public bool horizontal, vertical = true;
        public float verticalNormalizedPosition { get; set; }
    }

    public static class LayoutRebuilder
    {
        /// <summary>
        /// Does nothing, unlike Unity, which recalculates the layout of the given root and its
        /// children at once.
        /// </summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }
}
