/*
 * A resizable store window that sizes itself in Awake from the screen resolution. In Start it
 * wires each child StoreTowerButton's click to show that tower's name in tempText. Closing removes
 * its taskbar entry and deactivates the window, and minimizing hides it through the base class.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class StoreWindow : Window
{
    public TMPro.TextMeshProUGUI tempText;

    public void SetTempText(string towerName) {
        Debug.Log("THING2: " + towerName);
        tempText.text = "Tower Name: " + towerName;
    }

    protected override void Start() {
        base.Start();

        StoreTowerButton[] allButtons = GetComponentsInChildren<StoreTowerButton>();
        for (int i = 0; i < allButtons.Length; i++) {
            StoreTowerButton button = allButtons[i];
            // Copying allButtons[i] into a local gives each lambda its own button, so every
            // listener reports the button it was added to rather than a shared loop index.
            allButtons[i].GetComponent<Button>().onClick.AddListener(() => { Debug.Log("THING", button.gameObject); SetTempText(button.storedTower.towerName); });
        }
    }
    protected override void Awake() {
        base.Awake();
        minHeight = 390;
        minWidth = 580;
        // The maximum is seven eighths of the screen using integer division: a 1920 by 1080
        // display gives 1680 by 945.
        maxHeight = Screen.currentResolution.height - Screen.currentResolution.height / 8;
        maxWidth = Screen.currentResolution.width - Screen.currentResolution.width / 8;
        canChangeSize = true;

        // The start size is a quarter of the sum of min and max, which for that display is 565 by
        // 333.75.
        windowDimensions = new Vector2((maxWidth + minWidth) / 4, (maxHeight + minHeight) / 4);
        window.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, windowDimensions.x);
        window.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, windowDimensions.y);
    }

    protected override void Update() {
        base.Update();
    }

    public override void CloseWindow() {
        base.CloseWindow();
        desktopManager.taskBar.GetComponent<TaskBar>().RemoveTask("Dark Tower Market");
        this.gameObject.SetActive(false);                                         
    }

    public override void MinimizeWindow() {
        base.MinimizeWindow();
    }

}
