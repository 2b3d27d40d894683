// Stand-in for Unity's UnityEngine.Renderer: visibility flag and material kept, nothing drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material _material;

        public bool enabled { get; set; } = true;

        /// <summary>The renderer's own material; a blank one until code sets another.</summary>
        public Material material
        {
            get => _material ??= new Material();
            set => _material = value;
        }

        /// <summary>No mesh exists, so the box is a unit cube scaled and placed like the object.</summary>
        public Bounds bounds => new Bounds(transform.position, Vector3.Scale(Vector3.one, transform.lossyScale));
    }
}
