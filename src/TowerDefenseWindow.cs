/*
 * Sizes the game window in Awake halfway between its 640 by 360 minimum and a maximum of seven
 * eighths of the screen resolution. Closing removes the "Software Siege" taskbar entry and
 * deactivates the window, and minimizing hides it through the base class.
 */
using UnityEngine;

public class TowerDefenseWindow : Window {

    protected override void Start() {
        base.Start();
    }
    protected override void Awake() {
        base.Awake();
        minHeight = 360;
        minWidth = 640;
        maxHeight = Screen.currentResolution.height - Screen.currentResolution.height / 8;
        maxWidth = Screen.currentResolution.width - Screen.currentResolution.width / 8;
        canChangeSize = true;
        // For a 1920 by 1080 screen the maximum is 1680 by 945, giving a starting size of 1160 by
        // 652.5.
        windowDimensions = new Vector2((maxWidth + minWidth) / 2, (maxHeight + minHeight) / 2);
        window.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, windowDimensions.x);
        window.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, windowDimensions.y);
    }

    protected override void Update() {
        base.Update();
    }

    public override void CloseWindow() {
        base.CloseWindow();
        desktopManager.taskBar.GetComponent<TaskBar>().RemoveTask("Software Siege");
        this.gameObject.SetActive(false);
    }

    public override void MinimizeWindow() {
        base.MinimizeWindow();
    }

}
