using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

/// <summary>
/// JSON数据对象: 服务器返回的JSON文本解析后的键值表
/// </summary>
public class JSONObject
{
    private readonly Dictionary<string, JSONValue> values = new Dictionary<string, JSONValue>();
    private readonly List<string> keys = new List<string>();

    public JSONValue this[string key]
    {
        get
        {
            JSONValue value;
            return values.TryGetValue(key, out value) ? value : null;
        }
        internal set
        {
            if (!values.ContainsKey(key))
            {
                keys.Add(key);
            }
            values[key] = value;
        }
    }

    public bool ContainsKey(string key)
    {
        return values.ContainsKey(key);
    }

    internal List<string> Keys
    {
        get { return keys; }
    }

    /// <summary>
    /// 解析JSON文本,不是JSON对象时返回null
    /// </summary>
    public static JSONObject Parse(string jsonString)
    {
        if (string.IsNullOrEmpty(jsonString))
        {
            return null;
        }
        try
        {
            JSONReader reader = new JSONReader(jsonString);
            JSONValue value = reader.ReadDocument();
            return value.Type == JSONValueType.Object ? value.Obj : null;
        }
        catch (FormatException e)
        {
            UnityEngine.Debug.LogError("JSONObject parse error: " + e.Message);
            return null;
        }
    }

    public override string ToString()
    {
        StringBuilder builder = new StringBuilder("{");
        for (int i = 0; i < keys.Count; i++)
        {
            if (i > 0)
            {
                builder.Append(',');
            }
            builder.Append(JSONValue.Quote(keys[i])).Append(':').Append(values[keys[i]].ToString());
        }
        return builder.Append('}').ToString();
    }
}

/// <summary>
/// JSON数组
/// </summary>
internal class JSONArray
{
    private readonly List<JSONValue> values = new List<JSONValue>();

    internal List<JSONValue> Values
    {
        get { return values; }
    }

    public void Add(JSONValue value)
    {
        values.Add(value);
    }

    public override string ToString()
    {
        StringBuilder builder = new StringBuilder("[");
        for (int i = 0; i < values.Count; i++)
        {
            if (i > 0)
            {
                builder.Append(',');
            }
            builder.Append(values[i].ToString());
        }
        return builder.Append(']').ToString();
    }
}

/// <summary>
/// JSON值: 字符串,数字,对象,数组,布尔或null
/// </summary>
public class JSONValue
{
    public JSONValueType Type { get; private set; }
    public string Str { get; private set; }
    public double Number { get; private set; }
    internal JSONObject Obj { get; private set; }
    internal JSONArray Array { get; private set; }
    private bool Boolean { get; set; }
    private string numberText;

    internal JSONValue(string str)
    {
        Type = JSONValueType.String;
        Str = str;
    }

    internal JSONValue(double number, string text)
    {
        Type = JSONValueType.Number;
        Number = number;
        numberText = text;
    }

    internal JSONValue(JSONObject obj)
    {
        Type = JSONValueType.Object;
        Obj = obj;
    }

    internal JSONValue(JSONArray array)
    {
        Type = JSONValueType.Array;
        Array = array;
    }

    internal JSONValue(bool boolean)
    {
        Type = JSONValueType.Boolean;
        Boolean = boolean;
    }

    private JSONValue()
    {
        Type = JSONValueType.Null;
    }

    internal static JSONValue Null()
    {
        return new JSONValue();
    }

    /// <summary>
    /// 字符串带引号,其他按JSON文本输出
    /// </summary>
    public override string ToString()
    {
        switch (Type)
        {
            case JSONValueType.String:
                return Quote(Str);
            case JSONValueType.Number:
                return numberText;
            case JSONValueType.Object:
                return Obj.ToString();
            case JSONValueType.Array:
                return Array.ToString();
            case JSONValueType.Boolean:
                return Boolean ? "true" : "false";
            default:
                return "null";
        }
    }

    internal static string Quote(string text)
    {
        StringBuilder builder = new StringBuilder("\"");
        foreach (char c in text)
        {
            switch (c)
            {
                case '"': builder.Append("\\\""); break;
                case '\\': builder.Append("\\\\"); break;
                case '\n': builder.Append("\\n"); break;
                case '\r': builder.Append("\\r"); break;
                case '\t': builder.Append("\\t"); break;
                default:
                    if (c < ' ')
                    {
                        builder.Append("\\u").Append(((int)c).ToString("x4"));
                    }
                    else
                    {
                        builder.Append(c);
                    }
                    break;
            }
        }
        return builder.Append('"').ToString();
    }
}

