// Stand-in for the Unity engine (UnityEngine): Resources.Load over the Resources folder of the build
// output. A `.prefab` file is a window view in plain text (see the stubs/Unity row of README.md's stand-ins table)
// and becomes a prefab GameObject; an image file becomes a blank Texture2D, a sound file an AudioClip;
// any other file a TextAsset. Folder names are matched ignoring case, as Unity finds its resources.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;

        internal TextAsset(byte[] data)
        {
            this.data = data;
        }

        public string text
        {
            get { return new UTF8Encoding(false).GetString(data).TrimStart('\uFEFF'); }
        }

        public byte[] bytes
        {
            get { return data; }
        }
    }

    public class Texture : Object
    {
        public virtual int width
        {
            get { return 0; }
        }

        public virtual int height
        {
            get { return 0; }
        }
    }

    /// <summary>Missing art is a texture with no pixels; a texture made by the game keeps its pixels.</summary>
    public class Texture2D : Texture
    {
        readonly int textureWidth;
        readonly int textureHeight;
        internal readonly Color32[] pixels;

        internal Texture2D() : this(0, 0)
        {
        }

        public Texture2D(int width, int height)
        {
            textureWidth = width;
            textureHeight = height;
            pixels = new Color32[width * height];
        }

        public override int width
        {
            get { return textureWidth; }
        }

        public override int height
        {
            get { return textureHeight; }
        }

        public Color[] GetPixels()
        {
            return Array.ConvertAll(pixels, p => (Color)p);
        }

        /// <summary>Reads the screen, which no renderer draws here: the pixels read are black.</summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            for (int y = destY; y < textureHeight && y - destY < source.height; y++)
            {
                for (int x = destX; x < textureWidth && x - destX < source.width; x++)
                {
                    pixels[y * textureWidth + x] = new Color32(0, 0, 0, 255);
                }
            }
        }

        public void Apply()
        {
        }

        public byte[] EncodeToPNG()
        {
            MemoryStream stream = new MemoryStream();
            new StbImageWriteSharp.ImageWriter().WritePng(RawPixels(), textureWidth, textureHeight, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
            return stream.ToArray();
        }

        /// <summary>Rows top to bottom, RGBA bytes (Unity keeps the bottom row first).</summary>
        internal byte[] RawPixels()
        {
            byte[] raw = new byte[pixels.Length * 4];
            for (int y = 0; y < textureHeight; y++)
            {
                for (int x = 0; x < textureWidth; x++)
                {
                    Color32 p = pixels[(textureHeight - 1 - y) * textureWidth + x];
                    int i = (y * textureWidth + x) * 4;
                    raw[i] = p.r;
                    raw[i + 1] = p.g;
                    raw[i + 2] = p.b;
                    raw[i + 3] = p.a;
                }
            }
            return raw;
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly string[] imageExtensions = { ".png", ".jpg" };
        static readonly string[] soundExtensions = { ".wav", ".ogg", ".mp3" };

        static string Root
        {
            get { return Path.Combine(Application.dataPath, "Resources"); }
        }

        internal static void ClearCache()
        {
            cache.Clear();
        }

        public static Object Load(string path)
        {
            Object asset;
            if (cache.TryGetValue(path, out asset))
            {
                return asset;
            }
            // As in Unity, the path is found whatever the case of its letters.
            string[] parts = path.Split('/');
            string directory = Root;
            for (int i = 0; i < parts.Length - 1 && directory != null; i++)
            {
                directory = Array.Find(Directory.GetDirectories(directory), d => string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase));
            }
            string fileName = parts[parts.Length - 1];
            if (directory == null)
            {
                return null;
            }
            foreach (string file in Directory.GetFiles(directory))
            {
                if (!string.Equals(Path.GetFileNameWithoutExtension(file), fileName, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                string extension = Path.GetExtension(file).ToLowerInvariant();
                if (extension == ".prefab")
                {
                    asset = PrefabView.Load(file, path);
                }
                else if (Array.IndexOf(imageExtensions, extension) >= 0)
                {
                    asset = new Texture2D();
                }
                else if (Array.IndexOf(soundExtensions, extension) >= 0)
                {
                    asset = new AudioClip();
                }
                else if (extension == ".cs")
                {
                    continue;
                }
                else
                {
                    asset = new TextAsset(File.ReadAllBytes(file));
                }
                asset.name = fileName;
                cache[path] = asset;
                return asset;
            }
            return null;
        }

        public static void UnloadUnusedAssets()
        {
        }
    }

    /// <summary>Builds a prefab from its plain-text view: one object a line, two spaces of indent a level; `active=false` makes an object that starts hidden; an array field takes its items separated by commas.</summary>
    internal static class PrefabView
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly Regex settingToken = new Regex(@"^[A-Za-z_][A-Za-z0-9_]*=");

        sealed class Setting
        {
            public Component target;
            public MemberInfo member;
            public string raw;
        }

        internal static GameObject Load(string file, string resourcePath)
        {
            GameObject root = null;
            List<GameObject> levels = new List<GameObject>();
            List<Setting> settings = new List<Setting>();
            List<KeyValuePair<string, string>> rootSettings = new List<KeyValuePair<string, string>>();
            int lineNumber = 0;
            foreach (string rawLine in File.ReadAllLines(file))
            {
                lineNumber++;
                string line = rawLine.TrimEnd();
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#"))
                {
                    continue;
                }
                int indent = (line.Length - line.TrimStart(' ').Length) / 2;
                string content = line.Trim();
                int colon = content.IndexOf(':');
                int equals = content.IndexOf('=');
                if (root != null && indent == 0 && equals > 0 && (colon < 0 || colon > equals))
                {
                    KeyValuePair<string, string> setting = SplitSetting(content);
                    rootSettings.Add(setting);
                    continue;
                }
                string objectName = colon < 0 ? content : content.Substring(0, colon).Trim();
                string rest = colon < 0 ? string.Empty : content.Substring(colon + 1).Trim();
                GameObject go = new GameObject(objectName, true);
                if (indent == 0)
                {
                    if (root != null)
                    {
                        throw new FormatException(file + ":" + lineNumber + ": a view has one root");
                    }
                    root = go;
                }
                else
                {
                    if (indent > levels.Count)
                    {
                        throw new FormatException(file + ":" + lineNumber + ": indent skips a level");
                    }
                    Transform parent = levels[indent - 1].transform;
                    go.transform.parentTransform = parent;
                    parent.children.Add(go.transform);
                }
                if (levels.Count > indent)
                {
                    levels.RemoveRange(indent, levels.Count - indent);
                }
                levels.Add(go);
                ParseObjectLine(go, rest, settings, file, lineNumber);
            }
            if (root == null)
            {
                throw new FormatException(file + ": empty view");
            }
            foreach (Setting s in settings)
            {
                SetMember(s.target, s.member, Convert(s.raw, MemberType(s.member), root, file));
            }
            foreach (KeyValuePair<string, string> setting in rootSettings)
            {
                bool done = false;
                foreach (Component c in root.components)
                {
                    MemberInfo member = FindMember(c.GetType(), setting.Key);
                    if (member != null)
                    {
                        SetMember(c, member, Convert(setting.Value, MemberType(member), root, file));
                        done = true;
                        break;
                    }
                }
                if (!done)
                {
                    throw new FormatException(file + ": no component of the root has a field " + setting.Key);
                }
            }
            Wire(root);
            return root;
        }

        static KeyValuePair<string, string> SplitSetting(string token)
        {
            int equals = token.IndexOf('=');
            return new KeyValuePair<string, string>(token.Substring(0, equals), token.Substring(equals + 1));
        }

        static void ParseObjectLine(GameObject go, string rest, List<Setting> settings, string file, int lineNumber)
        {
            string[] tokens = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            Setting last = null;
            foreach (string token in tokens)
            {
                if (token == "active=false")
                {
                    go.activeFlag = false;
                }
                else if (settingToken.IsMatch(token))
                {
                    KeyValuePair<string, string> setting = SplitSetting(token);
                    last = new Setting { raw = setting.Value };
                    for (int i = go.components.Count - 1; i >= 0 && last.member == null; i--)
                    {
                        last.member = FindMember(go.components[i].GetType(), setting.Key);
                        last.target = go.components[i];
                    }
                    if (last.member == null)
                    {
                        throw new FormatException(file + ":" + lineNumber + ": no component of " + go.name + " has a field " + setting.Key);
                    }
                    settings.Add(last);
                }
                else if (last != null)
                {
                    last.raw += " " + token;
                }
                else
                {
                    Type type = FindType(token);
                    if (type == null)
                    {
                        throw new FormatException(file + ":" + lineNumber + ": unknown component " + token);
                    }
                    if (type != typeof(Transform))
                    {
                        go.AttachNew(type);
                    }
                }
            }
        }

        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal static Type FindType(string name)
        {
            Type found;
            if (types.TryGetValue(name, out found))
            {
                return found;
            }
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] all;
                try
                {
                    all = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    all = e.Types;
                }
                foreach (Type t in all)
                {
                    if (t != null && t.Name == name && typeof(Component).IsAssignableFrom(t) && (found == null || t.Namespace == null))
                    {
                        found = t;
                    }
                }
            }
            types[name] = found;
            return found;
        }

        static MemberInfo FindMember(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo field = t.GetField(name, Flags | BindingFlags.DeclaredOnly);
                if (field != null && !field.IsInitOnly)
                {
                    return field;
                }
                PropertyInfo property = t.GetProperty(name, Flags | BindingFlags.DeclaredOnly);
                if (property != null && property.CanWrite)
                {
                    return property;
                }
            }
            return null;
        }

        static Type MemberType(MemberInfo member)
        {
            return member is FieldInfo ? ((FieldInfo)member).FieldType : ((PropertyInfo)member).PropertyType;
        }

        static void SetMember(Component target, MemberInfo member, object value)
        {
            if (member is FieldInfo)
            {
                ((FieldInfo)member).SetValue(target, value);
            }
            else
            {
                ((PropertyInfo)member).SetValue(target, value);
            }
        }

        static object Convert(string raw, Type type, GameObject root, string file)
        {
            if (type.IsArray)
            {
                // An array field: its items, separated by commas.
                string[] items = raw.Split(',');
                Array array = Array.CreateInstance(type.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++)
                {
                    array.SetValue(Convert(items[i], type.GetElementType(), root, file), i);
                }
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                // A list field, as Unity serializes it: like an array.
                Array items = (Array)Convert(raw, type.GetGenericArguments()[0].MakeArrayType(), root, file);
                return Activator.CreateInstance(type, items);
            }
            if (raw.StartsWith(">") && type == typeof(TextAsset))
            {
                // A text asset field: the text file at that path.
                return Resources.Load(raw.Substring(1)) as TextAsset ?? throw new FormatException(file + ": no text " + raw.Substring(1));
            }
            if (raw.StartsWith(">"))
            {
                GameObject prefab = Resources.Load(raw.Substring(1)) as GameObject;
                if (prefab == null)
                {
                    throw new FormatException(file + ": no view " + raw.Substring(1));
                }
                return ObjectAs(prefab, type);
            }
            if (raw.StartsWith("@"))
            {
                Transform t = raw.Length == 1 ? root.transform : root.transform.Find(raw.Substring(1));
                if (t == null)
                {
                    throw new FormatException(file + ": no object " + raw);
                }
                return ObjectAs(t.gameObject, type);
            }
            if (type == typeof(string))
            {
                return raw.Replace("\\n", "\n");
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, raw);
            }
            if (type == typeof(bool))
            {
                return bool.Parse(raw);
            }
            if (type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Vector4))
            {
                float[] v = new float[4];
                string[] parts = raw.Split(',');
                for (int i = 0; i < parts.Length && i < 4; i++)
                {
                    v[i] = float.Parse(parts[i], CultureInfo.InvariantCulture);
                }
                if (type == typeof(Vector2))
                {
                    return new Vector2(v[0], v[1]);
                }
                return type == typeof(Vector3) ? (object)new Vector3(v[0], v[1], v[2]) : new Vector4(v[0], v[1], v[2], v[3]);
            }
            return System.Convert.ChangeType(raw, type, CultureInfo.InvariantCulture);
        }

        static object ObjectAs(GameObject go, Type type)
        {
            if (type == typeof(GameObject) || type == typeof(Object))
            {
                return go;
            }
            if (type == typeof(Transform))
            {
                return go.transform;
            }
            return go.GetComponent(type);
        }

        static bool Wireable(FieldInfo f)
        {
            Type type = f.FieldType;
            return Cloner.IsSerialized(f) && (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type));
        }

        /// <summary>As Unity's inspector wiring: a null object field gets the nearest object named as the field; a null serialized list is an empty one, as Unity's serializer leaves it.</summary>
        static void Wire(GameObject root)
        {
            List<GameObject> all = PlayerLoop.Tree(root.transform);
            foreach (GameObject go in all)
            {
                foreach (Component c in go.components)
                {
                    for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                    {
                        foreach (FieldInfo f in t.GetFields(Flags | BindingFlags.DeclaredOnly))
                        {
                            if (Wireable(f) && f.GetValue(c) as Object == null)
                            {
                                object value = Nearest(go, f.Name, f.FieldType);
                                if (value != null)
                                {
                                    f.SetValue(c, value);
                                }
                            }
                            else if (Cloner.IsSerialized(f) && f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>) && f.GetValue(c) == null)
                            {
                                f.SetValue(c, Activator.CreateInstance(f.FieldType));
                            }
                        }
                    }
                }
            }
        }

        static object Nearest(GameObject start, string name, Type type)
        {
            Queue<Transform> queue = new Queue<Transform>();
            HashSet<Transform> seen = new HashSet<Transform>();
            queue.Enqueue(start.transform);
            seen.Add(start.transform);
            while (queue.Count > 0)
            {
                Transform t = queue.Dequeue();
                if (t.name == name)
                {
                    object value = ObjectAs(t.gameObject, type);
                    if (value != null && (Object)value != null)
                    {
                        return value;
                    }
                }
                List<Transform> next = new List<Transform>(t.children);
                if (t.parentTransform != null)
                {
                    next.Add(t.parentTransform);
                }
                foreach (Transform n in next)
                {
                    if (seen.Add(n))
                    {
                        queue.Enqueue(n);
                    }
                }
            }
            return null;
        }
    }
}
