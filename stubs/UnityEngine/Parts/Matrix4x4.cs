// Stand-in for Unity's UnityEngine.Matrix4x4: an affine transform matrix (the parts the game uses).
namespace UnityEngine
{
    public struct Matrix4x4
    {
        // The three axis columns of the 3x3 part and the translation; the bottom row is (0, 0, 0, 1).
        private Vector3 _col0;
        private Vector3 _col1;
        private Vector3 _col2;
        private Vector3 _translation;

        /// <summary>Translation, rotation and scale, applied as Unity does: scale, then rotate, then move.</summary>
        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            Matrix4x4 m;
            m._col0 = q * new Vector3(s.x, 0f, 0f);
            m._col1 = q * new Vector3(0f, s.y, 0f);
            m._col2 = q * new Vector3(0f, 0f, s.z);
            m._translation = pos;
            return m;
        }

        public Vector3 MultiplyPoint(Vector3 p) => _col0 * p.x + _col1 * p.y + _col2 * p.z + _translation;
    }
}
