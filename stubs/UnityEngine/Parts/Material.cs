// Stand-in for Unity's UnityEngine.Material: colour and texture offset kept.
namespace UnityEngine
{
    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
        public Vector2 mainTextureOffset { get; set; }
    }
}
