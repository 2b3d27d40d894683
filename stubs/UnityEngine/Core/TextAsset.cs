// Stand-in for Unity's UnityEngine.TextAsset: a text file from the resources folder.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text) => this.text = text;

        public string text { get; }
    }
}
