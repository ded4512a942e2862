using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

// sits on each respective store window tower button and stores each tower
public class StoreTowerButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {
    public TowerStatsSO storedTower;
    public TowerDefenseManager towerDefenseManager;

    TowerImageDrag towerImageDrag;

    Image buttonImage;
    TextMeshProUGUI buttonText;
    bool cursorInRect;
    bool currentlyPlacing;

    // set by the user in the tower scriptable object
    Image towerImageComponent;

    Mouse cm;

    private void Awake() {
        Image[] images = GetComponentsInChildren<Image>();

        for (int i = 0; i < images.Length; i++) {
            if (images[i].gameObject.name.Equals("TowerImage")) {
                towerImageComponent = images[i];
            }
        }

        buttonText = GetComponentInChildren<TextMeshProUGUI>();
        towerDefenseManager = FindObjectOfType<TowerDefenseManager>();
        towerImageDrag = FindObjectOfType<TowerImageDrag>();    
    }

    // read stored tower info and pass some of it to other components
    private void Start() {
        cm = Mouse.current;
        // The n0 format groups the digits, e.g. 1500 becomes "1,500".
        buttonText.text = string.Format("{0:n0}", storedTower.towerCost);
        towerImageComponent.sprite = storedTower.towerSprite;
        towerImageComponent.color = storedTower.towerColor;
    }

    private void Update() {
        // start placing tower once pressed over the button
        if (cm.leftButton.wasPressedThisFrame) {
            // Placement only begins when the press starts over this button. Releasing anywhere
            // then ends it.
            if (cursorInRect) {
                // set the towerdefensemanager's tower type equal to this button's tower type, set the towerimagedrag to active with
                // sprite and color of this button
                towerDefenseManager.SetPlacementTowerType(storedTower);
                towerImageDrag.SetImage(storedTower.towerSprite, storedTower.towerColor);
                towerImageDrag.SetVisibility(true);
                currentlyPlacing = true;
            }
        } else if (cm.leftButton.wasReleasedThisFrame && currentlyPlacing) {
            // place the tower upon mouse release and turn off the tower image that follows the mouse
            Debug.Log("Attempting to place tower");
            towerDefenseManager.PlaceTower();
            // The placement type is cleared after every attempt, whether or not the tower was
            // placed.
            towerDefenseManager.SetPlacementTowerType(null);
            towerImageDrag.SetVisibility(false);
            currentlyPlacing = false;
        }
    }

    public void OnPointerEnter(PointerEventData eventData) {
        cursorInRect = true;
    }

    public void OnPointerExit(PointerEventData eventData) {
        cursorInRect = false;
    }
}
