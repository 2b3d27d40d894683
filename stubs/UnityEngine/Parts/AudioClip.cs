// Stand-in for Unity's UnityEngine.AudioClip: a blank sound placeholder with a plain length.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; } = 1f;
    }
}
