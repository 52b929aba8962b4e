// Stand-in for the Unity engine (UnityEngine): the player loop that Unity runs, frame by frame,
// with the MonoBehaviour life cycle, coroutines, Invoke and the end-of-frame Destroy.
// PlayerLoop itself is the host's handle on the engine (the Unity player calls it; the game does not).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeTimer> invokes = new List<InvokeTimer>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static int pendingRequests;

        // Frames run so far.
        internal static int FrameCount { get; private set; }

        /// <summary>Exceptions that game code threw into the engine (Unity logs them and goes on).</summary>
        public static int ExceptionCount { get; private set; }

        /// <summary>Web requests (WWW) still waiting for their answer.</summary>
        public static int PendingRequests
        {
            get { return Volatile.Read(ref pendingRequests); }
        }

        /// <summary>True while something still runs over frames: a request, a Start to come, a tween, a timed coroutine or Invoke.</summary>
        public static bool Busy
        {
            get
            {
                if (PendingRequests > 0 || doomed.Count > 0)
                {
                    return true;
                }
                foreach (Coroutine c in coroutines)
                {
                    if (!c.stopped && !c.done && c.IsTimed)
                    {
                        return true;
                    }
                }
                if (invokes.Count > 0)
                {
                    return true;
                }
                foreach (MonoBehaviour b in live)
                {
                    if (!b.started || b is IFrameWork && b.enableCalled && ((IFrameWork)b).Working)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>Forgets the whole scene and the engine's state, as a fresh start of the player does.</summary>
        public static void Reset()
        {
            roots.Clear();
            live.Clear();
            coroutines.Clear();
            invokes.Clear();
            doomed.Clear();
            FrameCount = 0;
            ExceptionCount = 0;
            Time.Reset();
            PlayerPrefs.Reload();
            Resources.ClearCache();
        }

        internal static void RequestStarted()
        {
            Interlocked.Increment(ref pendingRequests);
        }

        internal static void RequestFinished()
        {
            Interlocked.Decrement(ref pendingRequests);
        }

        internal static void ReportException(Exception e)
        {
            ExceptionCount++;
            Debug.LogException(e);
        }

        internal static void AddRoot(GameObject go)
        {
            if (!roots.Contains(go))
            {
                roots.Add(go);
            }
        }

        internal static void RemoveRoot(GameObject go)
        {
            roots.Remove(go);
        }

        internal static GameObject[] Roots()
        {
            return roots.ToArray();
        }

        // Every object of the scene, depth first.
        internal static List<GameObject> AllSceneObjects()
        {
            List<GameObject> all = new List<GameObject>();
            foreach (GameObject root in roots.ToArray())
            {
                AddTree(root.transform, all);
            }
            return all;
        }

        internal static List<GameObject> Tree(Transform t)
        {
            List<GameObject> all = new List<GameObject>();
            AddTree(t, all);
            return all;
        }

        static void AddTree(Transform t, List<GameObject> all)
        {
            all.Add(t.gameObject);
            foreach (Transform child in t.children.ToArray())
            {
                AddTree(child, all);
            }
        }

        // ---- life cycle -------------------------------------------------------------------

        internal static void RefreshHierarchy(GameObject go)
        {
            if (go.isAsset || go.destroyed)
            {
                return;
            }
            bool active = go.activeInHierarchy;
            foreach (Component c in go.components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b != null && !b.destroyed && b.owner == go)
                {
                    Refresh(b, active);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                RefreshHierarchy(child.gameObject);
            }
        }

        internal static void RefreshBehaviour(Behaviour b)
        {
            if (!b.owner.isAsset && !b.destroyed)
            {
                Refresh(b, b.owner.activeInHierarchy);
            }
        }

        static void Refresh(Behaviour b, bool active)
        {
            MonoBehaviour mono = b as MonoBehaviour;
            if (active)
            {
                if (!b.awoken)
                {
                    b.awoken = true;
                    if (mono != null)
                    {
                        Messages.CallIfPresent(mono, "Awake");
                    }
                }
                if (b.enabledFlag && !b.enableCalled && !b.destroyed && b.owner.activeInHierarchy)
                {
                    b.enableCalled = true;
                    if (mono != null)
                    {
                        live.Add(mono);
                        Messages.CallIfPresent(mono, "OnEnable");
                    }
                }
                else if (!b.enabledFlag && b.enableCalled)
                {
                    Disable(b, false);
                }
            }
            else if (b.enableCalled)
            {
                Disable(b, true);
            }
        }

        static void Disable(Behaviour b, bool objectInactive)
        {
            b.enableCalled = false;
            MonoBehaviour mono = b as MonoBehaviour;
            if (mono == null)
            {
                return;
            }
            live.Remove(mono);
            if (objectInactive)
            {
                StopCoroutines(mono, null, null);
            }
            Messages.CallIfPresent(mono, "OnDisable");
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (obj == null)
            {
                return;
            }
            doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform.children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                foreach (Component c in go.components.ToArray())
                {
                    DestroyComponent(c);
                }
                go.destroyed = true;
                Transform parent = go.transform.parentTransform;
                if (parent != null)
                {
                    parent.children.Remove(go.transform);
                }
                roots.Remove(go);
                return;
            }
            Component component = obj as Component;
            if (component != null)
            {
                if (component is Transform)
                {
                    DestroyNow(component.owner);
                    return;
                }
                DestroyComponent(component);
                component.owner.components.Remove(component);
                return;
            }
            obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b != null)
            {
                if (b.enableCalled)
                {
                    Disable(b, true);
                }
                MonoBehaviour mono = b as MonoBehaviour;
                if (mono != null)
                {
                    StopCoroutines(mono, null, null);
                    CancelInvoke(mono);
                    if (b.awoken)
                    {
                        Messages.CallIfPresent(mono, "OnDestroy");
                    }
                }
            }
            c.destroyed = true;
        }

        // ---- the frame --------------------------------------------------------------------

        /// <summary>Runs one frame: Start, FixedUpdate, Update, coroutines and Invoke, LateUpdate, end of frame.</summary>
        public static void RunFrame()
        {
            FrameCount++;
            RunStarts();
            CallAll("FixedUpdate");
            CallAll("Update");
            RunTimers();
            RunCoroutines(false);
            CallAll("LateUpdate");
            RunCoroutines(true);
            RunDestroys();
            Time.Advance();
        }

        static void RunStarts()
        {
            for (int round = 0; round < 10; round++)
            {
                bool any = false;
                foreach (MonoBehaviour b in live.ToArray())
                {
                    if (!b.started && b.enableCalled && !b.destroyed)
                    {
                        b.started = true;
                        any = true;
                        Messages.CallIfPresent(b, "Start");
                    }
                }
                if (!any)
                {
                    return;
                }
            }
        }

        static void CallAll(string message)
        {
            foreach (MonoBehaviour b in live.ToArray())
            {
                if (b.enableCalled && b.started && !b.destroyed)
                {
                    Messages.CallIfPresent(b, message);
                }
            }
        }

        static void RunDestroys()
        {
            KeyValuePair<Object, float>[] due = doomed.ToArray();
            foreach (KeyValuePair<Object, float> entry in due)
            {
                if (entry.Value <= Time.time)
                {
                    doomed.Remove(entry);
                    DestroyNow(entry.Key);
                }
            }
        }

        // ---- coroutines -------------------------------------------------------------------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                return null;
            }
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine(owner, routine, methodName);
            coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string methodName, IEnumerator routine)
        {
            foreach (Coroutine c in coroutines)
            {
                if (c.owner == (object)owner && (methodName == null || c.methodName == methodName) && (routine == null || c.Root == routine))
                {
                    c.stopped = true;
                }
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.stopped && !c.done && c.Ready(endOfFrame))
                {
                    c.Step();
                }
            }
            coroutines.RemoveAll(c => c.stopped || c.done);
        }

        // ---- Invoke -----------------------------------------------------------------------

        class InvokeTimer
        {
            public MonoBehaviour owner;
            public string methodName;
            public float due;
        }

        internal static void AddInvoke(MonoBehaviour owner, string methodName, float delay)
        {
            invokes.Add(new InvokeTimer { owner = owner, methodName = methodName, due = Time.time + delay });
        }

        static void CancelInvoke(MonoBehaviour owner)
        {
            invokes.RemoveAll(t => t.owner == (object)owner);
        }

        static void RunTimers()
        {
            foreach (InvokeTimer timer in invokes.ToArray())
            {
                if (timer.due > Time.time || !invokes.Contains(timer))
                {
                    continue;
                }
                invokes.Remove(timer);
                if (!timer.owner.destroyed && timer.owner.gameObject.activeInHierarchy)
                {
                    Messages.Call(timer.owner, timer.methodName, null, false);
                }
            }
        }
    }

    /// <summary>A MonoBehaviour of the stand-in that runs work over frames (a tween, an animation).</summary>
    internal interface IFrameWork
    {
        bool Working { get; }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly string methodName;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool stopped;
        internal bool done;
        object waitingOn;
        float resumeTime;
        int resumeFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.methodName = methodName;
            stack.Push(routine);
            Root = routine;
        }

        internal IEnumerator Root { get; private set; }

        internal bool IsTimed
        {
            get { return waitingOn is WaitForSeconds || waitingOn is WWW || waitingOn is Coroutine; }
        }

        internal bool Ready(bool endOfFrame)
        {
            if (waitingOn is WaitForEndOfFrame)
            {
                return endOfFrame;
            }
            if (endOfFrame)
            {
                return false;
            }
            if (waitingOn is WaitForSeconds)
            {
                return Time.time >= resumeTime;
            }
            if (waitingOn is WWW)
            {
                return ((WWW)waitingOn).isDone;
            }
            if (waitingOn is Coroutine)
            {
                Coroutine inner = (Coroutine)waitingOn;
                return inner.done || inner.stopped;
            }
            return PlayerLoop.FrameCount >= resumeFrame;
        }

        internal void Step()
        {
            while (!stopped && stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    PlayerLoop.ReportException(e);
                    done = true;
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    continue;
                }
                object yielded = top.Current;
                if (yielded is IEnumerator)
                {
                    stack.Push((IEnumerator)yielded);
                    continue;
                }
                waitingOn = yielded;
                resumeFrame = PlayerLoop.FrameCount + 1;
                if (yielded is WaitForSeconds)
                {
                    resumeTime = Time.time + ((WaitForSeconds)yielded).seconds;
                }
                return;
            }
            done = true;
        }
    }
}
