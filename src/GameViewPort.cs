/*
 * Tracks whether the pointer is over the game viewport using the event system's enter and exit
 * callbacks. While it is, each frame it passes the raw mouse position to the tower defense
 * manager, along with the game window's recorded position and size. Awake finds the window two
 * parents up and the desktop manager three parents up, so the viewport has to sit at that depth
 * under its Window.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.EventSystems;

// to be put on the viewport in the game window
// determines whether the mouse is inside the game window or not
public class GameViewPort : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {
    bool mouseIsOverGameWindow;
    DesktopManager desktopManager;
    TowerDefenseManager tdManager;
    Window gameWindow;
    Mouse cm;

    public void OnPointerEnter(PointerEventData eventData) {
        mouseIsOverGameWindow = true;
        Debug.Log("mouse is over game");
    }

    public void OnPointerExit(PointerEventData eventData) {
        mouseIsOverGameWindow = false;
        Debug.Log("mouse has left game");
    }
    private void Start() {
        cm = Mouse.current;
    }

    private void OnEnable() {

    }

    private void Awake() {
        desktopManager = transform.parent.parent.parent.gameObject.GetComponent<DesktopManager>();
        tdManager = FindObjectOfType<TowerDefenseManager>();
        gameWindow = transform.parent.parent.gameObject.GetComponent<Window>();
        if (gameWindow)
            Debug.Log("gamewindow in gameviewport is not null");
        else
            Debug.Log("gameWindow in gameviewport is null");
    }

    private void Update() {
        if (mouseIsOverGameWindow) {
            // windowPosition is the value Window.Update copies from transform.position each frame,
            // so it is the window's world position rather than its anchored position.
            tdManager.SetLocalMousePosition(cm.position.ReadValue(), gameWindow.windowPosition, gameWindow.windowDimensions);
        }
    }

    public bool IsMouseOverGameWindow() {
        return mouseIsOverGameWindow;
    }
}
