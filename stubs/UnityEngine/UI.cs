// Stand-in for Unity's UI (UnityEngine.UI): texts, images and buttons keep their state; a button's
// onClick runs when the host's finger is released on it. UnityEngine.SceneManagement is only imported.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public struct ColorBlock
    {
        public Color highlightedColor;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent
        {
            readonly List<Action> calls = new List<Action>();
            public void AddListener(Action a) { calls.Add(a); }
            public void RemoveAllListeners() { calls.Clear(); }
            public void Invoke() { foreach (Action a in calls.ToArray()) a(); }
        }

        public bool interactable = true;
        public ColorBlock colors;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}

namespace UnityEngine.SceneManagement
{
    internal static class Namespace { }
}
