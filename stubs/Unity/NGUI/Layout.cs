// Stand-in for NGUI 2.x (Tasharen): UIGrid and UITable, which lay out their active children as NGUI
// does, at Start and whenever repositionNow is set or Reposition is called.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Places the active children in cells of cellWidth x cellHeight, maxPerLine to a line (0: one line).</summary>
public class UIGrid : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool repositionNow = false;
    public bool sorted = false;

    bool mStarted;

    void Start()
    {
        mStarted = true;
        Reposition();
    }

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    public void Reposition()
    {
        if (!mStarted)
        {
            repositionNow = true;
            return;
        }
        List<Transform> list = new List<Transform>();
        foreach (Transform t in transform)
        {
            if (t != null && t.gameObject.activeInHierarchy)
            {
                list.Add(t);
            }
        }
        if (sorted)
        {
            list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        }
        int x = 0;
        int y = 0;
        foreach (Transform t in list)
        {
            float depth = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, depth)
                : new Vector3(cellWidth * y, -cellHeight * x, depth);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
        UIDraggablePanel drag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
        if (drag != null)
        {
            drag.UpdateScrollbars(true);
        }
    }
}

/// <summary>
/// Places the active children in rows of columns items (0: all in one row), going down; each cell is as
/// big as its child's widgets, and the cells of a column or of a row line up, as NGUI's table does.
/// </summary>
public class UITable : MonoBehaviour
{
    public int columns = 0;
    public bool repositionNow = false;

    readonly List<Transform> mChildren = new List<Transform>();
    bool mStarted;

    /// <summary>The children laid out, in order; the list is kept until the next reposition, as in NGUI.</summary>
    public List<Transform> children
    {
        get
        {
            if (mChildren.Count == 0)
            {
                foreach (Transform t in transform)
                {
                    if (t != null && t.gameObject.activeInHierarchy)
                    {
                        mChildren.Add(t);
                    }
                }
            }
            return mChildren;
        }
    }

    void Start()
    {
        mStarted = true;
        Reposition();
    }

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    public void Reposition()
    {
        if (!mStarted)
        {
            repositionNow = true;
            return;
        }
        mChildren.Clear();
        List<Transform> ch = children;
        if (ch.Count > 0)
        {
            RepositionVariableSize(ch);
        }
        UIDraggablePanel drag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
        if (drag != null)
        {
            drag.UpdateScrollbars(true);
        }
    }

    /// <summary>A rectangle that, like Unity's default Bounds, starts out holding the origin.</summary>
    struct Box
    {
        public Vector2 min;
        public Vector2 max;

        public void Encapsulate(Box b)
        {
            min = new Vector2(Mathf.Min(min.x, b.min.x), Mathf.Min(min.y, b.min.y));
            max = new Vector2(Mathf.Max(max.x, b.max.x), Mathf.Max(max.y, b.max.y));
        }
    }

    void RepositionVariableSize(List<Transform> ch)
    {
        int rowCount = columns > 0 ? ch.Count / columns + 1 : 1;
        int columnCount = columns > 0 ? columns : ch.Count;
        Box[] cells = new Box[ch.Count];
        Box[] columnBounds = new Box[columnCount];
        Box[] rowBounds = new Box[rowCount];
        int x = 0;
        int y = 0;
        for (int i = 0; i < ch.Count; i++)
        {
            Vector2 min;
            Vector2 max;
            NGUIMath.CalculateRelativeWidgetBounds(ch[i], ch[i], out min, out max);
            Vector3 scale = ch[i].localScale;
            Box b = new Box { min = new Vector2(min.x * scale.x, min.y * scale.y), max = new Vector2(max.x * scale.x, max.y * scale.y) };
            cells[i] = b;
            columnBounds[x].Encapsulate(b);
            rowBounds[y].Encapsulate(b);
            if (++x >= columns && columns > 0)
            {
                x = 0;
                ++y;
            }
        }
        x = 0;
        y = 0;
        float xOffset = 0f;
        float yOffset = 0f;
        for (int i = 0; i < ch.Count; i++)
        {
            Box b = cells[i];
            Box column = columnBounds[x];
            Box row = rowBounds[y];
            Vector3 pos = ch[i].localPosition;
            pos.x = xOffset - column.min.x;
            pos.y = -yOffset - b.max.y + ((b.max.y - b.min.y) - (row.max.y - row.min.y)) * 0.5f;
            ch[i].localPosition = pos;
            xOffset += column.max.x - column.min.x;
            if (++x >= columns && columns > 0)
            {
                x = 0;
                ++y;
                xOffset = 0f;
                yOffset += row.max.y - row.min.y;
            }
        }
    }
}
