// The host example's typed commands: runs frames and passes the player's input on to the game's
// scripts through the Unity stand-in. README.md lists the commands.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns each typed line into input for the game. Run splits the line into at most three words, Do
/// dispatches on the first word to frame, key, pointer, click or inspection actions through Host,
/// and Report then prints what changed. The scene and message fields remember what was last
/// printed, so a scene name or a message box's text is printed once, when it changes. A line with
/// bad arguments or an unknown name prints "? " and the line, and the input loop goes on.
/// </summary>
public class Shell
{
    public TextWriter Out;
    /// <summary>
    /// The last scene name printed. It starts null, so the first Report prints the scene.
    /// </summary>
    string scene;
    /// <summary>
    /// The last message-box text seen. It is null whenever no "Box" is found.
    /// </summary>
    string message;

    public Shell(TextWriter output)
    {
        Out = output;
    }

    public void Run(string line)
    {
        // The third word keeps the rest of the line: "type IF hello world" gives "type", "IF" and
        // "hello world". Blank lines and lines starting with "#" do nothing.
        string[] w = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#"))
            return;
        // Only these three exception types become "? line". They come from the number parsing, an
        // unknown command, Found or Enum.Parse, and missing words. Other exceptions pass on.
        try
        {
            Do(w);
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
        {
            Out.WriteLine("? " + line);
        }
        // Runs whether or not the command failed, so a change made before an error is still
        // reported.
        Report();
    }

    void Do(string[] w)
    {
        switch (w[0])
        {
            case "frames":
                Frames(int.Parse(w[1]));
                break;
            case "key":
                // A key press lasts one frame and its release another, two frames in all. The hold
                // and release commands only set the key, without running a frame.
                Host.SetKey(Key(w[1]), true);
                Frames(1);
                Host.SetKey(Key(w[1]), false);
                Frames(1);
                break;
            case "hold":
                Host.SetKey(Key(w[1]), true);
                break;
            case "release":
                Host.SetKey(Key(w[1]), false);
                break;
            case "drag":
                GameObject joy = Found("MUWAY");
                // The offsets are added to the joystick's rest point. Unlike touch and click, this
                // command runs no frame.
                Vector2 pos = Scenes.JoystickRest + new Vector2(float.Parse(w[1]), float.Parse(w[2]));
                Host.PointerDown(joy, pos);
                Host.Drag(joy, pos);
                break;
            case "drop":
                Host.PointerUp(Found("MUWAY"), Scenes.JoystickRest);
                break;
            case "touch":
                Host.PointerDown(Found(w[1]), Vector2.zero);
                Frames(1);
                break;
            case "untouch":
                Host.PointerUp(Found(w[1]), Vector2.zero);
                Frames(1);
                break;
            case "click":
                // An index of -1 means the named object itself is clicked.
                Click(w[1], w.Length > 2 ? int.Parse(w[2]) : -1);
                break;
            case "type":
                Found(w[1]).GetComponent<InputField>().text = w.Length > 2 ? w[2] : "";
                break;
            case "gui":
                if (w.Length > 1)
                {
                    // Run keeps at most three words, so this join rebuilds the label from words 1
                    // and 2. The GUI lines are printed even when no label was given.
                    Host.PressGui(string.Join(" ", w, 1, w.Length - 1));
                    Frames(1);
                }
                foreach (string l in Host.GuiLines)
                    Out.WriteLine(l.TrimEnd('\n'));
                break;
            case "show":
                string name = string.Join(" ", w, 1, w.Length - 1);
                // FindAny is used instead of Found, so a missing object prints a line instead of
                // "?".
                GameObject g = Host.FindAny(name);
                if (g == null)
                    Out.WriteLine("no object " + name);
                else
                    Show(g, "");
                break;
            default:
                throw new FormatException();
        }
    }

    static KeyCode Key(string k)
    {
        // The parse ignores case, so "space" and "Space" both work. An unknown name throws
        // ArgumentException, which Run catches.
        return (KeyCode)Enum.Parse(typeof(KeyCode), k, true);
    }

    public void Frames(int n)
    {
        // Stops early once the game asks to quit.
        for (int i = 0; i < n && !Host.QuitRequested; i++)
            Host.Frame();
    }

    GameObject Found(string name)
    {
        GameObject g = GameObject.Find(name);
        // The ArgumentException makes Run print "? line" instead of going on with a null object.
        if (g == null)
            throw new ArgumentException(name);
        return g;
    }

    // A click is delivered inside a frame, as the engine's event system does.
    void Click(string name, int index)
    {
        GameObject g = Found(name);
        // The index counts only active children, so index 1 picks the second active child. Because
        // && short-circuits, i grows only on active children.
        if (index >= 0)
        {
            g = null;
            int i = 0;
            foreach (Transform t in Found(name).transform)
                if (t.gameObject.activeSelf && i++ == index)
                    g = t.gameObject;
            if (g == null)
                throw new ArgumentException(name);
        }
        g.GetComponent<Button>().onClick.Invoke();
        Frames(1);
    }

    // Tells of a scene load, a message box that opens and the scripts' errors, as they happen.
    void Report()
    {
        if (Host.SceneName != scene)
        {
            scene = Host.SceneName;
            Out.WriteLine("[scene " + scene + "]");
        }
        GameObject box = GameObject.Find("Box");
        // Depends on the "Box" and "Msg" names that Scenes.MessageBoxUI gives.
        string msg = box == null ? null : box.transform.FindChild("Msg").GetComponent<Text>().text;
        if (msg != null && msg != message)
            Out.WriteLine("[message] " + msg);
        // Setting message to null when the box is gone means the same text is printed again if the
        // box reopens with it.
        message = msg;
    }

    void Show(GameObject g, string indent)
    {
        Vector3 p = g.transform.position;
        string s = indent + g.name + (g.activeSelf ? "" : " (inactive)") + " at " + p.x.ToString("0.##") + "," + p.y.ToString("0.##");
        var rt = g.GetComponent<RectTransform>();
        if (rt != null)
            s += " size " + rt.sizeDelta.x.ToString("0.##") + "x" + rt.sizeDelta.y.ToString("0.##");
        if (g.transform.localScale.x != 1)
            s += " scale " + g.transform.localScale.x.ToString("0.##");
        var grid = g.GetComponent<GridLayoutGroup>();
        if (grid != null)
            s += " cells " + grid.cellSize.x.ToString("0.##") + "x" + grid.cellSize.y.ToString("0.##");
        var text = g.GetComponent<Text>();
        if (text != null)
            s += " text \"" + text.text.TrimEnd('\n').Replace("\n", " | ") + "\"";
        var image = g.GetComponent<Image>();
        if (image != null)
            s += " image " + Name(image.sprite) + " " + Col(image.color);
        var sr = g.GetComponent<SpriteRenderer>();
        if (sr != null)
            s += " sprite " + Name(sr.sprite) + (sr.enabled ? "" : " hidden") + " " + Col(sr.color);
        var tm = g.GetComponent<TextMesh>();
        if (tm != null && tm.text != "")
            s += " says \"" + tm.text.Replace("\n", " ") + "\"";
        var light = g.GetComponent<Light>();
        if (light != null)
            s += " light " + Col(light.color);
        // The children are counted first to decide whether inactive children are listed.
        int n = 0;
        foreach (Transform t in g.transform)
            n++;
        if (n > 0)
            s += " children " + n;
        Out.WriteLine(s);
        int shown = 0;
        // Lists at most 40 children. With more than 40, only active ones are listed: 50 children
        // with 12 inactive list the 38 active ones.
        foreach (Transform t in g.transform)
            if ((n <= 40 || t.gameObject.activeSelf) && shown++ < 40)
                Show(t.gameObject, indent + "  ");
    }

    static string Col(Color c)
    {
        return "rgba(" + c.r + "," + c.g + "," + c.b + "," + c.a + ")";
    }

    static string Name(Sprite s)
    {
        return s == null ? "none" : s.name;
    }
}
