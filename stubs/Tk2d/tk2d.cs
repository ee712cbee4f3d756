// Stand-in for 2D Toolkit (tk2d): sprites and text meshes keep their state (sprite name, scale,
// dimensions, text) and draw nothing; every sprite is a blank placeholder of one unit a side.
// A tk2dUIItem fires OnClick (and its inspector's send-message target) when the finger is released
// on it, as the engine stand-in reports through OnMouseUpAsButton.
using System;
using UnityEngine;

public class tk2dSpriteDefinition
{
    public string name = string.Empty;
    public Bounds GetBounds() { return new Bounds(Vector3.zero, new Vector3(1, 1, 0)); }
}

public class tk2dSpriteCollectionData
{
    public tk2dSpriteDefinition GetSpriteDefinition(string name) { return new tk2dSpriteDefinition { name = name }; }
}

public class tk2dBaseSprite : MonoBehaviour
{
    public tk2dSpriteCollectionData Collection = new tk2dSpriteCollectionData();
    public tk2dSpriteDefinition CurrentSprite = new tk2dSpriteDefinition();
    public Vector3 scale = Vector3.one;
    public int SortingOrder;

    public bool SetSprite(string name)
    {
        CurrentSprite = Collection.GetSpriteDefinition(name);
        return true;
    }

    public Bounds GetBounds()
    {
        Bounds b = CurrentSprite.GetBounds();
        return new Bounds(b.center, Vector3.Scale(b.size, scale));
    }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSlicedSprite : tk2dBaseSprite
{
    public Vector2 dimensions = new Vector2(32, 32);
    public float borderRight;
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = string.Empty;
    public int maxChars = 16;
    public Vector3 scale = Vector3.one;
    public bool formatting;
    public float wordWrapWidth;
    public float LineSpacing;
    public int SortingOrder;

    /// <summary>Half a unit a character and one unit a line, times the scale.</summary>
    public Bounds GetEstimatedMeshBoundsForString(string str)
    {
        string[] lines = (str ?? string.Empty).Split('\n');
        int longest = 0;
        foreach (string l in lines) longest = Math.Max(longest, l.Length);
        return new Bounds(Vector3.zero, new Vector3(longest * 0.5f * scale.x, lines.Length * scale.y, 0));
    }
}

public class tk2dCamera : MonoBehaviour { }

public class tk2dUIItem : MonoBehaviour
{
    public event Action OnClick;
    public GameObject sendMessageTarget;
    public string SendMessageOnClickMethodName = string.Empty;

    void OnMouseUpAsButton()
    {
        if (OnClick != null) OnClick();
        if (sendMessageTarget != null && SendMessageOnClickMethodName != string.Empty)
            sendMessageTarget.SendMessage(SendMessageOnClickMethodName, this);
    }
}

public class tk2dUIUpDownButton : MonoBehaviour
{
    public tk2dUIItem uiItem;
}

public class tk2dUIToggleButton : MonoBehaviour
{
    public tk2dUIItem uiItem;
    public bool IsOn;
}
