// Stand-in for Unity's UI, UnityEvent and TextMesh Pro components: the fields the scripts set and
// read. Nothing is drawn; the host prints them.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class Canvas : MonoBehaviour
    {
        public float scaleFactor = 1;
    }

    public class CanvasGroup : MonoBehaviour
    {
        public float alpha = 1;
        public bool blocksRaycasts = true;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }

        internal UnityEvent Copy(Func<Delegate, Delegate> remap)
        {
            UnityEvent copy = new UnityEvent();
            foreach (UnityAction call in listeners) copy.listeners.Add((UnityAction)remap(call));
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    // Lays its active children out from left to right, spacing apart.
    public class HorizontalLayoutGroup : MonoBehaviour
    {
        public float spacing;

        void Update()
        {
            float x = 0;
            foreach (Transform child in transform.children)
            {
                if (!child.gameObject.activeSelf) continue;
                child.localPosition = new Vector3(x, 0, 0);
                x += ((RectTransform)child).sizeDelta.x + spacing;
            }
        }
    }

    /// <summary>
    /// No value, range or change event here, unlike Unity's Slider.
    /// </summary>
    public class Slider : MonoBehaviour
    {
    }

    // Dragging moves the content with the pointer.
    public class ScrollRect : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public RectTransform content;

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            // Here the raw pointer delta moves the content, with no bounds, elasticity or inertia;
            // Unity's ScrollRect limits it by its movement type.
            content.anchoredPosition += eventData.delta;
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.MonoBehaviour
    {
        public string text = "";
    }

    public class TMP_Dropdown : UnityEngine.MonoBehaviour
    {
        public class OptionData
        {
            public string text;

            public OptionData(string text)
            {
                this.text = text;
            }
        }

        public List<OptionData> options = new List<OptionData>();

        public void ClearOptions() => options.Clear();
    }
}
