using System;
using System.Collections;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// 通用工具方法
/// </summary>
public static class UnityUtilty
{
    /// <summary>
    /// 数据类型转换,无法转换时返回默认值
    /// </summary>
    public static T ConvertData<T>(this object data)
    {
        if (data == null)
        {
            return default(T);
        }
        if (data is T)
        {
            return (T)data;
        }
        try
        {
            string text = data.ToString().Trim();
            if (typeof(T) == typeof(string))
            {
                return (T)(object)text;
            }
            if (text.Length == 0)
            {
                return default(T);
            }
            return (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
        }
        catch (Exception e)
        {
            Debug.LogError("ConvertData " + data + " to " + typeof(T).Name + ": " + e.Message);
            return default(T);
        }
    }

    /// <summary>
    /// 获取子界面组件元素
    /// </summary>
    public static T GetNGUIPart<T>(Transform root, string name) where T : Component
    {
        if (root == null)
        {
            UIRoot parentRoot = UnityEngine.Object.FindObjectOfType(typeof(UIRoot)) as UIRoot;
            if (parentRoot == null)
            {
                return null;
            }
            root = parentRoot.transform;
        }
        foreach (T part in root.GetComponentsInChildren<T>())
        {
            if (part.name == name)
            {
                return part;
            }
        }
        return null;
    }

    public static Vector3 GetVector3Zero()
    {
        return Vector3.zero;
    }

    /// <summary>
    /// 修改向量的某一个分量
    /// </summary>
    public static Vector3 ChangeVector3(Vector3 vector, VectorPart part, float value)
    {
        switch (part)
        {
            case VectorPart.X:
                vector.x = value;
                break;
            case VectorPart.Y:
                vector.y = value;
                break;
            default:
                vector.z = value;
                break;
        }
        return vector;
    }

    /// <summary>
    /// 延迟一段时间后执行
    /// </summary>
    public static void WaitToPlay(float delay, Action action)
    {
        GameManager.GetInstance().StartCoroutine(WaitAndDo(delay, action));
    }

    private static IEnumerator WaitAndDo(float delay, Action action)
    {
        yield return new WaitForSeconds(delay);
        if (action != null)
        {
            action();
        }
    }

    /// <summary>
    /// 过滤JSON文本前后的BOM和不可见的控制字符
    /// </summary>
    public static string JsonCharFilter(string jsonText)
    {
        if (string.IsNullOrEmpty(jsonText))
        {
            return jsonText;
        }
        StringBuilder builder = new StringBuilder(jsonText.Length);
        foreach (char c in jsonText.Trim().TrimStart('\uFEFF'))
        {
            if (c >= ' ' || c == '\n' || c == '\r' || c == '\t')
            {
                builder.Append(c);
            }
        }
        return builder.ToString();
    }

    /// <summary>
    /// 整理服务器返回的JSON: 前depth层中以字符串形式返回的JSON对象或数组展开为JSON
    /// </summary>
    public static string FormatJsonData(string jsonText, int depth)
    {
        JSONObject json = JSONObject.Parse(JsonCharFilter(jsonText));
        if (json == null)
        {
            return jsonText;
        }
        UnfoldObject(json, depth);
        return json.ToString();
    }

    private static void UnfoldObject(JSONObject json, int depth)
    {
        foreach (string key in json.Keys.ToArray())
        {
            json[key] = Unfold(json[key], depth);
        }
    }

    private static JSONValue Unfold(JSONValue value, int depth)
    {
        if (depth <= 0)
        {
            return value;
        }
        if (value.Type == JSONValueType.String)
        {
            string text = value.Str.Trim();
            if (text.StartsWith("{") || text.StartsWith("["))
            {
                JSONObject inner = JSONObject.Parse("{\"v\":" + text + "}");
                if (inner != null)
                {
                    value = inner["v"];
                }
            }
        }
        if (value.Type == JSONValueType.Object)
        {
            UnfoldObject(value.Obj, depth - 1);
        }
        else if (value.Type == JSONValueType.Array)
        {
            for (int i = 0; i < value.Array.Values.Count; i++)
            {
                value.Array.Values[i] = Unfold(value.Array.Values[i], depth - 1);
            }
        }
        return value;
    }

    /// <summary>
    /// 输出游戏流程消息
    /// </summary>
    public static void throwMessage(string message)
    {
        Debug.Log("game message: " + message);
    }
}