/// <summary>
/// JSON文本读取器
/// </summary>
internal class JSONReader
{
    private readonly string text;
    private int position;

    public JSONReader(string text)
    {
        this.text = text;
    }

    public JSONValue ReadDocument()
    {
        JSONValue value = ReadValue();
        SkipWhitespace();
        if (position < text.Length)
        {
            throw Error("unexpected text after the value");
        }
        return value;
    }

    private FormatException Error(string message)
    {
        return new FormatException(message + " at " + position);
    }

    private void SkipWhitespace()
    {
        while (position < text.Length && (char.IsWhiteSpace(text[position]) || text[position] == '\uFEFF'))
        {
            position++;
        }
    }

    private char Peek()
    {
        SkipWhitespace();
        if (position >= text.Length)
        {
            throw Error("unexpected end");
        }
        return text[position];
    }

    private void Expect(char c)
    {
        if (Peek() != c)
        {
            throw Error("'" + c + "' expected");
        }
        position++;
    }

    private JSONValue ReadValue()
    {
        char c = Peek();
        switch (c)
        {
            case '{':
                return new JSONValue(ReadObject());
            case '[':
                return new JSONValue(ReadArray());
            case '"':
                return new JSONValue(ReadString());
            case 't':
                ReadWord("true");
                return new JSONValue(true);
            case 'f':
                ReadWord("false");
                return new JSONValue(false);
            case 'n':
                ReadWord("null");
                return JSONValue.Null();
            default:
                int start = position;
                double number = ReadNumber();
                return new JSONValue(number, text.Substring(start, position - start));
        }
    }

    private void ReadWord(string word)
    {
        if (string.CompareOrdinal(text, position, word, 0, word.Length) != 0)
        {
            throw Error("'" + word + "' expected");
        }
        position += word.Length;
    }

    private JSONObject ReadObject()
    {
        JSONObject obj = new JSONObject();
        Expect('{');
        if (Peek() == '}')
        {
            position++;
            return obj;
        }
        while (true)
        {
            if (Peek() != '"')
            {
                throw Error("key expected");
            }
            string key = ReadString();
            Expect(':');
            obj[key] = ReadValue();
            char c = Peek();
            position++;
            if (c == '}')
            {
                return obj;
            }
            if (c != ',')
            {
                throw Error("',' or '}' expected");
            }
        }
    }

    private JSONArray ReadArray()
    {
        JSONArray array = new JSONArray();
        Expect('[');
        if (Peek() == ']')
        {
            position++;
            return array;
        }
        while (true)
        {
            array.Add(ReadValue());
            char c = Peek();
            position++;
            if (c == ']')
            {
                return array;
            }
            if (c != ',')
            {
                throw Error("',' or ']' expected");
            }
        }
    }

    private string ReadString()
    {
        Expect('"');
        StringBuilder builder = new StringBuilder();
        while (true)
        {
            if (position >= text.Length)
            {
                throw Error("unterminated string");
            }
            char c = text[position++];
            if (c == '"')
            {
                return builder.ToString();
            }
            if (c != '\\')
            {
                builder.Append(c);
                continue;
            }
            if (position >= text.Length)
            {
                throw Error("unterminated escape");
            }
            char e = text[position++];
            switch (e)
            {
                case 'n': builder.Append('\n'); break;
                case 'r': builder.Append('\r'); break;
                case 't': builder.Append('\t'); break;
                case 'b': builder.Append('\b'); break;
                case 'f': builder.Append('\f'); break;
                case 'u':
                    if (position + 4 > text.Length)
                    {
                        throw Error("bad \\u escape");
                    }
                    builder.Append((char)int.Parse(text.Substring(position, 4), NumberStyles.HexNumber));
                    position += 4;
                    break;
                default: builder.Append(e); break;
            }
        }
    }

    private double ReadNumber()
    {
        int start = position;
        while (position < text.Length && "+-0123456789.eE".IndexOf(text[position]) >= 0)
        {
            position++;
        }
        double number;
        if (position == start || !double.TryParse(text.Substring(start, position - start), NumberStyles.Float, CultureInfo.InvariantCulture, out number))
        {
            throw Error("value expected");
        }
        return number;
    }
}
