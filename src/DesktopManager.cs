/*
 * Root of the desktop UI. Awake finds the scene's TowerDefenseManager and GameViewPort and
 * collects the icon buttons and application windows among its children by GameObject name. It then
 * points each matching icon's Application at its window and hides every window. Update turns a
 * left click over the game view into a tower selection request.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class DesktopManager : MonoBehaviour
{

    [Header("Application Icons")]
    public GameObject towerApplicationIcon;
    public GameObject storeApplicationIcon;
    public GameObject bankApplicationIcon;
    public GameObject settingsApplicationIcon;
    public GameObject analysisApplicationIcon;

    [Header("Application Windows")]
    public GameObject towerApplicationWindow;
    public GameObject storeApplicationWindow;
    public GameObject bankApplicationWindow;
    public GameObject settingsApplicationWindow;
    public GameObject analysisApplicationWindow;
    public GameObject mailApplicationWindow;

    [Header("Desktop Objects")]
    public GameObject taskBar;

    // Managers
    public TowerDefenseManager towerDefenseManager;


    #region Bank Objects
    [Header("Bank Objects")]
    private TextMeshProUGUI cashText;
    private TextMeshProUGUI healthText;

    #endregion Bank Objects

    [Header("Object References")]
    private GameViewPort gameViewPort;
    
    /// <summary>
    /// The Input System mouse device, cached once in Awake and polled each frame.
    /// </summary>
    Mouse m;


    private void Awake()
    {
        towerDefenseManager = FindObjectOfType<TowerDefenseManager>();
        gameViewPort        = FindObjectOfType<GameViewPort>();

        // Icons must be found first, because SetWindowRefs writes into the Application component
        // of each icon field.
        SetIconRefs();
        SetWindowRefs();

        // Other classes call GetComponent<TaskBar>() on this GameObject to add and remove tasks.
        taskBar = this.GetComponentInChildren<TaskBar>().gameObject;

        // The window lookup above runs before these calls because GetComponentsInChildren skips
        // inactive objects and would miss windows that are already hidden.
        towerApplicationWindow.SetActive(false);
        storeApplicationWindow.SetActive(false);
        bankApplicationWindow.SetActive(false);
        settingsApplicationWindow.SetActive(false);
        analysisApplicationWindow.SetActive(false);
        mailApplicationWindow.SetActive(false);

        m = Mouse.current;
    }


    void Update()
    {
        // wasPressedThisFrame is true only on the frame the button goes down, so holding the
        // button selects once. Clicks outside the game view, such as on desktop windows, leave the
        // selection alone.
        if (m.leftButton.wasPressedThisFrame && gameViewPort.IsMouseOverGameWindow())
        {
            towerDefenseManager.SelectTowerAtMouseCursor();
        }

    }

    void SetWindowRefs()
    {
        // The Settings and Mail windows are stored, but no icon is linked to them here.
        Window[] windows = this.GetComponentsInChildren<Window>();
        for (int i = 0; i < windows.Length; i++)
        {
            if (windows[i].gameObject.name.Equals("DarkTowerMarketApplication"))
            {
                storeApplicationWindow = windows[i].gameObject;
                // Each match sets both the desktop's window field and the window its icon opens.
                storeApplicationIcon.GetComponent<Application>().window = storeApplicationWindow;
            }
            else if (windows[i].gameObject.name.Equals("SoftwareSiegeApplication"))
            {
                towerApplicationWindow = windows[i].gameObject;
                towerApplicationIcon.GetComponent<Application>().window = towerApplicationWindow;
            }
            else if (windows[i].gameObject.name.Equals("ByteCoinBankApplication"))
            {
                bankApplicationWindow = windows[i].gameObject;
                bankApplicationIcon.GetComponent<Application>().window = bankApplicationWindow;
            }
            else if (windows[i].gameObject.name.Equals("SettingsApplication"))
            {
                settingsApplicationWindow = windows[i].gameObject;
            }
            else if (windows[i].gameObject.name.Equals("TowerAnalysisApplication"))
            {
                analysisApplicationWindow = windows[i].gameObject;
                analysisApplicationIcon.GetComponent<Application>().window = analysisApplicationWindow;
            }
            else if (windows[i].gameObject.name.Equals("MailApplication"))
            {
                mailApplicationWindow = windows[i].gameObject;
            }
        }
    }

    void SetIconRefs()
    {
        // These names must match the ones Application.Awake checks, so each icon also gets a
        // display name.
        Button[] buttons = this.GetComponentsInChildren<Button>();
        for (int i = 0; i < buttons.Length; i++)
        {
            if (buttons[i].gameObject.name.Equals("DarkTowerMarketIcon"))
            {
                storeApplicationIcon = buttons[i].gameObject;
            }
            else if (buttons[i].gameObject.name.Equals("SoftwareSiegeIcon"))
            {
                towerApplicationIcon = buttons[i].gameObject;
            }
            else if(buttons[i].gameObject.name.Equals("ByteCoinBankIcon"))
            {
                bankApplicationIcon = buttons[i].gameObject;
            }
            else if (buttons[i].gameObject.name.Equals("TowerAnalysisIcon"))
            {
                analysisApplicationIcon = buttons[i].gameObject;
            }
        }
    }
}
