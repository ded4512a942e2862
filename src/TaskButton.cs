using UnityEngine;

// sits on a button created when a function is opened and contains the window connected to it
public class TaskButton : MonoBehaviour
{
    public Window window;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    // reference in button object
    public void ReopenWindow() {
        // This only reactivates the object. A window hidden through its CanvasGroup stays
        // invisible.
        window.gameObject.SetActive(true);
    }
}
