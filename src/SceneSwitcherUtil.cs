/*
 * Whenever the M key is pressed this frame, loads the scene named in targetScene, which replaces
 * the scenes currently open.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.InputSystem;
public class SceneSwitcherUtil : MonoBehaviour
{
    public string targetScene = "TestMap1";

    void Update()
    {
        if (Keyboard.current.mKey.wasPressedThisFrame)
        {
            SwitchScene();
        }
    }

    private void SwitchScene()
    {
        SceneManager.LoadScene(targetScene);
    }
}
