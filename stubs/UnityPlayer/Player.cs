// Stand-in for the Unity player: starts the game's first scene, runs frames, and plays the touch
// screen (click, press, scroll, type) and the display (show) for the host and the tests.
using System;
using System.Globalization;
using System.Text;
using System.Threading;
using UnityEngine;

namespace UnityPlayer
{
    public sealed class Player : IDisposable
    {
        const int MaxSettleFrames = 30 * 60;
        GameServer.DataServer server;
        GameObject held;

        /// <summary>Starts the game server stand-in unless UNITY_WWW_HOST is set, then the game's first scene.</summary>
        public void Start()
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("UNITY_WWW_HOST")))
            {
                server = new GameServer.DataServer(GameServer.DataServer.DefaultDataRoot);
                Environment.SetEnvironmentVariable("UNITY_WWW_HOST", "127.0.0.1:" + server.Port);
            }
            PlayerLoop.Reset();
            FirstScene.Load();
            Settle();
        }

        /// <summary>Runs frames until no request is pending and the game has settled.</summary>
        public void Settle()
        {
            for (int frame = 0; frame < MaxSettleFrames; frame++)
            {
                if (PlayerLoop.PendingRequests > 0)
                {
                    Thread.Sleep(2);
                }
                PlayerLoop.RunFrame();
                if (frame >= 3 && !PlayerLoop.Busy)
                {
                    return;
                }
            }
        }

        public void Wait(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / Time.deltaTime);
            for (int i = 0; i < frames; i++)
            {
                PlayerLoop.RunFrame();
            }
            Settle();
        }

        static Transform ScreenRoot
        {
            get
            {
                GameObject root = GameObject.Find("/NGUI_manager/GameCamera/UIScaleRoot");
                return root == null ? null : root.transform;
            }
        }

        /// <summary>The active object at a path below UIScaleRoot; a step <c>Name#2</c> names the second of same-named children.</summary>
        public GameObject Find(string path)
        {
            Transform found = ScreenRoot;
            foreach (string step in path.Split('/'))
            {
                if (found == null)
                {
                    break;
                }
                string[] nth = step.Split('#');
                int n = nth.Length > 1 ? int.Parse(nth[1]) : 1;
                Transform next = null;
                foreach (Transform child in found)
                {
                    if (child != null && child.name == nth[0])
                    {
                        n--;
                        if (n == 0)
                        {
                            next = child;
                            break;
                        }
                    }
                }
                found = next;
            }
            if (found == null || !found.gameObject.activeInHierarchy)
            {
                throw new ArgumentException("no active object at " + path);
            }
            return found.gameObject;
        }

        /// <summary>A tap, as NGUI's camera sends it: OnPress(true), a frame, OnPress(false), OnClick; a disabled collider, or an object scaled to zero (itself or a parent), is not hit.</summary>
        public void Click(string path)
        {
            Down(path, 0f);
            Release();
        }

        /// <summary>A long press: the finger held a second (or the seconds given), then lifted on the same object, which gets OnClick too.</summary>
        public void Press(string path, float seconds = 1f)
        {
            Down(path, seconds);
            Release();
        }

        /// <summary>The finger goes down on an object and stays there, across later commands, until Release. Only the requests
        /// settle: a tip that closes itself after a while stays open to be shown.</summary>
        public void Hold(string path, float seconds = 1f)
        {
            Down(path, seconds);
            for (int frame = 0; frame < MaxSettleFrames && PlayerLoop.PendingRequests > 0; frame++)
            {
                Thread.Sleep(2);
                PlayerLoop.RunFrame();
            }
        }

        void Down(string path, float seconds)
        {
            GameObject target = Find(path);
            Collider collider = target.GetComponent<Collider>();
            held = collider == null || collider.enabled ? target : null;
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                if (t.localScale == Vector3.zero)
                {
                    held = null;
                }
            }
            if (held != null)
            {
                held.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
                for (int i = 0; i < Math.Max(1, (int)(seconds / Time.deltaTime)); i++)
                {
                    PlayerLoop.RunFrame();
                }
            }
        }

        /// <summary>The held finger lifts on the object it went down on: OnPress(false), then OnClick.</summary>
        public void Release()
        {
            if (held != null)
            {
                held.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
                held.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
            }
            held = null;
            Settle();
        }

        /// <summary>A drag that brings a scroll bar to a value (0 top, 1 bottom): it eases there a frame at a time, as NGUI's spring
        /// moves it, until the game moves the bar itself or two seconds pass; then the finger lifts (OnPress(false)).</summary>
        public void Scroll(string path, float value)
        {
            GameObject target = Find(path);
            UIScrollBar bar = target.GetComponent<UIScrollBar>();
            float expected = bar.scrollValue;
            for (int i = 0; i < (int)(2f / Time.deltaTime) && bar.scrollValue == expected; i++)
            {
                expected = bar.scrollValue + (value - bar.scrollValue) * 0.25f;
                bar.scrollValue = expected;
                PlayerLoop.RunFrame();
            }
            target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
            Settle();
        }

        /// <summary>A drag, as NGUI's camera sends it: the finger goes down on one object (OnPress(true)), moves a frame at a
        /// time to where another object is, the pressed object getting OnDrag with each move, and lifts there: OnPress(false)
        /// to the pressed object, OnDrop(pressed) to the object under the finger.</summary>
        public void Drag(string from, string to)
        {
            GameObject pressed = Find(from);
            GameObject target = Find(to);
            Camera camera = UICamera.currentCamera;
            Vector3 start = camera.WorldToScreenPoint(pressed.transform.position);
            Vector3 end = camera.WorldToScreenPoint(target.transform.position);
            Input.mousePosition = new Vector3(start.x, start.y, 0f);
            pressed.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
            PlayerLoop.RunFrame();
            const int steps = 10;
            for (int i = 1; i <= steps && pressed != null; i++)
            {
                Vector3 last = Input.mousePosition;
                Input.mousePosition = Vector3.Lerp(start, end, i / (float)steps);
                pressed.SendMessage("OnDrag", new Vector2(Input.mousePosition.x - last.x, Input.mousePosition.y - last.y), SendMessageOptions.DontRequireReceiver);
                PlayerLoop.RunFrame();
            }
            if (pressed != null)
            {
                pressed.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
            }
            if (target != null)
            {
                target.SendMessage("OnDrop", pressed, SendMessageOptions.DontRequireReceiver);
            }
            Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
            Settle();
        }

        /// <summary>Types into an input, or picks an item of a popup list.</summary>
        public void Type(string path, string text)
        {
            GameObject target = Find(path);
            UIInput input = target.GetComponent<UIInput>();
            UIPopupList popup = target.GetComponent<UIPopupList>();
            if (input != null)
            {
                input.text = text;
            }
            else if (popup != null)
            {
                popup.selection = text;
            }
            else
            {
                throw new ArgumentException(path + " holds no UIInput or UIPopupList");
            }
            Settle();
        }

        /// <summary>The active objects below UIScaleRoot that NGUI draws (a zero scale or a panel's zero alpha hides one), or the object at a path and those below it, indented, with what each widget shows.</summary>
        public string Show(string path)
        {
            StringBuilder text = new StringBuilder();
            if (!string.IsNullOrEmpty(path))
            {
                Describe(Find(path).transform, 0, text);
            }
            else if (ScreenRoot != null)
            {
                foreach (Transform child in ScreenRoot)
                {
                    Describe(child, 0, text);
                }
            }
            return text.ToString();
        }

        static void Describe(Transform t, int depth, StringBuilder text)
        {
            UIPanel panel = t.GetComponent<UIPanel>();
            if (!t.gameObject.activeInHierarchy || t.localScale == Vector3.zero || panel != null && panel.alpha == 0f)
            {
                return;
            }
            text.Append(' ', depth * 2).Append(t.name);
            int same = 0, nth = 0;
            foreach (Transform sibling in t.parent)
            {
                if (sibling.name == t.name)
                {
                    same++;
                    if (sibling == t)
                    {
                        nth = same;
                    }
                }
            }
            if (same > 1)
            {
                text.Append('#').Append(nth);
            }
            UILabel label = t.GetComponent<UILabel>();
            UISprite sprite = t.GetComponent<UISprite>();
            UISlider slider = t.GetComponent<UISlider>();
            UICheckbox checkbox = t.GetComponent<UICheckbox>();
            if (label != null && label.enabled)
            {
                text.Append(" \"").Append(label.text.Replace("\n", "\\n")).Append('"');
            }
            if (sprite != null && sprite.enabled)
            {
                text.Append(" [").Append(sprite.spriteName).Append(']');
            }
            if (slider != null)
            {
                text.Append(" slider=").Append(slider.sliderValue.ToString("0.##", CultureInfo.InvariantCulture));
            }
            if (checkbox != null)
            {
                text.Append(checkbox.isChecked ? " [x]" : " [ ]");
            }
            text.Append('\n');
            foreach (Transform child in t)
            {
                Describe(child, depth + 1, text);
            }
        }

        public void Dispose()
        {
            if (server != null)
            {
                server.Dispose();
                server = null;
            }
        }
    }
}
