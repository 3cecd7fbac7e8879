// Host example: starts the game at LOGO and carries out the player's commands (show, click, type, drag, key, wait, event).
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    const string Help = "commands: show [NAME] | click NAME | type NAME TEXT | drag NAME DX DY | key KEYCODE | wait SECONDS | event NAME METHOD [ARG] | quit";

    /// <summary>Sets the save folder and the data folder, registers the scenes and opens LOGO.</summary>
    public static void Start(string saveFolder)
    {
        Application.persistentDataPath = Path.GetFullPath(saveFolder);
        Directory.CreateDirectory(Application.persistentDataPath);
        Application.streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        Scenes.Register();
        SceneManager.LoadScene("LOGO");
        // These two steps run LOGO's first frames before any command is read.
        Engine.Step();
        Engine.Step();
    }

    /// <summary>Carries out one command; a scene it opens then runs its first frame, as before a player can act in it.</summary>
    public static void Execute(string line)
    {
        // The scene is recorded before the command so that any change it causes can be detected.
        string scene = Engine.SceneName;
        Command(line);
        // Frames are stepped while each step still changes the scene, up to three times or until a
        // quit is requested. This lets a scene that immediately moves on, such as LOGO, settle
        // before the next command.
        for (int i = 0; i < 3 && Engine.SceneName != scene && !Engine.QuitRequested; i++)
        {
            scene = Engine.SceneName;
            Engine.Step();
        }
    }

    static void Command(string line)
    {
        // The split gives at most three words, and the third keeps the rest of the line with its
        // spaces. For example, "type GiftName hello world" gives `GiftName` and "hello world".
        var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        // Only `click` asks `Find` to prefer an object that has a `Button`.
        GameObject target = words.Length > 1 ? Find(words[1], words[0] == "click") : null;
        // Every command except `show`, `wait` and `key` needs a target. Without a name the help
        // text is printed; with an unknown name, the missing name is reported.
        if (words[0] != "show" && words[0] != "wait" && words[0] != "key" && target == null)
        {
            Engine.Log.WriteLine(words.Length > 1 ? "no active object named " + words[1] : Help);
            return;
        }
        switch (words[0])
        {
            case "show":
                if (words.Length > 1 && target == null)
                    Engine.Log.WriteLine("no active object named " + words[1]);
                // With a name, only that object is shown (nothing if it was not found). Without
                // one, every root is shown.
                foreach (var root in words.Length > 1 ? new[] { target }.Where(t => t != null) : Engine.Roots)
                    Show(root, 0);
                break;
            case "click":
                var button = target.GetComponent<Button>();
                if (button == null || !button.interactable)
                    Engine.Log.WriteLine(words[1] + (button == null ? " is not a button" : " is not interactable"));
                else
                    button.onClick.Invoke();
                // A frame is stepped even when the click was refused.
                Engine.Step();
                break;
            case "type":
                string text = words.Length > 2 ? words[2] : string.Empty;
                // An `InputField` takes the text before a plain `Text` does. An object with
                // neither is left unchanged, but a frame still runs.
                if (target.GetComponent<InputField>() != null)
                    target.GetComponent<InputField>().text = text;
                else if (target.GetComponent<Text>() != null)
                    target.GetComponent<Text>().text = text;
                Engine.Step();
                break;
            case "drag":
                var d = words.Length > 2 ? words[2].Split(' ') : new string[0];
                // "drag Gift 10 -5" yields dx 10 and dy -5. Any other count of numbers prints the
                // help text. `float.TryParse` uses the current culture.
                if (d.Length == 2 && float.TryParse(d[0], out float dx) && float.TryParse(d[1], out float dy))
                    Engine.Drag(target, dx, dy);
                else
                    Engine.Log.WriteLine(Help);
                break;
            case "key":
                // `Enum.TryParse` here is case-sensitive. A missing or unknown key lists every
                // `KeyCode` name.
                if (words.Length > 1 && Enum.TryParse(words[1], out KeyCode key))
                {
                    Input.Press(key);
                    Engine.Step();
                }
                else
                    Engine.Log.WriteLine("keys: " + string.Join(", ", Enum.GetNames<KeyCode>()));
                break;
            case "wait":
                if (words.Length > 1 && float.TryParse(words[1], out float seconds))
                    Engine.Wait(seconds);
                else
                    Engine.Log.WriteLine(Help);
                break;
            case "event":
                // The text after the method name, spaces included, is passed as the single
                // argument. No text means no arguments.
                var call = words.Length > 2 ? words[2].Split(' ', 2) : new string[0];
                if (call.Length == 0)
                    Engine.Log.WriteLine(Help);
                else
                    Engine.SendMessage(target, call[0], call.Skip(1).ToArray());
                Engine.Step();
                break;
            default:
                Engine.Log.WriteLine(Help);
                break;
        }
    }

    /// <summary>The first active object of that name, or path ending "Parent/Name"; for a click, the first that is a button.</summary>
    static GameObject Find(string path, bool button)
    {
        // Matching walks from the last name up the parent chain, so "Parent/Name" matches any Name
        // whose direct parent is Parent, whatever lies above it.
        var names = path.Split('/');
        var found = Engine.Roots.SelectMany(Active).Where(go =>
        {
            var t = go.transform;
            for (int i = names.Length - 1; i >= 0; i--, t = t.parent)
                if (t == null || t.name != names[i])
                    return false;
            return true;
        }).ToList();
        // For a click, a match without a `Button` is still returned if no match has one, so the
        // click reports "is not a button" instead of "no active object".
        return found.FirstOrDefault(go => !button || go.GetComponent<Button>() != null) ?? found.FirstOrDefault();
    }

    /// <summary>
    /// An inactive object hides its whole subtree, even children that are active themselves. The
    /// walk is depth-first, parent before children.
    /// </summary>
    static System.Collections.Generic.IEnumerable<GameObject> Active(GameObject go) => !go.activeSelf ? Enumerable.Empty<GameObject>()
        : new[] { go }.Concat(Enumerable.Range(0, go.transform.childCount).SelectMany(i => Active(go.transform.GetChild(i).gameObject)));

    /// <summary>An active object and its active children, with what a player sees on them.</summary>
    static void Show(GameObject go, int depth)
    {
        if (!go.activeSelf)
            return;
        string line = new string(' ', depth * 2) + go.name;
        var image = go.GetComponent<Image>();
        if (image != null && image.enabled && image.sprite != null)
            line += " <" + image.sprite.name + ">";
        // A color is printed only when some channel is below 1, for example the black ticket slots
        // print rgb(0,0,0).
        if (image != null && image.enabled && (image.color.r < 1 || image.color.g < 1 || image.color.b < 1))
            line += " rgb(" + (int)(image.color.r * 255) + "," + (int)(image.color.g * 255) + "," + (int)(image.color.b * 255) + ")";
        var text = go.GetComponent<Text>();
        if (text != null && text.enabled)
            line += " \"" + text.text?.Replace("\n", "\\n") + "\"";
        var input = go.GetComponent<InputField>();
        if (input != null)
            line += " [input \"" + input.text + "\"]";
        var animator = go.GetComponent<Animator>();
        if (animator != null && animator.CurrentState != null)
            line += " (" + animator.CurrentState + ")";
        if (go.GetComponent<Collider2D>() != null)
            line += " at " + (Vector2)go.transform.position;
        var button = go.GetComponent<Button>();
        if (button != null)
            line += button.interactable ? " [button]" : " [button, off]";
        Engine.Log.WriteLine(line);
        for (int i = 0; i < go.transform.childCount; i++)
            Show(go.transform.GetChild(i).gameObject, depth + 1);
    }
}
