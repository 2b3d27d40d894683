// Stand-in for Unity's UnityEngine.AsyncOperation: a level load that is done once the load happens.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }

        /// <summary>Held at 0.9 while activation is not allowed, as Unity does.</summary>
        public float progress => isDone ? 1f : 0.9f;

        public bool allowSceneActivation { get; set; } = true;
    }
}
