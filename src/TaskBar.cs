using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

// Controls and stores all task buttons and passes the info to the window that started them
public class TaskBar : MonoBehaviour {
    Transform taskButtonTemplate;
    Transform taskButtonContainer;
    Transform taskTextTrans;
    public Dictionary<string, GameObject> taskButtons;


    DesktopManager desktopManager;
    GameObject settingsWindow;
    GameObject mailWindow;
    TextMeshProUGUI timeText;

    // initilzie task container
    private void Awake() {
        // The keys are task titles, and each title can have only one button.
        taskButtons = new Dictionary<string, GameObject>();
        taskButtonContainer = transform.Find("TaskContainer");
        if (taskButtonContainer) {
            Debug.Log("Container is not null");
            // This is a hidden template inside TaskContainer. AddTask clones it and activates the
            // clone.
            taskButtonTemplate = taskButtonContainer.Find("TaskButtonTemp");
        } else {
            Debug.Log("container is null");
        }
    }

    private void Start() {
        desktopManager = GetComponentInParent<DesktopManager>();
        if (desktopManager) {
            settingsWindow = desktopManager.settingsApplicationWindow;
            mailWindow = desktopManager.mailApplicationWindow;
        } else {
            Debug.LogWarning("Desktopmanager is null in taskbar script");
        }
    }

    // add a task and its listener to its respective parent window, add it to the dictionary
    public void AddTask(string taskName, Window window) {
        // do not duplicate tasks
        if (!taskButtons.ContainsKey(taskName)) {
            // A null template, because TaskContainer or TaskButtonTemp is missing, makes
            // Instantiate throw here.
            RectTransform tr = Instantiate(taskButtonTemplate, taskButtonContainer).GetComponent<RectTransform>();
            tr.gameObject.SetActive(true);
            taskButtons.Add(taskName, tr.gameObject);

            tr.gameObject.AddComponent<TaskButton>();
            tr.gameObject.GetComponent<TaskButton>().window = window;

            // unhide after setting custom window for persistent tasks
            tr.gameObject.GetComponent<Button>().onClick.AddListener(window.UnHide);

            // The label child is renamed to the task name, so a later Find("TaskName") on this
            // clone would fail.
            taskTextTrans = tr.Find("TaskName");

            taskTextTrans.gameObject.name = taskName;
            taskTextTrans.gameObject.GetComponent<TextMeshProUGUI>().text = taskName;
        }
    }

    // remove task from dictionary
    public void RemoveTask(string taskName) {
        // This throws KeyNotFoundException if the task was never added or has already been
        // removed.
        Destroy(taskButtons[taskName].gameObject);
        taskButtons.Remove(taskName);
    }

    public void OpenSettings() {
        settingsWindow.SetActive(true);
        // Reopening is safe against duplicates because AddTask ignores a name that is already
        // present.
        AddTask("Settings", settingsWindow.GetComponent<Window>());
    }

    public void OpenMail() {
        // No task is added here, which matches MailWindow never calling RemoveTask.
        mailWindow.SetActive(true);
    }

}
