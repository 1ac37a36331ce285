using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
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
                GameObject a = Find(w[1], true), b = Find(w[2], true);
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
        var objects = Engine.Objects;
        Touches(objects);
        WatchPopups(objects);
    }

    // The contacts that no player reports: the all-clear probe, which sweeps the whole field,
    // touches a block while any is left; a block that rises to the death line touches it; the
    // fever beam touches the blocks and coins it covers.
    static void Touches(IEnumerable<GameObject> objects)
    {
        GameObject probe = GameObject.Find("Block_CheckCollider"), line = GameObject.Find("Block_Die");
        if (probe == null && line == null) return;
        var beam = (Player_Beam)UnityEngine.Object.FindObjectOfType(typeof(Player_Beam));
        foreach (var go in objects)
        {
            if (!go.activeInHierarchy) continue;
            if (beam != null && (go.tag == "Block_Normal" || go.tag == "LuckyCoin") && OnBeam(beam, go.transform.position)) Engine.Contact(beam.gameObject, go);
            if (go.tag != "Block_Normal") continue;
            if (probe != null && probe.activeInHierarchy) Engine.Contact(probe, go);
            if (line != null && line.activeInHierarchy && go.transform.position.y >= line.transform.position.y) Engine.Contact(line, go);
        }
    }

    // The beam covers its line's width (times its x scale) along the end target's distance (times
    // its y scale), from where it stands in the direction it is turned (z 0 points down).
    static bool OnBeam(Player_Beam beam, Vector3 p)
    {
        Transform t = beam.transform;
        float a = t.localEulerAngles.z * Mathf.Deg2Rad, dx = p.x - t.position.x, dy = p.y - t.position.y;
        float along = dx * Mathf.Sin(a) - dy * Mathf.Cos(a), across = dx * Mathf.Cos(a) + dy * Mathf.Sin(a);
        return along >= 0 && along <= -beam.m_BeamEndTargetObject.localPosition.y * t.localScale.y
            && Math.Abs(across) <= beam.m_LineBeam.startWidth * t.localScale.x / 2;
    }

    // The screens that a player sees come and go, besides the popups.
    static readonly HashSet<string> Screens = new HashSet<string> { "InGame_Pause_Popup", "GameOver_Time", "InGame_Result", "MiniGame", "Clear", "Tuto_Beam", "Tuto_Item" };
    static readonly HashSet<GameObject> shown = new HashSet<GameObject>();

    // Prints each popup (the root of a UI_Popup_Base, with its texts) and screen that opens or closes.
    static void WatchPopups(IEnumerable<GameObject> objects)
    {
        foreach (var go in objects)
        {
            GameObject screen = go.GetComponent<UI_Popup_Base>() != null ? go.transform.parent.gameObject : Screens.Contains(go.name) ? go : null;
            if (screen == null) continue;
            if (screen.activeInHierarchy && shown.Add(screen)) Engine.Print("popup " + screen.name + ": shown" + Texts(screen.transform));
            else if (!screen.activeInHierarchy && shown.Remove(screen)) Engine.Print("popup " + screen.name + ": hidden");
        }
        shown.RemoveWhere(go => go == null);
    }

    // The texts of the active labels under t.
    static string Texts(Transform t)
    {
        var s = new StringBuilder();
        var label = t.gameObject.GetComponent<UILabel>();
        if (label != null && label.text != "") s.Append(" \"" + label.text.Replace("\n", "\\n") + "\"");
        for (int i = 0; i < t.childCount; i++)
            if (t.GetChild(i).gameObject.activeSelf) s.Append(Texts(t.GetChild(i)));
        return s.ToString();
    }

    // For a contact, of several active objects with one name, one that moves (a shot ball) comes
    // before one at rest (the ball waiting at the launcher).
    static GameObject Find(string name, bool movingFirst = false)
    {
        var go = movingFirst ? Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy && o.GetComponent<Rigidbody2D>() is Rigidbody2D r && !r.velocity.Equals(Vector2.zero)) : null;
        go = go ?? GameObject.Find(name);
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
        var line = go.GetComponent<LineRenderer>();
        if (line != null) s.Append(" line to " + line.GetPosition(line.positionCount - 1));
        var sr = go.GetComponent<SpriteRenderer>();
        if (sr != null && sr.sprite != null) s.Append(" sprite=" + sr.sprite.name);
        if (t.childCount > 0) s.Append(" children=" + t.childCount);
        Console.WriteLine(s);
        if (!go.activeSelf) return;
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), indent + "  ");
    }
}
