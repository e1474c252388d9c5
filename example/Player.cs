// The host's part: plays a player's commands on the running game and prints the screen.
// Commands: click NAME, tap NAME, key escape, wait SECONDS, offline, online, stall, unstall (the
// bundle server stops and starts sending), pause, resume.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Player
{
    /// <summary>Shown: active, and not scaled to nothing by a tween.</summary>
    public static bool Visible(GameObject go)
    {
        Vector3 scale = go.transform.lossyScale;
        return go.activeInHierarchy && scale.x != 0 && scale.y != 0;
    }

    /// <summary>A button that a touch can reach: shown, and its collider, if it has one, enabled.</summary>
    public static bool Clickable(tk2dUIItem item)
    {
        return item.isActiveAndEnabled && Visible(item.gameObject) && (item.collider == null || item.collider.enabled);
    }

    /// <summary>
    /// Carries out one command and runs the frame that sees it (and, after a scene load, the new
    /// scene's first frame); returns a complaint, or null.
    /// </summary>
    public static string Do(string command)
    {
        string scene = Engine.SceneName;
        string complaint = Command(command);
        if (Engine.SceneName != scene) Engine.Frame();
        return complaint;
    }

    static string Command(string command)
    {
        string[] words = command.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string verb = words.Length > 0 ? words[0] : "";
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (verb)
        {
            case "click":
                tk2dUIItem item = Engine.SceneObjects().Select(go => go.GetComponent<tk2dUIItem>())
                    .FirstOrDefault(i => i != null && i.name == arg && Clickable(i));
                if (item == null) return "no button " + arg + " to click";
                item.Click();
                Engine.Frame();
                return null;
            case "tap":
                GameObject target = Engine.SceneObjects().FirstOrDefault(go => go.name == arg && Visible(go));
                if (target == null) return "nothing called " + arg + " to tap";
                Engine.Tap(UnityEngine.Camera.main.WorldToScreenPoint(target.transform.position));
                return null;
            case "key" when arg == "escape":
                Engine.PressKey(KeyCode.Escape);
                return null;
            case "wait" when float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                Engine.Wait(seconds);
                return null;
            case "offline":
            case "online":
                Engine.Online = verb == "online";
                Engine.Frame();
                return null;
            case "stall":
            case "unstall":
                Engine.StallDownloads = verb == "stall";
                Engine.Frame();
                return null;
            case "pause":
            case "resume":
                Engine.Pause(verb == "pause");
                Engine.Frame();
                return null;
            default:
                return "unknown command: " + command;
        }
    }

    /// <summary>The scene's name, the buttons that can be clicked (a toggle with its state), and the shown text meshes.</summary>
    public static string Screen()
    {
        var screen = new StringBuilder();
        screen.AppendLine("[" + Engine.SceneName + "]");
        var buttons = Engine.SceneObjects().Select(go => go.GetComponent<tk2dUIItem>()).Where(i => i != null && Clickable(i))
            .Select(i => i is tk2dUIToggleButton toggle ? i.name + (toggle.IsOn ? "(on)" : "(off)") : i.name);
        screen.AppendLine("buttons: " + string.Join(" ", buttons));
        foreach (GameObject go in Engine.SceneObjects())
            if (go.GetComponent<tk2dTextMesh>() is tk2dTextMesh mesh && Visible(go) && mesh.text.Trim().Length > 0)
                screen.AppendLine("  " + go.name + ": " + mesh.text.Replace("\n", " ").Trim());
        return screen.ToString();
    }
}
