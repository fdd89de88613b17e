// The host's commands, as the Unity player with NGUI would deliver them; the tests use them too.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Player
{
    /// <summary>Splits a command line into words; "double quotes" keep a name with spaces whole.</summary>
    public static string[] Split(string line)
    {
        List<string> words = new List<string>();
        StringBuilder word = null;
        bool quoted = false;
        foreach (char ch in line)
        {
            if (ch == '"') { quoted = !quoted; word = word ?? new StringBuilder(); continue; }
            if (char.IsWhiteSpace(ch) && !quoted) { if (word != null) words.Add(word.ToString()); word = null; continue; }
            (word = word ?? new StringBuilder()).Append(ch);
        }
        if (word != null) words.Add(word.ToString());
        return words.ToArray();
    }

    /// <summary>The active object on screen with that name, or whose path from the root ends with that path; "NAME#N"
    /// the N-th of them (say the third cell of a grid of clones).</summary>
    public static GameObject Find(string name)
    {
        int hash = name.LastIndexOf('#'), nth;
        if (hash <= 0 || !int.TryParse(name.Substring(hash + 1), out nth)) nth = 1;
        else name = name.Substring(0, hash);
        HashSet<GameObject> covered = CoveredMenus();
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
            if (!t.gameObject.isPlaceholder && ("/" + Path(t)).EndsWith("/" + name) && OnScreen(t, covered) && --nth == 0) return t.gameObject;
        return null;
    }

    /// <summary>The menus MenuHud keeps active, off screen, under the top of its stack (the information panel, the pop-ups
    /// and the match are not in the stack).</summary>
    static HashSet<GameObject> CoveredMenus()
    {
        MenuHud hud = UnityEngine.Object.FindObjectOfType<MenuHud>();
        HashSet<GameObject> covered = new HashSet<GameObject>();
        if (hud != null && hud.menuStack != null) covered.UnionWith(hud.menuStack.Cast<GameObject>().Skip(1));
        return covered;
    }

    /// <summary>Whether the object is on screen: inside none of the covered menus.</summary>
    static bool OnScreen(Transform t, HashSet<GameObject> covered)
    {
        for (; t != null; t = t.parent)
            if (covered.Contains(t.gameObject)) return false;
        return true;
    }

    public static string Path(Transform t)
    {
        return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
    }

    /// <summary>Press and release: OnPress(true), OnPress(false), OnClick, as NGUI's UICamera sends them; an object whose
    /// collider is disabled takes no tap. "Type.Method" calls that public handler on the live component; else an OnGUI
    /// button with that label.</summary>
    public static void Tap(string name)
    {
        GameObject go = Find(name);
        if (go != null && !Touchable(go)) Console.Error.WriteLine("not touchable now (its collider is off): " + name);
        else if (go != null)
        {
            UICamera.currentTouch = new UICamera.MouseOrTouch { current = go };
            go.SendMessage("OnPress", true);
            go.SendMessage("OnPress", false);
            go.SendMessage("OnClick");
        }
        else if (!CallHandler(name))
            GUI.pressedLabel = name;
        Engine.Frame();
        if (GUI.pressedLabel == name) { GUI.pressedLabel = null; Console.Error.WriteLine("no active object " + name); }
    }

    static bool Touchable(GameObject go)
    {
        Collider collider = go.GetComponent<Collider>();
        Collider2D collider2D = go.GetComponent<Collider2D>();
        return (collider == null || collider.enabled) && (collider2D == null || collider2D.enabled);
    }

    static bool CallHandler(string name)
    {
        int dot = name.LastIndexOf('.');
        if (dot < 0) return false;
        string type = name.Substring(0, dot), method = name.Substring(dot + 1);
        Component target = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(c => c.GetType().Name == type);
        if (target == null) return false;
        System.Reflection.MethodInfo handler = target.GetType().GetMethod(method, Type.EmptyTypes);
        if (handler == null) Console.Error.WriteLine(type + " has no public method " + method + " without parameters");
        else
            try { handler.Invoke(target, null); }
            catch (System.Reflection.TargetInvocationException e)
            {
                Engine.errors.Add(e.InnerException);   // as Unity, the error is logged and the game goes on
                Console.Error.WriteLine(e.InnerException);
            }
        return true;
    }

    /// <summary>Hold (true) or let go (false) of a button.</summary>
    public static void Press(string name, bool pressed)
    {
        GameObject go = Find(name);
        if (go == null) { Console.Error.WriteLine("no active object " + name); return; }
        UICamera.currentTouch = new UICamera.MouseOrTouch { current = go };
        go.SendMessage("OnPress", pressed);
        Engine.Frame();
    }

    /// <summary>Types the text into the input NAME and submits it, as NGUI's UIInput does on Enter.</summary>
    public static void Write(string name, string text)
    {
        GameObject go = Find(name);
        UIInput input = go == null ? null : go.GetComponent<UIInput>();
        if (input == null) { Console.Error.WriteLine("no active input " + name); return; }
        input.value = text;
        EventDelegate.Execute(input.onSubmit);
        Engine.Frame();
    }

    /// <summary>The physics engine reports that A touched B.</summary>
    public static void Touch(string a, string b)
    {
        GameObject first = Find(a), second = Find(b);
        if (first == null || second == null) { Console.Error.WriteLine("no active object " + (first == null ? a : b)); return; }
        Engine.Contact(first, second, "Enter");
        Engine.Frame();
    }

    /// <summary>Puts the object where the physics engine would have moved it (its z stays).</summary>
    public static void Place(string name, float x, float y)
    {
        GameObject go = Find(name);
        if (go == null) { Console.Error.WriteLine("no active object " + name); return; }
        go.transform.position = new Vector3(x, y, go.transform.position.z);
        Engine.Frame();
    }

    public static void Wait(float seconds) { Engine.Run(seconds); }

    /// <summary>The screen as text: the scene, then each active label's path and text, of what is on screen.</summary>
    public static string Show()
    {
        StringBuilder screen = new StringBuilder("scene: " + Application.loadedLevelName + "\n");
        HashSet<GameObject> covered = CoveredMenus();
        foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
            if (!label.gameObject.isPlaceholder && label.enabled && !string.IsNullOrEmpty(label.text) && OnScreen(label.transform, covered))
                screen.Append(Path(label.transform)).Append(": ").Append(label.text.Replace("\n", " ")).Append('\n');
        return screen.ToString();
    }
}
