/*
 * Shows a fixed-size panel with the selected tower's name, picture, kill count and earnings,
 * refreshed every frame from TowerDefenseManager. Awake sizes the window and finds its text, image
 * and button children by GameObject name. Update then polls the selection. The sell button and
 * CloseWindow pass actions back to TowerDefenseManager and the task bar.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AnalysisWindow : Window
{
    public TextMeshProUGUI eliminatedText;
    public TextMeshProUGUI moneyEarnedText;
    public TextMeshProUGUI towerName;

    public Image towerImage;
    public Button sellButton;

    public GameObject informationPanel;

    #region Unity Methods

    protected override void Start()
    {
        base.Start();
    }

    protected override void Awake()
    {
        base.Awake();
        // Min and max are equal on both axes and resizing is turned off, so the window stays 350
        // by 520.
        this.minHeight = 520;
        this.minWidth  = 350;

        this.maxHeight = 520;
        this.maxWidth  = 350;

        this.canChangeSize = false;

        this.windowDimensions = new Vector2(minWidth, minHeight);
        window.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,       this.windowDimensions.x);
        window.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, this.windowDimensions.y);


        // Text children are matched by exact GameObject name, so a renamed child leaves its field
        // holding whatever the Inspector assigned.
        TextMeshProUGUI[] textHolders = this.GetComponentsInChildren<TextMeshProUGUI>();
        for (int i = 0; i < textHolders.Length; i++)
        {
            if (textHolders[i].gameObject.name.Equals("TowerName"))
            {
                towerName = textHolders[i];
            }
            else if (textHolders[i].gameObject.name.Equals("VirusEliminatedText"))
            {
                eliminatedText = textHolders[i];
            }
            else if (textHolders[i].gameObject.name.Equals("MoneyEarnedText"))
            {
                moneyEarnedText = textHolders[i];
            }
        }

        // GetComponentInChildren returns the first Image it finds, checking this object before its
        // children, so hierarchy order decides which Image gets the tower sprite.
        towerImage = this.GetComponentInChildren<Image>();
        sellButton = this.GetComponentInChildren<Button>();
        sellButton.onClick.AddListener(SellTower);
    }

    protected override void Update()
    {
        base.Update();
        // Polling every frame keeps the panel in step with selection changes and sales without
        // subscribing to any event.
        ShowSelectedTower();
    }

    #endregion

    #region Tower Methods

    // Fills the panel from the selected tower: name, picture, enemies eliminated and money earned.
    // The panel is hidden while nothing is selected.
    void ShowSelectedTower()
    {
        Tower selectedTower = this.desktopManager.towerDefenseManager.GetSelectedTower();
        informationPanel.SetActive(selectedTower != null);
        if (selectedTower == null)
        {
            return;
        }

        TowerStats towerStats = selectedTower.GetTowerData().GetCurrentTowerStats();
        towerName.text = towerStats.towerName;
        towerImage.sprite = towerStats.towerSprite;
        towerImage.color = towerStats.towerColor;
        eliminatedText.text = "Viruses Eliminated: " + selectedTower.enemiesDefeated;
        // {0:n0} groups thousands and drops decimals, so 12345 shows as 12,345 under an English
        // culture.
        moneyEarnedText.text = "Money Earned: " + string.Format("{0:n0}", selectedTower.moneyEarned);
    }

    #endregion

    #region Button Methods

    public override void CloseWindow()
    {
        base.CloseWindow();
        // This string must match the name Application gives the TowerAnalysisIcon, or the task bar
        // entry is not found.
        this.desktopManager.taskBar.GetComponent<TaskBar>().RemoveTask("Tower Analysis");
        this.gameObject.SetActive(false);

    }

    public override void MinimizeWindow()
    {
        base.MinimizeWindow();
    }

    void SellTower()
    {
        Tower selectedTower = this.desktopManager.towerDefenseManager.GetSelectedTower();
        if (selectedTower != null)
        {
            this.desktopManager.towerDefenseManager.SellTower(selectedTower);
        }
    }
    #endregion
}
