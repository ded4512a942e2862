// Stand-in for Unity's event system over rects: each frame, before Update, the topmost rect under the
// pointer and its ancestors are the hovered chain; handlers that leave or join it get exit and enter;
// a left press and release over the same Button clicks it; a press on a drag handler followed by
// motion sends begin, drag and end.
using System.Collections.Generic;
using UnityEngine.InputSystem;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
        public Vector2 delta;
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    internal static class EventSystem
    {
        static List<GameObject> hovered = new List<GameObject>();
        static Button pressedButton;
        static GameObject dragged;
        static bool dragging;
        static Vector2 lastPosition;

        internal static void Process()
        {
            Mouse mouse = Mouse.current;
            PointerEventData data = new PointerEventData { position = mouse.position.ReadValue() };
            data.delta = data.position - lastPosition;
            lastPosition = data.position;

            List<GameObject> chain = new List<GameObject>();
            for (Transform t = TopmostAt(data.position); t != null; t = t.parent) chain.Add(t.gameObject);
            foreach (GameObject go in hovered)
            {
                if (!chain.Contains(go) && go.activeInHierarchy) Handle<IPointerExitHandler>(go, h => h.OnPointerExit(data));
            }
            foreach (GameObject go in chain)
            {
                if (!hovered.Contains(go)) Handle<IPointerEnterHandler>(go, h => h.OnPointerEnter(data));
            }
            hovered = chain;

            if (mouse.leftButton.wasPressedThisFrame)
            {
                pressedButton = Nearest<Button>(chain);
                dragged = Nearest<IDragHandler>(chain) is Component c ? c.gameObject : null;
            }
            // Any nonzero pointer motion while the button is held starts a drag here, whereas
            // Unity waits until the pointer has moved past the event system's drag threshold.
            if (dragged != null && mouse.leftButton.isPressed && data.delta.magnitude > 0)
            {
                if (!dragging) Handle<IBeginDragHandler>(dragged, h => h.OnBeginDrag(data));
                dragging = true;
                Handle<IDragHandler>(dragged, h => h.OnDrag(data));
            }
            if (mouse.leftButton.wasReleasedThisFrame)
            {
                if (dragging) Handle<IEndDragHandler>(dragged, h => h.OnEndDrag(data));
                if (pressedButton != null && Nearest<Button>(chain) == pressedButton) Run(() => pressedButton.onClick.Invoke());
                pressedButton = null;
                dragged = null;
                dragging = false;
            }
        }

        // Later in depth-first order is drawn on top; zero-size rects and subtrees under a CanvasGroup
        // that blocks no raycasts are not hit.
        static Transform TopmostAt(Vector2 point)
        {
            Transform top = null;
            foreach (GameObject go in EngineHost.AllObjects(true))
            {
                if (Blocked(go.transform)) continue;
                // Any RectTransform that contains the point is hit here, even with no Graphic on
                // it; Unity's GraphicRaycaster only hits Graphic components whose raycastTarget is
                // set.
                if (go.transform is RectTransform rect && rect.Contains(point)) top = rect;
            }
            return top;
        }

        static bool Blocked(Transform t)
        {
            for (; t != null; t = t.parent)
            {
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                if (group != null && !group.blocksRaycasts) return true;
            }
            return false;
        }

        static T Nearest<T>(List<GameObject> chain) where T : class
        {
            foreach (GameObject go in chain)
            {
                T found = go.GetComponent<T>();
                if (found != null) return found;
            }
            return null;
        }

        static void Handle<T>(GameObject go, System.Action<T> send)
        {
            foreach (Component c in go.components.ToArray())
            {
                // Disabled scripts still receive events here, since only destroyed ones are
                // skipped; Unity's ExecuteEvents sends only to behaviours that are active and
                // enabled.
                if (c is T handler && !c.destroyed) Run(() => send(handler));
            }
        }

        static void Run(System.Action action)
        {
            try
            {
                action();
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
