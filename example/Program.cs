using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

// The start: plays the Unity player's part. It builds the scenes, loads the first one, runs the
// frames at 1/60 s and feeds the player's commands, one a line, from standard input or a file.
static class Program
{
    static int Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        PlayerPrefs.FilePath = Path.Combine(AppContext.BaseDirectory, "playerprefs.txt");
        Engine.Output = Console.WriteLine;
        Engine.AfterFrame = AfterFrame;
        Scenes.Register();
        SceneManager.LoadScene("Scene_Logo");
        Engine.Step();

        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        string line;
        while (!Application.quitRequested && (line = input.ReadLine()) != null)
        {
            int hash = line.IndexOf('#');
            if (hash >= 0) line = line.Substring(0, hash);
            string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            Console.WriteLine("> " + string.Join(" ", w));
            if (!Command(w)) Console.WriteLine("? commands: wait S | press OBJECT METHOD | touch X Y | drag X Y | release X Y | back | pause | resume | hit A B | show OBJECT | data KEY | quit");
        }
        return 0;
    }

    // Carries out one command; false when it is not understood.
    public static bool Command(string[] w)
    {
        switch (w[0])
        {
            case "wait" when w.Length == 2:
                Engine.Run(Num(w[1]));
                return true;
            case "press" when w.Length == 3:
                var target = Find(w[1]);
                if (target != null) target.SendMessage(w[2]);
                break;
            case "touch" when w.Length == 3:
                Input.Touch(Point(w));
                break;
            case "drag" when w.Length == 3:
                Input.Drag(Point(w));
                break;
            case "release" when w.Length == 3:
                Input.Release(Point(w));
                break;
            case "back" when w.Length == 1:
                Input.PressKey(KeyCode.Escape);
                break;
            case "pause" when w.Length == 1:
            case "resume" when w.Length == 1:
                Engine.ApplicationPause(w[0] == "pause");
                break;
            case "hit" when w.Length == 3:
                GameObject a = Find(w[1]), b = Find(w[2]);
                if (a != null && b != null) Engine.Contact(a, b);
                break;
            case "show" when w.Length == 2:
                var shown = Find(w[1]);
                if (shown != null) Show(shown.transform, "");
                return true;
            case "data" when w.Length == 2:
                Console.WriteLine(w[1] + " = " + (DataManager.Shard.Load_Data(w[1]) ?? "(none)"));
                return true;
            case "quit" when w.Length == 1:
                Application.Quit();
                return true;
            default:
                return false;
        }
        Engine.Step();
        return true;
    }

    public static void AfterFrame()
    {
        Touches();
        WatchPopups();
    }

    // The contacts that no player reports: the all-clear probe, which sweeps the whole field,
    // touches a block while any is left; a block that rises to the death line touches it.
    static void Touches()
    {
        GameObject probe = GameObject.Find("Block_CheckCollider"), line = GameObject.Find("Block_Die");
        if (probe == null && line == null) return;
        foreach (var go in Engine.Objects)
        {
            if (!go.activeInHierarchy || go.tag != "Block_Normal") continue;
            if (probe != null && probe.activeInHierarchy) Engine.Contact(probe, go);
            if (line != null && line.activeInHierarchy && go.transform.position.y >= line.transform.position.y) Engine.Contact(line, go);
        }
    }

    static readonly HashSet<UI_Popup_Base> shownPopups = new HashSet<UI_Popup_Base>();

    // Prints each popup that opens or closes: a popup shows while its root is active.
    public static void WatchPopups()
    {
        foreach (var go in Engine.Objects)
        {
            var popup = go.GetComponent<UI_Popup_Base>();
            if (popup == null) continue;
            bool shown = go.activeInHierarchy;
            if (shown && shownPopups.Add(popup)) Engine.Print("popup " + go.transform.parent.name + ": shown");
            else if (!shown && shownPopups.Remove(popup)) Engine.Print("popup " + go.transform.parent.name + ": hidden");
        }
        shownPopups.RemoveWhere(p => p == null);
    }

    static GameObject Find(string name)
    {
        var go = GameObject.Find(name);
        if (go == null) Console.WriteLine("no active object named " + name);
        return go;
    }

    static float Num(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static Vector3 Point(string[] w) => new Vector3(Num(w[1]), Num(w[2]), 0);

    // Prints an object and its active children: labels, sprites and fills.
    static void Show(Transform t, string indent)
    {
        var go = t.gameObject;
        var s = new StringBuilder(indent + go.name + (go.activeSelf ? "" : " (inactive)"));
        var label = go.GetComponent<UILabel>();
        if (label != null) s.Append(" text=\"" + label.text.Replace("\n", "\\n") + "\"");
        var ui = go.GetComponent<UI2DSprite>();
        if (ui != null) s.Append(" sprite=" + (ui.sprite2D != null ? ui.sprite2D.name : "none") + (ui.fillAmount < 1 ? " fill=" + ui.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : ""));
        var sr = go.GetComponent<SpriteRenderer>();
        if (sr != null && sr.sprite != null) s.Append(" sprite=" + sr.sprite.name);
        if (t.childCount > 0) s.Append(" children=" + t.childCount);
        Console.WriteLine(s);
        if (!go.activeSelf) return;
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), indent + "  ");
    }
}
