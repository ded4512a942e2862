/*
 * Drives the bank window, which has two panels: a level-select panel (miningSettings) for choosing
 * map, difficulty and speed, and an in-round panel (miningInformation) showing cash and health.
 * StartGame switches to the round panel, binds the cash and health texts to TowerDefenseManager
 * events, and starts the round with the chosen map index and difficulty. The manager's OnGameEnded
 * event switches back. OnEnable picks the panel from the manager's game state whenever the window
 * reopens.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BankWindow : Window
{

    public GameObject miningSettings;
    public GameObject miningInformation;
    public TextMeshProUGUI cashText;
    public TextMeshProUGUI healthText;
    public Button startGameButton;
    public Button traverseLeftButton;
    public Button traverseRightButton;
    public Button easyButton;
    public Button mediumButton;
    public Button hardButton;
    public Button nextWaveButton;
    public Button defaultSpeedButton;
    public Button fastSpeedButton;
    public Button speedTwoButton;
    public TextMeshProUGUI tempText;
    /// <summary>
    /// Holds 0, 1 or 2 from the difficulty buttons and is cast to
    /// TowerDefenseManager.GameDifficulty in StartGame; it stays 0 until a button is pressed.
    /// </summary>
    private int difficultySetting;


    /// <summary>
    /// The traverse methods keep this between 0 and the map count minus one.
    /// </summary>
    private int mapIndex = 0;

    #region Unity Methods

    protected override void Start()
    {
        base.Start();
        // Subscribed once in Start, so every game end returns the window to level select.
        desktopManager.towerDefenseManager.OnGameEnded.AddListener(SetLevelSelectWindow);
    }

    protected override void Awake()
    {
        base.Awake();
        this.minHeight = 390;
        this.minWidth  = 580;

        // Seven eighths of the screen resolution with integer division; at 1920 by 1080 this gives
        // 1920 - 240 = 1680 wide and 1080 - 135 = 945 high.
        this.maxHeight = Screen.currentResolution.height - Screen.currentResolution.height/8;
        this.maxWidth  = Screen.currentResolution.width  - Screen.currentResolution.width/8;

        this.canChangeSize = true;

        // The starting size is a quarter of min plus max on each axis, so it grows with the screen
        // resolution.
        this.windowDimensions = new Vector2((maxWidth + minWidth) / 4, (maxHeight + minHeight) / 4);
        window.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,       this.windowDimensions.x);
        window.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, this.windowDimensions.y);


        // Without includeInactive, only Buttons on active objects are returned, so a button under
        // a panel that is inactive at this point keeps its Inspector value.
        Button[] buttons = this.GetComponentsInChildren<Button>();
        for (int i = 0; i < buttons.Length; i++)
        {
            Debug.Log(buttons[i].gameObject.name);
            if (buttons[i].gameObject.name.Equals("EasyButton"))
            {
                easyButton = buttons[i];               
            }
            else if (buttons[i].gameObject.name.Equals("MediumButton"))
            {
                mediumButton = buttons[i];
            }
            else if (buttons[i].gameObject.name.Equals("HardButton"))
            {
                hardButton = buttons[i];
            }
            else if (buttons[i].gameObject.name.Equals("StartButton"))
            {
                startGameButton = buttons[i];
            }
            else if (buttons[i].gameObject.name.Equals("TraverseRight"))
            {
                traverseRightButton = buttons[i];
            }
            else if (buttons[i].gameObject.name.Equals("TraverseLeft"))
            {
                traverseLeftButton = buttons[i];
            }
            else if (buttons[i].gameObject.name.Equals("DefaultSpeed"))
            {
                defaultSpeedButton = buttons[i];
            }
            else if (buttons[i].gameObject.name.Equals("SpeedFast"))
            {
                fastSpeedButton = buttons[i];
            }
            else if (buttons[i].gameObject.name.Equals("StartNextWaveButton"))
            {
                nextWaveButton = buttons[i];
            }
        }

        // Listeners are added here, and Awake runs once per component instance, so they do not
        // stack.
        defaultSpeedButton.onClick.AddListener(SetNormalSpeed);
        fastSpeedButton.onClick.AddListener(SetFastSpeed);
        nextWaveButton.onClick.AddListener(StartWave);

        easyButton.onClick.AddListener(SetDifficultyEasy);
        mediumButton.onClick.AddListener(SetDifficultyMedium);
        hardButton.onClick.AddListener(SetDifficultyHard);
        traverseLeftButton.onClick.AddListener(TraverseLevelsLeft);
        traverseRightButton.onClick.AddListener(TraverseLevelsRight);
    }

    protected override void Update()
    {
        base.Update();
    }

    #endregion

    #region Button Methods
    public override void CloseWindow()
    {
        base.CloseWindow();
        this.desktopManager.taskBar.GetComponent<TaskBar>().RemoveTask("Byte Coin Bank");
        this.gameObject.SetActive(false);

    }

    /// <summary>
    /// Reopening the window shows the round's status while a round is in progress, and level select
    /// otherwise.
    /// </summary>
    void OnEnable()
    {
        if (desktopManager.towerDefenseManager.IsGameInProgress())
        {
            SetBankWindow();
        }
        else
        {
            SetLevelSelectWindow();
        }
    }

    void SetBankWindow()
    {
        miningInformation.gameObject.SetActive(true);
        miningSettings.gameObject.SetActive(false);
    }
    void SetLevelSelectWindow()
    {
        miningSettings.gameObject.SetActive(true);
        miningInformation.gameObject.SetActive(false);
    }

    public override void MinimizeWindow()
    {
        base.MinimizeWindow();
    }

    void StartWave()
    {
        desktopManager.towerDefenseManager.StartWave();
    }

    void SetNormalSpeed()
    {
        // Time.timeScale is global, so this changes the pace of everything driven by scaled time,
        // not just this window.
        Time.timeScale = 1f;
    }    

    void SetFastSpeed()
    {
        Time.timeScale = 2f;
    }

    void SetDifficultyEasy()
    {
        this.difficultySetting = 0;
    }

    void SetDifficultyMedium()
    {
        this.difficultySetting = 1;
    }

    void SetDifficultyHard()
    {
        this.difficultySetting = 2;
    }

    void TraverseLevelsRight()
    {
        mapIndex++;

        int count = desktopManager.towerDefenseManager.GetMapCount();

        mapIndex = ((mapIndex % count) + count) % count; // won't let it go under 0 

        // The label shows the raw zero-based index.
        tempText.text = "Select Algorithm: " + mapIndex;
    }

    void TraverseLevelsLeft()
    {
        // With 3 maps, going left from 0 gives -1; C# gives -1 % 3 = -1, adding 3 gives 2, and 2 %
        // 3 = 2, so the index wraps to the last map.
        mapIndex--;

        int count = desktopManager.towerDefenseManager.GetMapCount();

        mapIndex = ((mapIndex % count) + count) % count; // won't let it go under 0
        tempText.text = "Select Algorithm: " + mapIndex;
    }
    bool gameHasBeenClosed = true;

    public void StartGame()
    {
        // The round panel is activated first because GetComponentsInChildren below skips inactive
        // objects, so texts under it can only be found once it is active.
        SetBankWindow();

        TextMeshProUGUI[] texts = GetComponentsInChildren<TextMeshProUGUI>();

        Debug.Log("TLE: " + (texts != null));
        Debug.Log("TLL: " + texts.Length);
        for (int i = 0; i < texts.Length; i++)
        {
            if (texts[i].gameObject.name.Equals("PlayerCashText"))
            {
                cashText = texts[i];
            }
            else if (texts[i].gameObject.name.Equals("PlayerHealthText"))
            {
                healthText = texts[i];
            }
        }
        // Filling both texts now shows the starting values before any change event fires.
        SetCashDisplay();
        SetHealthDisplay();

        // Removed first so that repeated games do not stack duplicate handlers.
        desktopManager.towerDefenseManager.OnPlayerCashChanged.RemoveListener(SetCashDisplay);
        desktopManager.towerDefenseManager.OnPlayerHealthChanged.RemoveListener(SetHealthDisplay);
        desktopManager.towerDefenseManager.OnPlayerCashChanged.AddListener(SetCashDisplay);
        desktopManager.towerDefenseManager.OnPlayerHealthChanged.AddListener(SetHealthDisplay);

        // The int is cast straight to the enum, selecting the members whose underlying values are
        // 0, 1 and 2.
        desktopManager.towerDefenseManager.StartTowerDefense(mapIndex,(TowerDefenseManager.GameDifficulty)difficultySetting);

    }

    public void SetCashDisplay()
    {
        // {0:n0} groups thousands, so 1500 shows as 1,500 under an English culture.
        this.cashText.text =  "ByteCoins: " + string.Format("{0:n0}", desktopManager.towerDefenseManager.playerCash);
    }

    public void SetHealthDisplay()
    {
        this.healthText.text = "Mining Efficiency: " + desktopManager.towerDefenseManager.playerHealth.ToString();
    }

    #endregion
}
