/*
 * A settings window fixed at 800 by 485: Awake sets the minimum and maximum sizes equal and sizes
 * the RectTransform to them. Closing removes the "Settings" taskbar entry and deactivates the
 * window, while minimizing only hides it through the base class.
 */
using UnityEngine;

public class SettingsWindow : Window {

    protected override void Start() {
        base.Start();
    }
    protected override void Awake() {
        base.Awake();
        minHeight = 485;
        minWidth = 800;
        maxHeight = minHeight;
        maxWidth = minWidth;
        canChangeSize = true;

        windowDimensions = new Vector2(minWidth, minHeight);  
        window.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, windowDimensions.x);
        window.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, windowDimensions.y);
    }

    protected override void Update() {
        base.Update();
    }

    public override void CloseWindow() {
        base.CloseWindow();
        // The name must match the one TaskBar.OpenSettings registers, because RemoveTask indexes
        // the dictionary directly and throws on a missing key.
        desktopManager.taskBar.GetComponent<TaskBar>().RemoveTask("Settings");       
        this.gameObject.SetActive(false);
    }

    public override void MinimizeWindow() {
        base.MinimizeWindow();
    }

}
