// Stand-in for Unity's UnityEngine.GameObject: active state, tag, layer, components, Find by path or tag.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal bool _template;    // a prefab kept out of the scene
        internal bool _auto;        // a blank scene/prefab object: missing children and engine parts are made on look-up
        internal bool _keepOnLoad;
        internal bool _dying;       // being destroyed: counts as inactive
        private readonly Transform _transform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            _transform = new Transform();
            _transform._gameObject = this;
            _components.Add(_transform);
            Engine.Objects.Add(this);
        }

        public Transform transform => _transform;

        public GameObject gameObject => this;

        public Renderer renderer => GetComponent<Renderer>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();

        public string tag { get; set; } = "Untagged";

        public int layer { get; set; }

        public bool activeSelf => _activeSelf;

        public bool activeInHierarchy
        {
            get
            {
                Transform p = _transform.parent;
                return _activeSelf && !_dying && !_destroyed && (p == null ? !_template : p.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
            {
                return;
            }
            _activeSelf = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (req.m_Type0 != null && GetComponentQuiet(req.m_Type0) == null)
                {
                    AddComponent(req.m_Type0);
                }
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c._gameObject = this;
            _components.Add(c);
            Engine.Refresh(c);
            return c;
        }

        internal Component GetComponentQuiet(Type type)
        {
            foreach (Component c in _components)
            {
                if (type.IsInstanceOfType(c) && !c._destroyed)
                {
                    return c;
                }
            }
            return null;
        }

        /// <summary>On a blank ("auto") object an engine or NGUI part that is not there is added.</summary>
        internal Component GetComponent(Type type)
        {
            Component c = GetComponentQuiet(type);
            // Unity's GetComponent never adds a component and gives null when none is found; only
            // a blank object here has the missing part made on look-up.
            if (c == null && _auto && !_destroyed)
            {
                Type make = Engine.AutoType(type);
                if (make != null)
                {
                    c = AddComponent(make);
                }
            }
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in _components)
            {
                if (c is T t && !c._destroyed)
                {
                    list.Add(t);
                }
            }
            return list.ToArray();
        }

        /// <summary>Components of that type on this object and its children, skipping inactive objects.</summary>
        public T[] GetComponentsInChildren<T>() => Array.ConvertAll(GetComponentsInChildren(typeof(T)), c => (T)(object)c);

        public Component[] GetComponentsInChildren(Type type)
        {
            var list = new List<Component>();
            CollectInChildren(type, list);
            return list.ToArray();
        }

        private void CollectInChildren(Type type, List<Component> list)
        {
            if (!_activeSelf)
            {
                return;
            }
            foreach (Component c in _components)
            {
                if (type.IsInstanceOfType(c) && !c._destroyed)
                {
                    list.Add(c);
                }
            }
            foreach (Transform child in _transform._children.ToArray())
            {
                child.gameObject.CollectInChildren(type, list);
            }
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            Engine.Send(this, methodName, value, options);
        }

        public void SendMessage(string methodName, SendMessageOptions options) => Engine.Send(this, methodName, null, options);

        /// <summary>The first active object with that name or path ("a/b", "/root"); a scene object never seen is made blank.</summary>
        public static GameObject Find(string name)
        {
            GameObject go = Engine.FindPath(name, out bool exists);
            // Unity's Find gives null when nothing matches and makes no object; this stub makes a
            // blank one for a path that Engine reports as never existing.
            if (go == null && !exists)
            {
                go = Engine.MakeBlankPath(name);
            }
            return go != null && go.activeInHierarchy ? go : null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            if (all.Length > 0)
            {
                return all[0];
            }
            foreach (GameObject go in Engine.Objects)
            {
                if (go.tag == tag && !go.transform.root.gameObject._template)
                {
                    return null;
                }
            }
            // Unity gives null when no active object has the tag and throws for a tag that is not
            // defined; this stub makes a new blank object, named and tagged after the tag, when no
            // object outside a prefab has that tag.
            var made = new GameObject(tag);
            made.tag = tag;
            made._auto = true;
            return made;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var list = new List<GameObject>();
            foreach (GameObject go in Engine.Objects)
            {
                if (go.tag == tag && go.activeInHierarchy)
                {
                    list.Add(go);
                }
            }
            return list.ToArray();
        }
    }
}
