// Stand-in for Unity's UnityEngine.Component: a part of a GameObject, with the Unity 4 shortcut properties.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject _gameObject;
        internal bool _awoken;
        internal bool _enableCalled;
        internal bool _started;

        public GameObject gameObject => _gameObject;

        public Transform transform => _gameObject?.transform;

        public Rigidbody rigidbody => GetComponent<Rigidbody>();

        public Collider collider => GetComponent<Collider>();

        public Renderer renderer => GetComponent<Renderer>();

        public Animation animation => GetComponent<Animation>();

        public string tag
        {
            get { return _gameObject.tag; }
            set { _gameObject.tag = value; }
        }

        internal override string GetName() => _gameObject != null ? _gameObject.name : base.GetName();

        internal override void SetName(string value)
        {
            if (_gameObject != null)
            {
                _gameObject.name = value;
            }
            else
            {
                base.SetName(value);
            }
        }

        /// <summary>Host hook: NGUI's input takes typed text.</summary>
        internal virtual bool HostType(string text) => false;

        /// <summary>Host hook: the line this part shows on the text screen, or null.</summary>
        internal virtual string HostScreenText() => null;

        public T GetComponent<T>() => _gameObject.GetComponent<T>();

        public T[] GetComponents<T>() => _gameObject.GetComponents<T>();

        public T GetComponentInChildren<T>()
        {
            T[] all = _gameObject.GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() => _gameObject.GetComponentsInChildren<T>();

        /// <summary>The first component of that type on an active object from here up to the root.</summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                Component c = t.gameObject.GetComponentQuiet(typeof(T));
                if (c != null && t.gameObject.activeInHierarchy)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }
    }
}
