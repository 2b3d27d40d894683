// Stand-in for Unity's player loop (internal): object registry, life cycle, messages, coroutines, invokes, destroy, Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal sealed class InvokeEntry
    {
        internal MonoBehaviour Owner;
        internal string Method;
        internal float Time;
        internal float Repeat;
    }

    internal static class Engine
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Coroutine> Routines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> Invokes = new List<InvokeEntry>();
        private static readonly List<Object> _pendingDestroy = new List<Object>();
        private static readonly Dictionary<(Type, string), MethodInfo[]> _methods = new Dictionary<(Type, string), MethodInfo[]>();
        private const float Epsilon = 1e-4f;   // frame times add up with rounding errors
        private static readonly HashSet<string> _notAuto = new HashSet<string> { "iTween", "CameraPathBezierAnimator", "Skidmarks", "SpawnPool" };

        // ---- frame ----

        internal static void Step()
        {
            Time.BeginFrame();
            ForEachBehaviour(null);
            if (Time.timeScale > 0f)
            {
                // FixedUpdate runs exactly once per frame here, whatever the frame's length; Unity
                // runs it once per fixed time step that fits in the frame, so zero, one or several
                // times.
                ForEachBehaviour("FixedUpdate");
                Resume(r => r._wait is WaitForFixedUpdate && Time.frameCount > r._yieldFrame);
            }
            ForEachBehaviour("Update");
            Resume(ReadyInUpdate);
            RunInvokes();
            ForEachBehaviour("LateUpdate");
            Resume(r => r._wait is WaitForEndOfFrame);
            FlushDestroys();
            Application.DoPendingLoad();
        }

        /// <summary>Calls the message on every live, enabled MonoBehaviour (Start first where due); null runs only the Starts.</summary>
        private static void ForEachBehaviour(string message)
        {
            foreach (GameObject go in Objects.ToArray())
            {
                foreach (Component c in go._components.ToArray())
                {
                    if (c is MonoBehaviour mb && !c._destroyed && c._enableCalled && go.activeInHierarchy)
                    {
                        if (!mb._started)
                        {
                            mb._started = true;
                            Call(mb, "Start");
                        }
                        if (message != null && !c._destroyed && c._enableCalled)
                        {
                            Call(mb, message);
                        }
                    }
                }
            }
        }

        internal static void Reset()
        {
            // Prefab templates are assets: they outlive a reset, as the game's tables hold them.
            foreach (GameObject go in Objects.ToArray())
            {
                if (go.transform.parent == null && !go._template)
                {
                    DestroyNow(go);
                }
            }
            Objects.RemoveAll(go => !go.transform.root.gameObject._template);
            Routines.Clear();
            Invokes.Clear();
            _pendingDestroy.Clear();
        }

        // ---- life cycle ----

        internal static void Refresh(GameObject go)
        {
            foreach (Transform t in Tree(go.transform))
            {
                foreach (Component c in t.gameObject._components.ToArray())
                {
                    Refresh(c);
                }
            }
        }

        /// <summary>Brings one component up to date with its object's state: Awake, OnEnable, OnDisable, coroutines dying.</summary>
        internal static void Refresh(Component c)
        {
            if (c._destroyed)
            {
                return;
            }
            GameObject go = c._gameObject;
            if (go.activeInHierarchy && !c._awoken)
            {
                c._awoken = true;
                Call(c, "Awake");
                if (c._destroyed)
                {
                    return;
                }
            }
            bool active = go.activeInHierarchy;
            bool enabled = active && (!(c is Behaviour b) || b._enabled);
            if (enabled && !c._enableCalled)
            {
                c._enableCalled = true;
                Call(c, "OnEnable");
            }
            else if (!enabled && c._enableCalled)
            {
                c._enableCalled = false;
                Call(c, "OnDisable");
            }
            if (!active)
            {
                StopRoutines(c, r => true);
            }
        }

        internal static List<Transform> Tree(Transform root)
        {
            var list = new List<Transform> { root };
            for (int i = 0; i < list.Count; i++)
            {
                list.InsertRange(i + 1, list[i]._children);
            }
            return list;
        }

        // ---- destroy ----

        internal static void QueueDestroy(Object obj)
        {
            if (obj && !_pendingDestroy.Contains(obj))
            {
                _pendingDestroy.Add(obj);
            }
        }

        private static void FlushDestroys()
        {
            while (_pendingDestroy.Count > 0)
            {
                Object[] batch = _pendingDestroy.ToArray();
                _pendingDestroy.Clear();
                foreach (Object o in batch)
                {
                    DestroyNow(o);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj)
            {
                return;
            }
            if (obj is GameObject go)
            {
                DestroyTree(go);
            }
            else if (obj is Transform t)
            {
                Debug.LogError("Can't destroy Transform component of '" + t.name + "'.");
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b)
                {
                    b._enabled = false;
                }
                Refresh(c);
                if (c._awoken)
                {
                    Call(c, "OnDestroy");
                }
                Forget(c);
                c._gameObject._components.Remove(c);
            }
            else
            {
                obj._destroyed = true;
            }
        }

        private static void DestroyTree(GameObject root)
        {
            List<Transform> tree = Tree(root.transform);
            foreach (Transform t in tree)
            {
                t.gameObject._dying = true;
            }
            Refresh(root);
            foreach (Transform t in tree)
            {
                foreach (Component c in t.gameObject._components.ToArray())
                {
                    if (c._awoken && !c._destroyed)
                    {
                        Call(c, "OnDestroy");
                    }
                }
            }
            foreach (Transform t in tree)
            {
                foreach (Component c in t.gameObject._components)
                {
                    Forget(c);
                }
                t.gameObject._destroyed = true;
                Objects.Remove(t.gameObject);
            }
            root.transform._parent?._children.Remove(root.transform);
            root.transform._parent = null;
        }

        private static void Forget(Component c)
        {
            c._destroyed = true;
            StopRoutines(c, r => true);
            Invokes.RemoveAll(i => i.Owner == c);
        }

        // ---- messages ----

        /// <summary>Instance methods of that name with at most one parameter, on the class and its bases, private or public.</summary>
        internal static MethodInfo[] Methods(Type type, string name)
        {
            if (!_methods.TryGetValue((type, name), out MethodInfo[] found))
            {
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1
                            && !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition()))
                        {
                            list.Add(m);
                        }
                    }
                }
                _methods[(type, name)] = found = list.ToArray();
            }
            return found;
        }

        /// <summary>The overload Unity would call: with no argument (null) a parameterless one; with an argument one whose
        /// parameter takes it as it is or widened (an int for a float, as reflection does), else a parameterless one.</summary>
        internal static MethodInfo FindMethod(Type type, string name, object value)
        {
            MethodInfo none = null;
            foreach (MethodInfo m in Methods(type, name))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0)
                {
                    none = none ?? m;
                }
                else if (value != null && (ps[0].ParameterType.IsInstanceOfType(value)
                    || value is int && (ps[0].ParameterType == typeof(float) || ps[0].ParameterType == typeof(double) || ps[0].ParameterType == typeof(long))))
                {
                    return m;
                }
            }
            return none;
        }

        /// <summary>Calls a parameterless message if the component has it.</summary>
        internal static void Call(Component c, string name)
        {
            foreach (MethodInfo m in Methods(c.GetType(), name))
            {
                if (m.GetParameters().Length == 0)
                {
                    Invoke(c, m, null);
                    return;
                }
            }
        }

        internal static void Invoke(Component c, MethodInfo m, object value)
        {
            try
            {
                object r = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
                if (r is IEnumerator e && c is MonoBehaviour mb)
                {
                    StartRoutine(mb, e, null);
                }
            }
            catch (TargetInvocationException ex)
            {
                Debug.LogError(ex.InnerException.ToString());
            }
        }

        /// <summary>SendMessage: every component of an active object with a method of that name gets it.</summary>
        internal static bool Send(GameObject go, string name, object value, SendMessageOptions options)
        {
            bool found = false;
            if (go.activeInHierarchy)
            {
                foreach (Component c in go._components.ToArray())
                {
                    if (c._destroyed || Methods(c.GetType(), name).Length == 0)
                    {
                        continue;
                    }
                    found = true;
                    MethodInfo m = FindMethod(c.GetType(), name, value);
                    if (m == null)
                    {
                        Debug.LogError("Failed to call function " + name + " of class " + c.GetType().Name + ": wrong parameters.");
                        continue;
                    }
                    Invoke(c, m, value);
                }
            }
            if (!found && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + name + " has no receiver!");
            }
            return found;
        }

        // ---- coroutines ----

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null)
            {
                return null;
            }
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var r = new Coroutine { _owner = owner, _root = routine, _name = name };
            r._stack.Push(routine);
            Routines.Add(r);
            Advance(r);
            return r;
        }

        internal static void StopRoutines(Component owner, Predicate<Coroutine> match)
        {
            Routines.FindAll(r => r._owner == owner && match(r)).ForEach(Finish);
        }

        private static void Finish(Coroutine r)
        {
            r._done = true;
            Routines.Remove(r);
        }

        /// <summary>Runs the coroutine up to its next wait (nested IEnumerators run inside it).</summary>
        private static void Advance(Coroutine r)
        {
            while (!r._done)
            {
                if (r._owner._destroyed || !r._owner.gameObject.activeInHierarchy)
                {
                    Finish(r);
                    return;
                }
                IEnumerator top = r._stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception ex)
                {
                    Debug.LogError(ex.ToString());
                    Finish(r);
                    return;
                }
                if (!more)
                {
                    r._stack.Pop();
                    if (r._stack.Count == 0)
                    {
                        Finish(r);
                    }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    r._stack.Push(nested);
                    continue;
                }
                r._wait = current;
                r._yieldFrame = Time.frameCount;
                if (current is WaitForSeconds w)
                {
                    r._resumeAt = Time.time + w._seconds;
                }
                return;
            }
        }

        private static bool ReadyInUpdate(Coroutine r)
        {
            switch (r._wait)
            {
                case WaitForFixedUpdate _:
                case WaitForEndOfFrame _:
                    return false;
                case AsyncOperation op:
                    return op.isDone;
                case Coroutine c:
                    return c._done;
                case WaitForSeconds _:
                    return Time.frameCount > r._yieldFrame && Time.time >= r._resumeAt - Epsilon;
                default:
                    return Time.frameCount > r._yieldFrame;
            }
        }

        private static void Resume(Func<Coroutine, bool> ready)
        {
            Routines.FindAll(r => ready(r)).ForEach(r => Advance(r));
        }

        // ---- invokes ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            Invokes.Add(new InvokeEntry { Owner = owner, Method = method, Time = Time.time + time, Repeat = repeat });
        }

        private static void RunInvokes()
        {
            foreach (InvokeEntry e in Invokes.ToArray())
            {
                if (!Invokes.Contains(e) || Time.time < e.Time - Epsilon)
                {
                    continue;
                }
                if (e.Repeat > 0f)
                {
                    e.Time += e.Repeat;
                }
                else
                {
                    Invokes.Remove(e);
                }
                if (!e.Owner._destroyed)
                {
                    MethodInfo m = FindMethod(e.Owner.GetType(), e.Method, null);
                    if (m == null || m.GetParameters().Length > 0)
                    {
                        Debug.LogError("Trying to Invoke method: " + e.Owner.GetType().Name + "." + e.Method + " couldn't be called.");
                    }
                    else
                    {
                        Invoke(e.Owner, m, null);
                    }
                }
            }
        }

        // ---- look-ups ----

        /// <summary>An object at that name or path ("a/b" from any object named a, "/a/b" from a root), active ones first.</summary>
        internal static GameObject FindPath(string path, out bool exists)
        {
            bool rootOnly = path.StartsWith("/");
            string[] parts = path.Trim('/').Split('/');
            GameObject inactive = null;
            foreach (GameObject go in SceneOrder())
            {
                if (go.name != parts[0] || (rootOnly && go.transform.parent != null))
                {
                    continue;
                }
                Transform t = go.transform;
                for (int i = 1; i < parts.Length && t != null; i++)
                {
                    t = t._children.Find(c => c.gameObject.name == parts[i]);
                }
                if (t != null)
                {
                    if (t.gameObject.activeInHierarchy)
                    {
                        exists = true;
                        return t.gameObject;
                    }
                    inactive = inactive ?? t.gameObject;
                }
            }
            exists = inactive != null;
            return inactive;
        }

        /// <summary>Scene objects (not prefabs) in hierarchy order: roots in creation order, children in order.</summary>
        internal static List<GameObject> SceneOrder()
        {
            var list = new List<GameObject>();
            foreach (GameObject go in Objects)
            {
                if (go.transform.parent == null && !go._template)
                {
                    list.AddRange(Tree(go.transform).ConvertAll(t => t.gameObject));
                }
            }
            return list;
        }

        /// <summary>Makes the blank scene object a path names, under the first blank object of the first name, else as a new root.</summary>
        internal static GameObject MakeBlankPath(string path)
        {
            string[] parts = path.Trim('/').Split('/');
            string rest = string.Join("/", parts, 1, parts.Length - 1);
            bool any = false;
            foreach (GameObject go in SceneOrder())
            {
                if (go.name == parts[0] && (!path.StartsWith("/") || go.transform.parent == null))
                {
                    any = true;
                    if (go._auto)
                    {
                        return go.transform.Find(rest)?.gameObject;
                    }
                }
            }
            if (any)
            {
                return null;
            }
            var root = new GameObject(parts[0]);
            root._auto = true;
            return root.transform.Find(rest).gameObject;
        }

        /// <summary>The engine or NGUI part to add when a blank object is asked for T; null for the game's scripts and plug-ins.</summary>
        internal static Type AutoType(Type type)
        {
            if (!typeof(Component).IsAssignableFrom(type) || type == typeof(Transform) || type.Assembly != typeof(Object).Assembly
                || type.IsAbstract || _notAuto.Contains(type.Name) || type.Namespace == "PathologicalGames"
                || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
            {
                return null;
            }
            return type;
        }

        // ---- instantiate ----

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (!original)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object copy = original.CloneShallow();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            GameObject root = CopyTree(source, null, map, pairs);
            root.name = source.name + "(Clone)";
            foreach ((Component from, Component to) in pairs)
            {
                CopyFields(from, to, map);
            }
            root._template = false;
            if (position.HasValue)
            {
                root.transform.position = position.Value;
                root.transform.rotation = rotation.Value;
            }
            Refresh(root);
            return original is Component oc ? (Object)map[oc] : root;
        }

        private static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            go._activeSelf = src._activeSelf;
            go._auto = src._auto;
            go._template = parent == null;   // held out of the scene until the copy is complete
            Transform from = src.transform;
            Transform to = go.transform;
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            if (parent != null)
            {
                to._parent = parent;
                parent._children.Add(to);
            }
            map[src] = go;
            map[from] = to;
            foreach (Component c in src._components)
            {
                if (c is Transform || c._destroyed)
                {
                    continue;
                }
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy._gameObject = go;
                go._components.Add(copy);
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (Transform child in from._children)
            {
                CopyTree(child.gameObject, to, map, pairs);
            }
            return go;
        }

        private static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Unity serializes no dictionary: the copy keeps the one its own field initializer made.
                    if (!(f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(Dictionary<,>)))
                    {
                        // Every instance field is copied, private and non-serializable ones
                        // included; Unity's Instantiate copies only serialized fields and leaves
                        // the others at their initializer values.
                        f.SetValue(to, Remap(f.GetValue(from), map));
                    }
                }
            }
            if (from is Behaviour b)
            {
                ((Behaviour)to)._enabled = b._enabled;
            }
        }

        /// <summary>References into the copied hierarchy point at the copies; lists, arrays and the engine's plain
        /// data objects (serialized in Unity: animation states, event delegates...) are copied.</summary>
        private static object Remap(object value, Dictionary<object, object> map)
        {
            if (value is Object)
            {
                return map.TryGetValue(value, out object mapped) ? mapped : value;
            }
            if (value is Array a && a.Rank == 1)
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                }
                return copy;
            }
            Type vt = value?.GetType();
            if (vt != null && vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(vt);
                foreach (object item in (IList)value)
                {
                    list.Add(Remap(item, map));
                }
                return list;
            }
            if (vt != null && vt.IsClass && vt.Assembly == typeof(Object).Assembly && !typeof(Delegate).IsAssignableFrom(vt))
            {
                if (map.TryGetValue(value, out object done))
                {
                    return done;
                }
                object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(vt);
                map[value] = copy;
                for (Type t = vt; t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        f.SetValue(copy, Remap(f.GetValue(value), map));
                    }
                }
                return copy;
            }
            // Anything else, delegates and instances of classes from other assemblies included, is
            // shared with the original; Unity's Instantiate leaves delegate fields unset and gives
            // serializable classes their own copy.
            return value;
        }
    }
}
