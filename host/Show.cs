// The host's `show`: what a person would read on the screen. Each active object that shows a text,
// or that a finger can tap (marked *), with the sprite it shows.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Show
{
    public static IEnumerable<GameObject> Active()
    {
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
            if (t.gameObject.activeInHierarchy) yield return t.gameObject;
    }

    public static string PathOf(GameObject g)
    {
        string p = g.name;
        for (Transform t = g.transform.parent; t != null; t = t.parent) p = t.name + "/" + p;
        return p;
    }

    static bool Visible(Component c)
    {
        Renderer r = c.GetComponent<Renderer>();
        return r == null || r.enabled;
    }

    public static string TextOf(GameObject g)
    {
        tk2dTextMesh tm = g.GetComponent<tk2dTextMesh>();
        if (tm != null && Visible(tm)) return tm.text;
        TextMesh m = g.GetComponent<TextMesh>();
        if (m != null && Visible(m)) return m.text;
        UnityEngine.UI.Text ui = g.GetComponent<UnityEngine.UI.Text>();
        if (ui != null && ui.enabled) return ui.text;
        GUIText gt = g.GetComponent<GUIText>();
        if (gt != null && gt.enabled) return gt.text;
        return string.Empty;
    }

    public static bool Tappable(GameObject g)
    {
        foreach (Collider c in g.GetComponents<Collider>())
            if (c.enabled && g.layer != 2) return true;
        UnityEngine.UI.Button b = g.GetComponent<UnityEngine.UI.Button>();
        return b != null && b.enabled && b.interactable;
    }

    public static void Print()
    {
        Console.WriteLine("[" + Application.loadedLevelName + "]");
        foreach (GameObject g in Active())
        {
            string text = TextOf(g);
            bool tap = Tappable(g);
            if (text == string.Empty && !tap) continue;
            string line = "  " + PathOf(g);
            tk2dBaseSprite s = g.GetComponent<tk2dBaseSprite>();
            if (s != null && Visible(s) && s.CurrentSprite.name != string.Empty) line += " [" + s.CurrentSprite.name + "]";
            if (text != string.Empty) line += " \"" + text.Replace("\n", " ") + "\"";
            if (tap) line += " *";
            Console.WriteLine(line);
        }
    }
}
