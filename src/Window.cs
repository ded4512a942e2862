using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.EventSystems;

// The window that is opened via the taskbar
public abstract class Window : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {

    public Vector2 windowPosition;
    public Vector2 windowDimensions;
    public Vector2 originalPosition;
    protected bool cursorInRect;
    protected bool dragging;
    protected bool canChangeSize;
    protected float minWidth;
    protected float maxWidth;
    protected float minHeight;
    protected float maxHeight;
    
    

    protected Mouse cm;
    protected DesktopManager desktopManager;

    protected RectTransform window;
    protected GameObject windowBar;
    protected CanvasGroup canvasGroup;

    protected virtual void Awake() {
        // Every window needs a child named "WindowBar" with a DragWindow component. Otherwise this
        // throws before the other fields are set.
        windowBar = transform.Find("WindowBar").gameObject;

        desktopManager =  GetComponentInParent<DesktopManager>();
        window = GetComponent<RectTransform>();

        canvasGroup = GetComponent<CanvasGroup>();

        // Closing returns the window here, so the position must be captured before any drag.
        originalPosition = transform.position;
    }
    protected virtual void Start() {
        cm = Mouse.current;
    }

    // if the user clicks in the window, bring the window forward
    protected virtual void Update() {
        if (cm.leftButton.wasPressedThisFrame && cursorInRect) {
        
            BringWindowToFront();


        }
        // This is kept updated every frame for GameViewPort to use in its local mouse maths.
        windowPosition = transform.position;
    }

    // base function should always be called first, hide the window for reuse
    public virtual void CloseWindow() {
        if (windowBar) {
            windowBar.GetComponent<DragWindow>().ResetBools();
        } else {
            Debug.LogWarning("windowbar is null");
        }
        // Moves the window back to where it was in Awake, so a reopened window does not appear
        // where it was dragged.
        transform.position = originalPosition;
    }

    // set the drag for the respective bools to false for the window, deactivate window
    public virtual void MinimizeWindow() {
        if (windowBar) {
            windowBar.GetComponent<DragWindow>().ResetBools();
        } else {
            Debug.LogWarning("windowbar is null");
        }
        // Hiding through the CanvasGroup keeps the object active, so it keeps running Update and
        // its taskbar button can bring it back with UnHide.
        Hide();
    }

    // move the window to the second to last place in its parent for rendering in front of other windows
    public void BringWindowToFront() {
        // This assumes the last sibling is something that must stay on top, so the window goes
        // second to last. With only one child the index would be -1.
        transform.SetSiblingIndex(transform.parent.childCount - 2);
    }

    void Hide() {
        canvasGroup.alpha = 0;
        // Without this, a hidden window would still catch clicks and pointer events.
        canvasGroup.blocksRaycasts = false;
    }

    public void UnHide() {
        canvasGroup.alpha = 1;
        canvasGroup.blocksRaycasts = true;
        BringWindowToFront();
    }

    public void OnPointerEnter(PointerEventData eventData) {
        cursorInRect = true;
    }

    public void OnPointerExit(PointerEventData eventData) {
        cursorInRect = false;
    }
}
