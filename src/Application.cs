/*
 * Backs a desktop icon. Awake derives a display name from the icon's GameObject name, and
 * StartApplication opens the linked window, raises it and registers it on the task bar under that
 * name.
 */
using UnityEngine;


public class Application : MonoBehaviour
{
    public DesktopManager desktopManager;
    public GameObject window;
    private string applicationName;
    

    void Awake()
    {
        this.desktopManager = this.GetComponentInParent<DesktopManager>();

        // An icon whose name is not in this list keeps a null applicationName.
        if (this.name.Equals("DarkTowerMarketIcon"))
        {
            this.applicationName = "Dark Tower Market";
        }
        else if (this.name.Equals("SoftwareSiegeIcon"))
        {
            this.applicationName = "Software Siege";
        }
        else if (this.name.Equals("ByteCoinBankIcon"))
        {
            this.applicationName = "Byte Coin Bank";
        }
        else if (this.name.Equals("SettingsIcon"))
        {
            this.applicationName = "Settings";
        }
        else if (this.name.Equals("TowerAnalysisIcon"))
        {
            this.applicationName = "Tower Analysis";
        }

    }

    public void StartApplication()
    {
        Debug.Log("Pressed Application");
        if (window)
        {
            window.SetActive(true);
            window.GetComponent<Window>().BringWindowToFront();
        }
        else
        {
            Debug.Log("Window is null somehow " + gameObject.name, gameObject);
            return;
        }

        // This line runs only when a window is assigned, and each window's CloseWindow removes the
        // task using the same literal name.
        this.desktopManager.taskBar.GetComponent<TaskBar>().AddTask(this.applicationName, this.window.GetComponent<Window>());
    }
}
