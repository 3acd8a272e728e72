// Stand-in for UnityEngine.UI, UnityEngine.Events and UnityEngine.EventSystems: the UI pieces hold
// what is set on them (the host's show prints it), Button runs its onClick on a click, and the
// pointer interfaces are what the host's click, down, up and drag lines call. Touch input, canvas
// groups, the event system's raycast and the rect helpers are here too. The canvas lies over the
// screen at one unit a pixel, so a screen point is the world point of the same value.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>
    /// Listeners set in the inspector (target and method name) are copied with the object, as
    /// Unity's persistent calls are; listeners added from code are not.
    /// </summary>
    public abstract class UnityEventBase
    {
        internal readonly List<Persistent> persistent = new List<Persistent>();

        internal class Persistent
        {
            public Object target;
            public string method;
            public object argument;
        }

        /// <summary>
        /// The host's inspector wiring: the event calls method on target, with the fixed argument
        /// when one is given and else with the event's own.
        /// </summary>
        public void AddPersistentListener(Object target, string method, object argument = null)
        {
            persistent.Add(new Persistent { target = target, method = method, argument = argument });
        }

        protected void InvokePersistent(object arg)
        {
            foreach (Persistent p in persistent.ToList())
            {
                if (p.target) Runtime.Call(p.target, p.method, p.argument ?? arg);
            }
        }

        internal UnityEventBase CloneFor(Func<Object, Object> remap)
        {
            UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType());
            foreach (Persistent p in persistent) copy.persistent.Add(new Persistent { target = remap(p.target), method = p.method, argument = p.argument });
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        UnityAction calls;

        public void AddListener(UnityAction call) { calls += call; }

        public void Invoke()
        {
            InvokePersistent(null);
            calls?.Invoke();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        UnityAction<T0> calls;

        public void AddListener(UnityAction<T0> call) { calls += call; }

        public void Invoke(T0 arg)
        {
            InvokePersistent(arg);
            calls?.Invoke(arg);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData() { }

        public PointerEventData(EventSystem eventSystem) { }

        public Vector2 position;
        public GameObject pointerDrag;
        public bool dragging;
        public Camera pressEventCamera;
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    /// <summary>The scene's event system: a raycast finds the UI graphics under a point.</summary>
    public class EventSystem
    {
        public static EventSystem current = new EventSystem();

        /// <summary>Adds each active graphic that takes raycasts and whose rect holds the point, the last drawn first.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            foreach (GameObject g in Runtime.AllGameObjects().Reverse())
            {
                UI.Graphic graphic = g.GetComponent<UI.Graphic>();
                if (graphic == null || !graphic.raycastTarget || !g.activeInHierarchy) continue;
                RectTransform rect = (RectTransform)g.transform;
                if (rect.rect.Contains(rect.InverseTransformPoint(eventData.position))) raycastResults.Add(new RaycastResult { gameObject = g });
            }
        }
    }

    public interface IEventSystemHandler { }

    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }

    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }

    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }

    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }

    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }

    public static class ExecuteEvents
    {
        /// <summary>
        /// Runs the handlers of the nearest object, from target up through its parents, that has any
        /// active and enabled handler of type T; returns that object, or null.
        /// </summary>
        public static GameObject ExecuteHierarchy<T>(GameObject target, PointerEventData data, Action<T, PointerEventData> call) where T : IEventSystemHandler
        {
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                List<T> handlers = t.gameObject.GetComponents<T>().Where(h => !(h is Behaviour b) || b.isActiveAndEnabled).ToList();
                if (handlers.Count == 0) continue;
                foreach (T h in handlers) call(h, data);
                return t.gameObject;
            }
            return null;
        }
    }
}

namespace UnityEngine
{
    public enum TouchPhase { Began }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    /// <summary>Touch input: the host has a pointer and no touch screen, so no touch is down.</summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];

        public static Touch GetTouch(int index) { return touches[index]; }
    }

    /// <summary>A group of UI objects drawn with one alpha, which may let raycasts through.</summary>
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool blocksRaycasts = true;
    }

    /// <summary>A screen point is the world point of the same value.</summary>
    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) { return worldPoint; }

        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = screenPoint;
            return true;
        }

        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = rect.InverseTransformPoint(screenPoint);
            return true;
        }
    }

    public class Camera : Behaviour
    {
        public float nearClipPlane = 0.3f;

        /// <summary>The host's pointer points are world points already.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }

        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;
    using UnityEngine.EventSystems;

    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;

        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Image : Graphic
    {
        public Sprite sprite;

        float _fillAmount = 1f;

        /// <summary>Kept within 0 to 1, as Unity keeps it.</summary>
        public float fillAmount { get { return _fillAmount; } set { _fillAmount = Mathf.Clamp01(value); } }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (interactable) onClick.Invoke();
        }
    }

    /// <summary>How the canvas scales with the screen: 0 matches its width, 1 its height.</summary>
    public class CanvasScaler : MonoBehaviour
    {
        public float matchWidthOrHeight;
    }

    /// <summary>Clips its children to its rect.</summary>
    public class RectMask2D : MonoBehaviour { }

    /// <summary>Text typed by the host's type line; the edit ends at once.</summary>
    public class InputField : Selectable
    {
        public class SubmitEvent : UnityEvent<string> { }

        public string text = string.Empty;
        public SubmitEvent onEndEdit = new SubmitEvent();

        public void ActivateInputField() { }
    }

    public class VerticalLayoutGroup : Behaviour
    {
        public float spacing;
    }

    /// <summary>Lays nothing out; rects keep their size.</summary>
    public class ContentSizeFitter : Behaviour
    {
        public void SetLayoutHorizontal() { }

        public void SetLayoutVertical() { }
    }
}
