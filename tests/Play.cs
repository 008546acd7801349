// Test helper: resets what the game and the stand-in keep process-wide, starts the host example's
// scenes and runs its typed commands (example/Shell.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Play
{
    public readonly StringWriter Log = new StringWriter();
    public readonly Shell Shell;
    public readonly string Prefs;

    // A fresh host at the title, with its own PlayerPrefs file (or the given one, for a restart).
    public Play(string prefs = null)
    {
        Prefs = prefs ?? Path.Combine(Folder, Guid.NewGuid().ToString("N") + ".prefs");
        Host.Reset();
        Host.SetPrefsFile(Prefs);
        PL.SkillPoint = 1; PL.Level = 1; PL.Exp = 0; PL.FireBar = false; PL.HardLevel = 1;
        PL.Fsps = PL.Fspa = PL.Fspe = PL.Fspc = PL.Fspi = PL.Fspl = 1;
        PL.loadfile = false; PL.me = null; PL.CtrlTips = true;
        PublicResources.loaded = false;
        MUBTN.A = MUBTN.B = MUBTN.C = MUBTN.E = false;
        MUWAY.value = Vector2.zero;
        UI_MENU.ResID = UI_MENU.ResType = null;
        AudioListener.volume = 1;
        Static(typeof(MessageBox), "isShowed", false);
        Static(typeof(MessageBox), "StaticMsg", null);
        Static(typeof(Loading), "scene", "003");
        Static(typeof(BLACKFLASH), "dark", false);
        Static(typeof(BLACKFLASH), "lighten", false);
        Scenes.Register();
        Host.Open("loading");
        Shell = new Shell(Log);
        Shell.Frames(3);
        Assert.Equal("003", Host.SceneName);
    }

    // This run's PlayerPrefs files, dropped when the run ends.
    static readonly string Folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    static Play()
    {
        AppDomain.CurrentDomain.ProcessExit += (s, e) => { if (Directory.Exists(Folder)) Directory.Delete(Folder, true); };
    }

    static void Static(Type t, string field, object value)
    {
        t.GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);
    }

    // From the title through the form: strength and endurance +1 (2 each), the name, start.
    public static Play NewGame(string prefs = null, string level = null)
    {
        var p = new Play(prefs);
        p.Do("click NewGameBtn", "click spsp", "click spep", "type IF 阿明");
        if (level != null)
            p.Do("click " + level);
        p.Do("click StartBtn", "frames 5");
        Assert.Equal("World00", Host.SceneName);
        Assert.NotNull(PL.me);
        return p;
    }

    // Runs typed commands; a command the shell cannot run fails the test.
    public void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            int at = Log.ToString().Length;
            Shell.Run(line);
            Assert.DoesNotContain("? ", Log.ToString().Substring(at));
        }
    }

    // Drags the joystick by (dx, dy) for n frames, then lets go (100 = full tilt, 2 units a second).
    public void Walk(int dx, int dy, int frames)
    {
        Do("drag " + dx + " " + dy, "frames " + frames, "drop", "frames 2");
    }

    // Walks straight to (x, y): first along x, then along y (the last leg sets the facing).
    public void WalkTo(float x, float y)
    {
        Vector3 at = PL.me.transform.position;
        if (Math.Abs(x - at.x) > 0.05f)
            Walk(x > at.x ? 100 : -100, 0, (int)Math.Round(Math.Abs(x - at.x) * 30));
        if (Math.Abs(y - at.y) > 0.05f)
            Walk(0, y > at.y ? 100 : -100, (int)Math.Round(Math.Abs(y - at.y) * 30));
    }

    public static GameObject Go(string name)
    {
        GameObject g = Host.FindAny(name);
        Assert.True(g != null, "no object " + name);
        return g;
    }

    public static string Text(string name) { return Go(name).GetComponent<Text>().text; }

    // The message box's text while it is open, else null.
    public static string Message { get { return Go("Box").activeSelf ? Text("Msg") : null; } }

    public static BasicControlSystem Me { get { return PL.me.bcs; } }

    // The component T of each child of an object (the units of a spawner).
    public static List<T> Units<T>(string name)
    {
        var list = new List<T>();
        foreach (Transform t in Go(name).transform)
            list.Add(t.GetComponent<T>());
        return list;
    }

    // The caption of a button, or of the I-th shown cell of a grid.
    public static string Label(string name, int i = -1)
    {
        Transform t = Go(name).transform;
        if (i >= 0)
            foreach (Transform c in t)
                if (c.gameObject.activeSelf && i-- == 0) { t = c; break; }
        return t.FindChild("Text").GetComponent<Text>().text;
    }

    // Active children of a grid or list, as the shell's "click NAME I" counts them.
    public static int Shown(string name)
    {
        int n = 0;
        foreach (Transform t in Go(name).transform)
            if (t.gameObject.activeSelf) n++;
        return n;
    }
}
