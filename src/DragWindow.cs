using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.EventSystems;

// moves the window that it is attached to
public class DragWindow : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {
    RectTransform windowTransform;
    Canvas canvas;

    bool cursorInRect;
    bool dragging;
    public bool canDrag = true;
    Vector2 offset;

    Mouse cm;

    private void Awake() {
        windowTransform = transform.parent.GetComponent<RectTransform>();
        canvas = GetComponentInParent<Canvas>();
    }

    private void Start() {
        cm = Mouse.current;
    }

    private void Update() {
        if (canDrag) {
            // will set "offset" if pressed and cursor is in the windows drag rectangle
            if (cm.leftButton.wasPressedThisFrame && cursorInRect) {
                // Stores the gap between the window and the cursor in canvas units, so the window
                // keeps its grab point instead of snapping its anchor to the cursor. Dividing by
                // scaleFactor turns screen pixels into anchored units; at scale 2, a 200 px move
                // shifts the window by 100.
                offset = windowTransform.anchoredPosition - cm.position.ReadValue() / canvas.scaleFactor;
                dragging = true;
            }
            // move window while mouse is still pressed and cursor is in window drag rectangle
            if (cm.leftButton.IsPressed() && dragging) {
                windowTransform.anchoredPosition = cm.position.ReadValue() / canvas.scaleFactor + offset;
            }
            // stop moving once released
            if (cm.leftButton.wasReleasedThisFrame) {
                // The release is checked without cursorInRect, so a drag still ends when the
                // cursor has left the bar.
                dragging = false;
            }
        }
    }

    public void OnPointerEnter(PointerEventData eventData) {
        cursorInRect = true;
    }

    public void OnPointerExit(PointerEventData eventData) {
        cursorInRect = false;
    }

    /// <summary>
    /// Clears both flags. When the window is hidden or closed, no exit event fires, so a stale
    /// cursorInRect would start a drag on the next click.
    /// </summary>
    public void ResetBools() { 
        cursorInRect = false;
        dragging = false;
    }
}
