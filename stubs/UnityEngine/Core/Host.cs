// The host's side of the engine stand-in (not Unity API): reset, load a scene, step frames, tap, aim, touch, animation events, type, screen text.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Host
    {
        public static string ResourcesPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static float FrameSeconds { get; set; } = 1f / 30f;

        /// <summary>True while a tap is being delivered: the pointer is over the UI object <see cref="Pointed"/>.</summary>
        public static bool PointerOverUI { get; set; }

        /// <summary>The UI object under the pointer during a tap (what UICamera's raycast hits).</summary>
        public static GameObject Pointed { get; set; }

        /// <summary>The world object Physics casts hit.</summary>
        public static GameObject Aimed { get; set; }

        public static bool QuitRequested { get; internal set; }

        public static Vector3 MousePosition
        {
            get { return Input.mousePosition; }
            set { Input.mousePosition = value; }
        }

        /// <summary>Every Debug line (they also go to standard error).</summary>
        public static event Action<string> Log;

        internal static void Write(string line)
        {
            Console.Error.WriteLine(line);
            Log?.Invoke(line);
        }

        /// <summary>Destroys everything, clears caches, input and time, and reads PlayerPrefs from that file (null: memory only).</summary>
        public static void Reset(string prefsFile)
        {
            Engine.Reset();
            Resources.Reset();
            Application.Reset();
            Time.Reset();
            Input.Reset();
            Random.ResetSeed();
            PlayerPrefs.Reset(prefsFile);
            PointerOverUI = false;
            Pointed = null;
            Aimed = null;
            QuitRequested = false;
        }

        public static void LoadScene(string name)
        {
            Application.LoadLevel(name);
            Step();
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                Engine.Step();
            }
        }

        /// <summary>Steps frames for that many seconds of frame time (timeScale does not slow it).</summary>
        public static void Wait(float seconds) => Step(Math.Max(1, (int)Math.Ceiling(seconds / FrameSeconds - 1e-3)));

        /// <summary>The active object at that full path (root/child/...; a step NAME#N is the Nth active child of that name), or null; makes nothing.</summary>
        public static GameObject Find(string path)
        {
            string[] parts = path.Trim('/').Split('/');
            foreach (GameObject go in Engine.Objects)
            {
                if (go.transform.parent != null || go._template || go.name != parts[0])
                {
                    continue;
                }
                Transform t = go.transform;
                for (int i = 1; i < parts.Length && t != null; i++)
                {
                    t = Child(t, parts[i]);
                }
                if (t != null && t.gameObject.activeInHierarchy)
                {
                    return t.gameObject;
                }
            }
            return null;
        }

        /// <summary>Presses and clicks the object (OnPress true, OnPress false, OnClick to all its components), then steps a frame.</summary>
        public static bool Tap(string path)
        {
            GameObject go = Find(path);
            if (go == null)
            {
                return false;
            }
            PointerOverUI = true;
            Pointed = go;
            Engine.Send(go, "OnPress", true, SendMessageOptions.DontRequireReceiver);
            Engine.Send(go, "OnPress", false, SendMessageOptions.DontRequireReceiver);
            Engine.Send(go, "OnClick", null, SendMessageOptions.DontRequireReceiver);
            Step();
            PointerOverUI = false;
            Pointed = null;
            return true;
        }

        /// <summary>Aims at an object: a world object is what Physics casts hit; one under "UI Root" is where the pointer presses.</summary>
        public static bool Aim(string path)
        {
            Aimed = Find(path);
            Pointed = Aimed != null && Aimed.transform.root.name == "UI Root" ? Aimed : null;
            PointerOverUI = Pointed != null;
            return Aimed != null;
        }

        /// <summary>Holds mouse button 0 and touch 0 for that many frames, then releases them on one more frame.</summary>
        public static void Press(int frames = 2)
        {
            for (int i = 0; i < frames; i++)
            {
                SetPointer(true, i == 0, false, i == 0 ? TouchPhase.Began : TouchPhase.Stationary);
                Engine.Step();
            }
            SetPointer(false, false, true, TouchPhase.Ended);
            Engine.Step();
            Input._up = false;
            Input._touches.Clear();
            PointerOverUI = false;
            Pointed = null;
        }

        private static void SetPointer(bool held, bool down, bool up, TouchPhase phase)
        {
            Input._held = held;
            Input._down = down;
            Input._up = up;
            Input._touches.Clear();
            Input._touches.Add(new Touch { phase = phase, position = new Vector2(MousePosition.x, MousePosition.y) });
        }

        public static void SetAxis(string name, float value) => Input._axes[name] = value;

        /// <summary>OnTriggerEnter to both when either has a trigger collider, else OnCollisionEnter; then steps a frame.</summary>
        public static bool Touch(string a, string b) => Contact(a, b, "Enter");

        public static bool Untouch(string a, string b) => Contact(a, b, "Exit");

        private static bool Contact(string a, string b, string phase)
        {
            GameObject ga = Find(a);
            GameObject gb = Find(b);
            Collider ca = ga?.GetComponent<Collider>();
            Collider cb = gb?.GetComponent<Collider>();
            if (ca == null || cb == null)
            {
                return false;
            }
            if (ca.isTrigger || cb.isTrigger)
            {
                Engine.Send(ga, "OnTrigger" + phase, cb, SendMessageOptions.DontRequireReceiver);
                Engine.Send(gb, "OnTrigger" + phase, ca, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                Engine.Send(ga, "OnCollision" + phase, new Collision(gb), SendMessageOptions.DontRequireReceiver);
                Engine.Send(gb, "OnCollision" + phase, new Collision(ga), SendMessageOptions.DontRequireReceiver);
            }
            Step();
            return true;
        }

        /// <summary>An event of the clip the object's Animator plays: the function is called on the object's scripts, as
        /// Unity does; then steps a frame. False when the object has no enabled Animator.</summary>
        public static bool AnimationEvent(string path, string function) => AnimationEvent(Find(path), function);

        public static bool AnimationEvent(GameObject go, string function)
        {
            if (!(go?.GetComponentQuiet(typeof(Animator)) is Animator animator) || !animator.enabled)
            {
                return false;
            }
            Engine.Send(go, function, null, SendMessageOptions.RequireReceiver);
            Step();
            return true;
        }

        public static bool Move(string path, Vector3 position)
        {
            GameObject go = Find(path);
            if (go == null)
            {
                return false;
            }
            go.transform.position = position;
            Step();
            return true;
        }

        /// <summary>Gives the text to the first component of the object that takes typed text (NGUI's input), then steps a frame.</summary>
        public static bool Type(string path, string text)
        {
            GameObject go = Find(path);
            bool taken = go != null && go._components.Exists(c => !c._destroyed && c.HostType(text));
            if (taken)
            {
                Step();
            }
            return taken;
        }

        /// <summary>The screen as text: the line of every enabled part of every active object, in hierarchy order.</summary>
        public static string Screen()
        {
            var lines = new List<string>();
            foreach (GameObject go in Engine.SceneOrder())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go._components.ToArray())
                {
                    string line = c._destroyed || (c is Behaviour b && !b.enabled) ? null : c.HostScreenText();
                    if (line != null)
                    {
                        lines.Add(line);
                    }
                }
            }
            return string.Join("\n", lines);
        }

        /// <summary>The child a path step names: NAME is the first active child of that name, NAME#N the Nth.</summary>
        private static Transform Child(Transform parent, string step)
        {
            int hash = step.LastIndexOf('#');
            int n = 1;
            if (hash > 0 && int.TryParse(step.Substring(hash + 1), out int nth))
            {
                n = nth;
                step = step.Substring(0, hash);
            }
            List<Transform> same = SameNamed(parent, step);
            return n >= 1 && n <= same.Count ? same[n - 1] : null;
        }

        private static List<Transform> SameNamed(Transform parent, string name) =>
            parent._children.FindAll(c => c.gameObject.name == name && c.gameObject.activeInHierarchy);

        /// <summary>The object's path as Find reads it: the second and later active children of one name end in #N.</summary>
        internal static string PathOf(GameObject go)
        {
            Transform p = go.transform.parent;
            if (p == null)
            {
                return go.name;
            }
            int n = SameNamed(p, go.name).IndexOf(go.transform) + 1;
            return PathOf(p.gameObject) + "/" + go.name + (n > 1 ? "#" + n : "");
        }
    }
}
