// Stand-in for the Unity engine (UnityEngine): Instantiate, a deep copy of a hierarchy and of its
// components' serialized fields; references into the copied hierarchy point at the copies, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Instantiate(Object original)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject sourceObject = original as GameObject;
            Component sourceComponent = original as Component;
            if (sourceObject == null && sourceComponent == null)
            {
                return (Object)ShallowCopy(original);
            }
            GameObject source = sourceObject ?? sourceComponent.gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceComparer.Instance);
            GameObject copy = Build(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            copy.isAsset = false;
            MarkInScene(copy.transform);
            PlayerLoop.AddRoot(copy);
            PlayerLoop.RefreshHierarchy(copy);
            return sourceObject != null ? (Object)copy : map[sourceComponent];
        }

        static void MarkInScene(Transform t)
        {
            t.gameObject.isAsset = false;
            foreach (Transform child in t.children)
            {
                MarkInScene(child);
            }
        }

        static GameObject Build(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, true);
            copy.activeFlag = source.activeFlag;
            copy.tag = source.tag;
            copy.layer = source.layer;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            if (parent != null)
            {
                copy.transform.parentTransform = parent;
                parent.children.Add(copy.transform);
            }
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed)
                {
                    continue;
                }
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.owner = copy;
                copy.components.Add(cc);
                if (c is Behaviour)
                {
                    ((Behaviour)cc).enabledFlag = ((Behaviour)c).enabledFlag;
                }
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children)
            {
                if (!child.destroyed)
                {
                    Build(child.gameObject, copy.transform, map);
                }
            }
            return copy;
        }

        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType))
            {
                return false;
            }
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Flags))
                {
                    if (IsSerialized(f))
                    {
                        f.SetValue(target, Map(f.GetValue(source), map, 0));
                    }
                }
            }
        }

        static object Map(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null)
            {
                return null;
            }
            Object obj = value as Object;
            if (obj != null)
            {
                Object mapped;
                return map.TryGetValue(obj, out mapped) ? mapped : obj;
            }
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string || depth > 8)
            {
                return value;
            }
            if (value is Array)
            {
                Array array = (Array)value;
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(Map(array.GetValue(i), map, depth + 1), i);
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    list.Add(Map(item, map, depth + 1));
                }
                return list;
            }
            if (!type.IsValueType && type.IsDefined(typeof(SerializableAttribute), false))
            {
                object copy = ShallowCopy(value);
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(Flags))
                    {
                        if (IsSerialized(f))
                        {
                            f.SetValue(copy, Map(f.GetValue(value), map, depth + 1));
                        }
                    }
                }
                return copy;
            }
            return value;
        }

        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        static object ShallowCopy(object value)
        {
            return memberwiseClone.Invoke(value, null);
        }

        sealed class ReferenceComparer : IEqualityComparer<Object>
        {
            internal static readonly ReferenceComparer Instance = new ReferenceComparer();

            public bool Equals(Object a, Object b)
            {
                return ReferenceEquals(a, b);
            }

            public int GetHashCode(Object obj)
            {
                return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj);
            }
        }
    }
}
