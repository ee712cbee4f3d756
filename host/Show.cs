// The host's `show`: what a person would read on the screen. Each active object that shows a text,
// or that a finger can tap (marked *), with the sprite it shows.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Show
{
    /// <summary>
    /// Every GameObject has a Transform, so scanning Transforms reaches every loaded object; only
    /// those active in the hierarchy are yielded, in no set order.
    /// </summary>
    public static IEnumerable<GameObject> Active()
    {
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
            if (t.gameObject.activeInHierarchy) yield return t.gameObject;
    }

    /// <summary>
    /// Adds each ancestor's name in front, so "Btn" under "Menu" under "Canvas" becomes
    /// "Canvas/Menu/Btn".
    /// </summary>
    public static string PathOf(GameObject g)
    {
        string p = g.name;
        for (Transform t = g.transform.parent; t != null; t = t.parent) p = t.name + "/" + p;
        return p;
    }

    /// <summary>
    /// Visible when the object has no Renderer at all or its Renderer is enabled.
    /// </summary>
    static bool Visible(Component c)
    {
        Renderer r = c.GetComponent<Renderer>();
        return r == null || r.enabled;
    }

    /// <summary>
    /// Tries the kinds of text in a fixed order and returns the first that exists and is shown; a
    /// hidden 2D Toolkit text falls through to the next kind. An empty string means nothing
    /// readable.
    /// </summary>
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
        // Any enabled, non-trigger collider makes the object tappable unless it is on layer 2;
        // failing that, it needs an enabled, interactable UI Button.
        foreach (Collider c in g.GetComponents<Collider>())
            if (c.enabled && !c.isTrigger && g.layer != 2) return true;
        UnityEngine.UI.Button b = g.GetComponent<UnityEngine.UI.Button>();
        return b != null && b.enabled && b.interactable;
    }

    /// <summary>A 2D Toolkit piece is on the screen when the main camera sees its place.</summary>
    static bool OnScreen(GameObject g)
    {
        Camera c = Camera.main;
        // Objects that can't be checked count as on screen: when there is no main camera, for UI
        // objects with a RectTransform, and for objects with neither a 2D Toolkit sprite nor text.
        if (c == null || g.transform is RectTransform || (g.GetComponent<tk2dBaseSprite>() == null && g.GetComponent<tk2dTextMesh>() == null)) return true;
        Vector3 p = c.WorldToScreenPoint(g.transform.position);
        // Allows a margin under one pixel: x = -0.5 passes, x = -1 fails.
        return p.x > -1 && p.x < Screen.width + 1 && p.y > -1 && p.y < Screen.height + 1;
    }

    public static void Print()
    {
        Console.WriteLine("[" + Application.loadedLevelName + "]");
        List<string> camaras = new List<string>();
        foreach (Camera c in UnityEngine.Object.FindObjectsOfType<Camera>())
            if (c.enabled) camaras.Add(c.name);
        if (camaras.Count > 0) Console.WriteLine("  cameras: " + string.Join(", ", camaras));
        // Sound counts as on or off from the mute flag of each AudioManager's first effect only.
        foreach (AudioManager am in UnityEngine.Object.FindObjectsOfType<AudioManager>())
            if (am.sfxList.Count > 0) Console.WriteLine("  sound: " + (am.GetSfx(am.sfxList[0].name).mute ? "off" : "on"));
        foreach (GameObject g in Active())
        {
            if (!OnScreen(g)) continue;
            string text = TextOf(g);
            bool tap = Tappable(g);
            tk2dBaseSprite s = g.GetComponent<tk2dBaseSprite>();
            string sprite = s != null && Visible(s) ? s.CurrentSprite.name : string.Empty;
            UnityEngine.UI.Image img = g.GetComponent<UnityEngine.UI.Image>();
            // A UI Image sprite overrides a 2D Toolkit sprite on the same object.
            if (img != null && img.enabled && img.sprite != null) sprite = img.sprite.name;
            // Objects with no text, no tap and no sprite print nothing.
            if (text == string.Empty && !tap && sprite == string.Empty) continue;
            string line = "  " + PathOf(g);
            if (sprite != string.Empty) line += " [" + sprite + "]";
            // Newlines become spaces, so each object stays on one console line, like `
            // Canvas/Menu/Btn [icon] "Play" *`.
            if (text != string.Empty) line += " \"" + text.Replace("\n", " ") + "\"";
            if (tap) line += " *";
            Console.WriteLine(line);
        }
        // A blank line ends the listing.
        Console.WriteLine();
    }
}
