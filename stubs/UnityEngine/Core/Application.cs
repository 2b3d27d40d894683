// Stand-in for Unity's UnityEngine.Application: scene loads at the end of the frame, platform, Quit.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        WindowsPlayer,
        IPhonePlayer,
        Android
    }

    public static class Application
    {
        private static readonly List<string> _levels = new List<string>();
        private static string _pending;
        private static AsyncOperation _pendingOp;

        public static string loadedLevelName { get; private set; } = "";

        public static int loadedLevel { get; private set; }

        /// <summary>
        /// Fixed here; Unity reports the running platform.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.WindowsPlayer;

        /// <summary>
        /// Always true here; Unity gives false in the editor outside play mode.
        /// </summary>
        public static bool isPlaying => true;

        public static void LoadLevel(string name)
        {
            _pending = name;
            _pendingOp = null;
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            _pending = name;
            _pendingOp = new AsyncOperation();
            return _pendingOp;
        }

        public static void Quit() => Host.QuitRequested = true;

        /// <summary>End of frame: destroys what isn't kept, changes the level and sends OnLevelWasLoaded.</summary>
        internal static void DoPendingLoad()
        {
            if (_pending == null || (_pendingOp != null && !_pendingOp.allowSceneActivation))
            {
                return;
            }
            string name = _pending;
            AsyncOperation op = _pendingOp;
            _pending = null;
            _pendingOp = null;
            foreach (GameObject go in Engine.Objects.ToArray())
            {
                if (go.transform.parent == null && !go._template && !go._keepOnLoad)
                {
                    Engine.DestroyNow(go);
                }
            }
            if (!_levels.Contains(name))
            {
                _levels.Add(name);
            }
            loadedLevelName = name;
            // Numbered by first load here, not by build settings: first name 0, next new name 1.
            loadedLevel = _levels.IndexOf(name);
            if (op != null)
            {
                op.isDone = true;
            }
            foreach (GameObject go in Engine.SceneOrder())
            {
                foreach (Component c in go._components.ToArray())
                {
                    if (c is MonoBehaviour && go.activeInHierarchy && !c._destroyed)
                    {
                        System.Reflection.MethodInfo m = Engine.FindMethod(c.GetType(), "OnLevelWasLoaded", loadedLevel);
                        if (m != null)
                        {
                            Engine.Invoke(c, m, loadedLevel);
                        }
                    }
                }
            }
        }

        internal static void Reset()
        {
            _pending = null;
            _pendingOp = null;
            loadedLevelName = "";
            loadedLevel = 0;
        }
    }
}
