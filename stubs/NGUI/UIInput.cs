// Stand-in for NGUI's input pieces: UIButton, UIEventListener and NGUITools.FindInParents, plus
// NGUIHost, a host hook that is not part of NGUI: the player program and the tests click with it.
// Written from the game's calls; it is not NGUI's code.
using UnityEngine;

public class UIButton : MonoBehaviour { }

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
}
