// Stand-in for NGUI 2.x (Tasharen): NGUITools, NGUIDebug, BetterList and the widget bounds that
// NGUI's layout (grid, table, draggable panel, widget collider) works with.
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
    /// <summary>Instantiates the prefab under the parent, reset to the parent's origin, as NGUI does.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    /// <summary>Destroys the object at the end of the frame; a GameObject leaves its parent at once, as in NGUI.</summary>
    public static void Destroy(Object obj)
    {
        if (obj != null)
        {
            GameObject go = obj as GameObject;
            if (go != null)
            {
                go.transform.parent = null;
            }
            Object.Destroy(obj);
        }
    }

    /// <summary>One more than the highest depth of the widgets below the object.</summary>
    public static int CalculateNextDepth(GameObject go)
    {
        int depth = -1;
        foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>())
        {
            depth = Mathf.Max(depth, w.depth);
        }
        return depth + 1;
    }

    /// <summary>Adds a box collider (or takes the existing one) that covers the object's widgets.</summary>
    public static BoxCollider AddWidgetCollider(GameObject go)
    {
        if (go == null)
        {
            return null;
        }
        BoxCollider box = go.GetComponent<BoxCollider>();
        if (box == null)
        {
            box = go.AddComponent<BoxCollider>();
        }
        Vector2 min;
        Vector2 max;
        if (NGUIMath.CalculateRelativeWidgetBounds(go.transform, go.transform, out min, out max))
        {
            box.center = new Vector3((min.x + max.x) * 0.5f, (min.y + max.y) * 0.5f, 0f);
            box.size = new Vector3(max.x - min.x, max.y - min.y, 0f);
        }
        else
        {
            box.center = Vector3.zero;
            box.size = Vector3.zero;
        }
        return box;
    }

    internal static T FindInParents<T>(GameObject go) where T : Component
    {
        for (Transform t = go == null ? null : go.transform; t != null; t = t.parent)
        {
            T c = t.gameObject.GetComponent<T>();
            if (c != null)
            {
                return c;
            }
        }
        return null;
    }
}

internal static class NGUIMath
{
    /// <summary>The rectangle that holds every active widget below root, in relativeTo's space.</summary>
    internal static bool CalculateRelativeWidgetBounds(Transform relativeTo, Transform root, out Vector2 min, out Vector2 max)
    {
        min = Vector2.zero;
        max = Vector2.zero;
        bool any = false;
        foreach (UIWidget w in root.gameObject.GetComponentsInChildren<UIWidget>())
        {
            foreach (Vector3 corner in w.LocalCorners())
            {
                Vector3 p = relativeTo.InverseTransformPoint(w.transform.TransformPoint(corner));
                if (!any)
                {
                    min = new Vector2(p.x, p.y);
                    max = min;
                    any = true;
                }
                else
                {
                    min = new Vector2(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y));
                    max = new Vector2(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y));
                }
            }
        }
        return any;
    }
}

/// <summary>NGUI's on-screen log; with no screen the lines go to the engine's log.</summary>
public class NGUIDebug : MonoBehaviour
{
    public static void Log(string text)
    {
        Debug.Log(text);
    }
}

/// <summary>NGUI's list: a buffer that grows and a size; foreach goes over the first size items.</summary>
public class BetterList<T>
{
    T[] buffer;
    public int size = 0;

    public IEnumerator<T> GetEnumerator()
    {
        if (buffer != null)
        {
            for (int i = 0; i < size; ++i)
            {
                yield return buffer[i];
            }
        }
    }

    public T this[int i]
    {
        get { return buffer[i]; }
        set { buffer[i] = value; }
    }

    void AllocateMore()
    {
        T[] newList = buffer != null ? new T[Mathf.Max(buffer.Length << 1, 32)] : new T[32];
        if (buffer != null && size > 0)
        {
            buffer.CopyTo(newList, 0);
        }
        buffer = newList;
    }

    public void Clear()
    {
        size = 0;
    }

    public void Add(T item)
    {
        if (buffer == null || size == buffer.Length)
        {
            AllocateMore();
        }
        buffer[size++] = item;
    }

    public bool Remove(T item)
    {
        if (buffer == null)
        {
            return false;
        }
        EqualityComparer<T> comparer = EqualityComparer<T>.Default;
        for (int i = 0; i < size; ++i)
        {
            if (comparer.Equals(buffer[i], item))
            {
                --size;
                buffer[i] = default(T);
                for (int b = i; b < size; ++b)
                {
                    buffer[b] = buffer[b + 1];
                }
                buffer[size] = default(T);
                return true;
            }
        }
        return false;
    }

    public bool Contains(T item)
    {
        if (buffer == null)
        {
            return false;
        }
        EqualityComparer<T> comparer = EqualityComparer<T>.Default;
        for (int i = 0; i < size; ++i)
        {
            if (comparer.Equals(buffer[i], item))
            {
                return true;
            }
        }
        return false;
    }
}
