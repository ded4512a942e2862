using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

// set to visible in storetowerbutton, hidden at start, stops updating and hides after placing the tower
public class TowerImageDrag : MonoBehaviour
{
    Image towerImage;

    Mouse cm;
    bool isVisible;

    private void Awake() {
        towerImage = GetComponent<Image>();
    }

    private void Start() {
        cm = Mouse.current;
        // This runs in Start, so the image stays hidden until a store button shows it.
        SetVisibility(false);
    }

    private void Update() {
        if (isVisible) {
            // This copies the screen pixel position straight to world position, which only lines
            // up on a Screen Space Overlay canvas.
            transform.position = cm.position.ReadValue();
        }
    }

    public void SetVisibility(bool visible) {
        isVisible = visible;
        towerImage.enabled = isVisible;
    }
    public void SetImage(Sprite towerSprite, Color towerColor) {
        towerImage.sprite = towerSprite;
        towerImage.color = towerColor;
    }
}
