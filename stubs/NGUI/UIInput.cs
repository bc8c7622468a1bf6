// Stand-in for NGUI's input pieces: UIButton, UIInput, UIEventListener and NGUITools.FindInParents, plus
// NGUIHost, a host hook that is not part of NGUI: the player program and the tests find, show and
// click objects with it. Written from the game's calls; it is not NGUI's code.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class UIButton : MonoBehaviour { }

/// <summary>A text field: value is what the player typed (the host types into it).</summary>
public class UIInput : MonoBehaviour
{
    public string value = string.Empty;
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    /// <summary>The listener on the object, added when it has none.</summary>
    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}

public static class NGUITools
{
    /// <summary>The component on the object itself, else on the nearest parent that has one.</summary>
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null) return null;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T c = t.gameObject.GetComponent<T>();
            if (c != null) return c;
        }
        return null;
    }
}

/// <summary>The host's mouse (not part of NGUI).</summary>
public static class NGUIHost
{
    /// <summary>Fires the onClick of the object's UIEventListener when the object is active in the
    /// hierarchy, has a handler, and has no disabled collider (a disabled collider takes no touches).
    /// Returns whether a handler ran.</summary>
    public static bool Click(GameObject go)
    {
        if (go == null || !go.activeInHierarchy) return false;
        Collider col = go.GetComponent<Collider>();
        if (col != null && !col.enabled) return false;
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null || listener.onClick == null) return false;
        listener.onClick(go);
        return true;
    }

    /// <summary>The active object at a path of names from a root object, such as
    /// "GameMain/PageTaskLists/page/btnback". A name may end in [n] for the n-th (from 0) active
    /// object of that name among its siblings; a bare name is the first. Null when there is none.</summary>
    public static GameObject Find(string path)
    {
        GameObject found = null;
        List<Transform> level = Engine.roots.ConvertAll(g => g.transform);
        foreach (string part in path.Split('/'))
        {
            string name = part;
            int n = 0;
            int b = part.IndexOf('[');
            if (b > 0 && part.EndsWith("]") && int.TryParse(part.Substring(b + 1, part.Length - b - 2), out n)) name = part.Substring(0, b);
            found = null;
            foreach (Transform t in level)
                if (t.gameObject.activeSelf && t.gameObject.name == name && n-- == 0) { found = t.gameObject; break; }
            if (found == null) return null;
            level = found.transform.children;
        }
        return found;
    }

    /// <summary>The active objects, one a line, indented two spaces a level: the name (with [n] when
    /// active siblings share it, as Find reads it), then a label's "text", a sprite's
    /// &lt;spriteName&gt; and a text field's [value].</summary>
    public static string Tree()
    {
        StringBuilder sb = new StringBuilder();
        Print(Engine.roots.ConvertAll(g => g.transform), 0, sb);
        return sb.ToString();
    }

    static void Print(List<Transform> level, int depth, StringBuilder sb)
    {
        List<Transform> active = level.FindAll(t => t.gameObject.activeSelf);
        foreach (Transform t in active)
        {
            GameObject go = t.gameObject;
            List<Transform> same = active.FindAll(o => o.gameObject.name == go.name);
            sb.Append(' ', depth * 2).Append(go.name);
            if (same.Count > 1) sb.Append('[').Append(same.IndexOf(t)).Append(']');
            UILabel label = go.GetComponent<UILabel>();
            if (label != null) sb.Append(" \"").Append(label.text).Append('"');
            UISprite sprite = go.GetComponent<UISprite>();
            if (sprite != null) sb.Append(" <").Append(sprite.spriteName).Append('>');
            UIInput input = go.GetComponent<UIInput>();
            if (input != null) sb.Append(" [").Append(input.value).Append(']');
            sb.Append('\n');
            Print(t.children, depth + 1, sb);
        }
    }
}
