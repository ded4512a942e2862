/*
 * A mail window fixed at 470 by 400: Awake sets the minimum and maximum sizes equal, sizes the
 * RectTransform to them and turns off dragging on the child drag handle. Its Update only raises
 * the window on click and does not record windowPosition the way the base does. Closing and
 * minimizing both deactivate the GameObject instead of fading it.
 */
using UnityEngine;

public class MailWindow : Window {
    DragWindow dragWindow;

    protected override void Start() {
        base.Start();
    }
    protected override void Awake() {
        base.Awake();
        minHeight = 400;
        minWidth = 470;
        maxHeight = minHeight;
        maxWidth = minWidth;
        canChangeSize = false;

        windowDimensions = new Vector2(minWidth, minHeight);
        window.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, windowDimensions.x);
        window.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, windowDimensions.y);

        dragWindow = GetComponentInChildren<DragWindow>();
        if (dragWindow) {
            // With canDrag false, DragWindow.Update ignores the mouse entirely, so the window
            // stays where the layout placed it.
            dragWindow.canDrag = false;
        } else {
            Debug.LogWarning("dragwindow is null in mail window script");
        }
    }
    protected override void Update() {

        if (cm.leftButton.wasPressedThisFrame && cursorInRect) {
            BringWindowToFront();
        }
    }

    public override void CloseWindow() {
        base.CloseWindow();
        this.gameObject.SetActive(false);

    }

    // set the drag for the respective bools to false for the window, deactivate window
    public override void MinimizeWindow() {
        if (windowBar) {
            windowBar.GetComponent<DragWindow>().ResetBools();
        } else {
            Debug.LogWarning("windowbar is null");
        }
        this.gameObject.SetActive(false);
    }
}
