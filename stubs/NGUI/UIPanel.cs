// Stand-in for NGUI's panels and scrolling: UIPanel (depth, clip offset and region),
// UIGrid (lays its children out downward, one cellHeight apart), UIScrollView and SpringPanel
// (moves the scroll view toward a target). Written from the game's calls; it is not NGUI's code.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public int depth;
    public Vector2 clipOffset;
    /// <summary>z, w: the view's width and height.</summary>
    public Vector4 baseClipRegion;

    public Vector2 GetViewSize() { return new Vector2(baseClipRegion.z, baseClipRegion.w); }
}

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    /// <summary>When set, the grid puts its active children one under another on its next Update:
    /// child i at (0, -i * cellHeight).</summary>
    public bool repositionNow;

    void Update()
    {
        if (!repositionNow) return;
        repositionNow = false;
        int i = 0;
        foreach (Transform child in transform)
        {
            if (!child.gameObject.activeSelf) continue;
            child.localPosition = new Vector3(0f, -i * cellHeight, child.localPosition.z);
            i++;
        }
    }
}

public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical }

    public Movement movement = Movement.Vertical;
    Vector3 startPosition;
    UIPanel mPanel;

    public bool canMoveHorizontally { get { return movement == Movement.Horizontal; } }
    public bool canMoveVertically { get { return movement == Movement.Vertical; } }

    public UIPanel panel
    {
        get
        {
            if (mPanel == null) mPanel = GetComponent<UIPanel>();
            return mPanel;
        }
    }

    void Awake() { startPosition = transform.localPosition; }

    /// <summary>Back to the position the view had when it woke, with no clip offset; a running spring stops.</summary>
    public void ResetPosition()
    {
        SpringPanel spring = GetComponent<SpringPanel>();
        if (spring != null) spring.enabled = false;
        transform.localPosition = startPosition;
        if (panel != null) panel.clipOffset = new Vector2(0f, 0f);
    }
}

public class SpringPanel : MonoBehaviour
{
    public Vector3 target;

    /// <summary>Closes on the target exponentially (strength 10 per second), shifting the panel's clip
    /// offset the opposite way so the content stays put; snaps and disables itself within 0.01.</summary>
    void Update()
    {
        Vector3 before = transform.localPosition;
        float f = 1f - (float)System.Math.Exp(-10f * Time.deltaTime);
        Vector3 after = Vector3.Lerp(before, target, f);
        bool done = Vector3.Distance(after, target) < 0.01f;
        if (done) after = target;
        transform.localPosition = after;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null)
        {
            Vector3 moved = after - before;
            panel.clipOffset = new Vector2(panel.clipOffset.x - moved.x, panel.clipOffset.y - moved.y);
        }
        if (done) enabled = false;
    }
}
