// Stand-in for the Unity engine (UnityEngine): message methods (Awake, Update, OnClick, ...) found by
// reflection on the class and its base classes, private ones too, as Unity finds them.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo[]> cache = new Dictionary<KeyValuePair<Type, string>, MethodInfo[]>();

        static MethodInfo[] Find(Type type, string name)
        {
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
            MethodInfo[] found;
            if (cache.TryGetValue(key, out found))
            {
                return found;
            }
            List<MethodInfo> methods = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Flags))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
                    {
                        bool overridden = methods.Exists(o => o.GetBaseDefinition() == m.GetBaseDefinition() && o.GetParameters().Length == m.GetParameters().Length);
                        if (!overridden)
                        {
                            methods.Add(m);
                        }
                    }
                }
                if (methods.Count > 0)
                {
                    break;
                }
            }
            found = methods.ToArray();
            cache[key] = found;
            return found;
        }

        internal static bool Has(object target, string name)
        {
            return Find(target.GetType(), name).Length > 0;
        }

        internal static void CallIfPresent(object target, string name)
        {
            if (Has(target, name))
            {
                Call(target, name, null, false);
            }
        }

        /// <summary>Calls the method; an exception in it is logged and counted, as Unity does.</summary>
        internal static object Call(object target, string name, object value, bool hasValue)
        {
            MethodInfo[] methods = Find(target.GetType(), name);
            MethodInfo chosen = null;
            foreach (MethodInfo m in methods)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 1 && hasValue && (value == null || ps[0].ParameterType.IsInstanceOfType(value)))
                {
                    chosen = m;
                    break;
                }
                if (ps.Length == 0 && chosen == null)
                {
                    chosen = m;
                }
            }
            if (chosen == null && methods.Length > 0)
            {
                chosen = methods[0];
            }
            if (chosen == null)
            {
                return null;
            }
            object[] args = null;
            if (chosen.GetParameters().Length == 1)
            {
                Type p = chosen.GetParameters()[0].ParameterType;
                object arg = value;
                if (arg == null && p.IsValueType)
                {
                    arg = Activator.CreateInstance(p);
                }
                args = new object[] { arg };
            }
            try
            {
                return chosen.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                PlayerLoop.ReportException(e.InnerException ?? e);
                return null;
            }
            catch (ArgumentException e)
            {
                PlayerLoop.ReportException(e);
                return null;
            }
        }
    }
}
