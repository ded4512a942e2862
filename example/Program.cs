/*
 * Main calls Start to register, load and first-frame the scene, then passes each line from
 * standard input to Run and prints whatever Run returns. Run drives the Input System's current
 * mouse and keyboard and advances time only through EngineHost.RunFrame, so each command takes
 * effect over one or more frames. Find and Show both read the desktop tree through Visible, which
 * prunes hidden subtrees. Because Find keeps the last match in depth-first order, a click lands on
 * the object drawn on top.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using UnityEngine.Video;

// The host's part: loads the game's scene, then runs frames on the commands read from standard input.
public static class Program
{
    public const string Usage = "commands: mouse X Y | down | up | click NAME | key NAME... | wait SECONDS | show";

    public static void Main()
    {
        Start();
        Console.WriteLine(Usage);
        string line;
        // The loop ends at the end of input. A number that fails to parse raises FormatException,
        // which prints the usage, and then the loop goes on.
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Console.Write(Run(line));
            }
            catch (FormatException)
            {
                Console.WriteLine(Usage);
            }
        }
    }

    public static void Start()
    {
        // With the invariant culture, parsing and printed vectors use a period as the decimal
        // point whatever the machine's settings.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        EngineHost.RegisterScene(GameScene.Name, GameScene.Build);
        EngineHost.LoadScene(GameScene.Name);
        // One frame runs right after loading, so the built objects get a frame before the first
        // command.
        EngineHost.RunFrame();
    }

    // Runs one command and returns what it prints.
    public static string Run(string line)
    {
        // Splitting drops empty entries, so a blank line gives no words and falls through to the
        // empty case.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        Mouse mouse = Mouse.current;
        switch (words.Length > 0 ? words[0] : "")
        {
            // A command whose word count does not match its case falls through to default and
            // returns the usage.
            case "mouse" when words.Length == 3:
                mouse.position.Set(new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture)));
                break;
            case "down":
                mouse.leftButton.Press();
                break;
            case "up":
                mouse.leftButton.Release();
                break;
            case "click" when words.Length > 1:
                // The name is the rest of the trimmed line after "click ", so names that contain
                // spaces still match.
                RectTransform target = Find(line.Trim().Substring(6));
                if (target == null)
                {
                    return "no visible object named " + line.Trim().Substring(6) + "\n";
                }
                // The pointer moves to the target's position offset by half its size. One frame
                // runs with the pointer there, one with the button pressed, and the final frame
                // after the switch follows the release.
                mouse.position.Set(target.position + (Vector3)(target.sizeDelta / 2));
                EngineHost.RunFrame();
                mouse.leftButton.Press();
                EngineHost.RunFrame();
                mouse.leftButton.Release();
                break;
            case "key" when words.Length > 1:
                // All named keys go down together in one frame and come up together before the
                // final frame.
                for (int i = 1; i < words.Length; i++) Keyboard.current[words[i]].Press();
                EngineHost.RunFrame();
                for (int i = 1; i < words.Length; i++) Keyboard.current[words[i]].Release();
                break;
            case "wait" when words.Length == 2:
                // Each second counts as 60 frames. The loop stops above 1 because one more frame
                // runs after the switch; for example, wait 0.5 gives 29 frames here plus that one,
                // 30 in all.
                for (int i = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) * 60); i > 1; i--) EngineHost.RunFrame();
                break;
            case "show":
                return Show();
            case "":
                return "";
            default:
                return Usage + "\n";
        }
        EngineHost.RunFrame();
        return "";
    }

    // The visible UI objects of the desktop, depth-first: later ones are drawn on top.
    static List<Transform> Visible(Transform t, List<Transform> found)
    {
        CanvasGroup group = t.GetComponent<CanvasGroup>();
        // An inactive object, or one whose CanvasGroup has alpha 0, hides its whole subtree,
        // because its children are never visited.
        if (!t.gameObject.activeSelf || (group != null && group.alpha == 0))
        {
            return found;
        }
        found.Add(t);
        for (int i = 0; i < t.childCount; i++) Visible(t.GetChild(i), found);
        return found;
    }

    static RectTransform Find(string name)
    {
        RectTransform top = null;
        foreach (Transform t in Visible(Desktop(), new List<Transform>()))
        {
            // The last match wins, which is the one drawn on top. Zero-width objects such as
            // windows and button labels are never returned.
            if (t.name == name && t is RectTransform rect && rect.sizeDelta.x > 0) top = rect;
        }
        return top;
    }

    static Transform Desktop() => UnityEngine.Object.FindObjectOfType<DesktopManager>().transform;

    // What the screen would show: the windows front to back with their contents, the icons, the
    // taskbar's tasks, the world's sprites and the background video.
    static string Show()
    {
        StringBuilder s = new StringBuilder();
        Transform desktop = Desktop();
        List<string> icons = new List<string>();
        // Walking the children backwards lists the topmost window first, and inserting icons at
        // the front keeps them in child order.
        for (int i = desktop.childCount - 1; i >= 0; i--)
        {
            Transform child = desktop.GetChild(i);
            if (child.GetComponent<Application>() != null) icons.Insert(0, child.name);
            // A window that is inactive or fully transparent yields an empty Visible list and is
            // skipped.
            if (child.GetComponent<Window>() == null || Visible(child, new List<Transform>()).Count == 0) continue;
            s.AppendLine("window " + child.name + " at " + child.position);
            foreach (Transform t in Visible(child, new List<Transform>()))
            {
                string text = t.GetComponent<TextMeshProUGUI>()?.text;
                // A button is printed with the text of its first text child, so its Label child is
                // then skipped in the next branch.
                if (t.GetComponent<Button>() != null) s.AppendLine("  [" + t.name + "] " + t.GetComponentInChildren<TextMeshProUGUI>()?.text);
                else if (text != null && t.name != "Label") s.AppendLine("  " + t.name + ": " + text);
                else if (t.GetComponent<Image>() is Image image) s.AppendLine("  " + t.name + ": picture " + image.sprite?.name);
                else if (t.GetComponent<TMP_Dropdown>() is TMP_Dropdown dropdown) s.AppendLine("  " + t.name + ": " + string.Join(", ", dropdown.options.ConvertAll(o => o.text)));
            }
        }
        s.AppendLine("icons: " + string.Join(", ", icons));
        List<string> tasks = new List<string>();
        foreach (TaskButton task in desktop.GetComponentsInChildren<TaskButton>()) tasks.Add(task.GetComponentInChildren<TextMeshProUGUI>().text);
        s.AppendLine("tasks: " + string.Join(" | ", tasks));
        Image drag = desktop.GetComponentInChildren<TowerImageDrag>().GetComponent<Image>();
        if (drag.enabled) s.AppendLine("pointer picture: " + drag.sprite?.name + " at " + drag.transform.position);
        foreach (SpriteRenderer sprite in UnityEngine.Object.FindObjectsOfType<SpriteRenderer>())
        {
            // Each sprite renderer is named by its sprite or, when it has none, by its object.
            s.AppendLine("world: " + (sprite.sprite?.name ?? sprite.name) + " at " + sprite.transform.position);
        }
        VideoPlayer video = UnityEngine.Object.FindObjectOfType<VideoPlayer>();
        s.AppendLine("video: " + video.clip?.name + (video.isPlaying ? " (playing)" : " (paused)"));
        return s.ToString();
    }
}
