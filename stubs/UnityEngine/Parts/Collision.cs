// Stand-in for Unity's UnityEngine.Collision: the other side of a contact the host reports.
namespace UnityEngine
{
    public class Collision
    {
        internal Collision(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; }
    }
}
