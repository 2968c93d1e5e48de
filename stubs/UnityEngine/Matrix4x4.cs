// Stand-in for UnityEngine.Matrix4x4 (Unity engine): only handed to Gizmos, which draw nothing
// here, so TRS builds no matrix.
namespace UnityEngine
{
    public struct Matrix4x4
    {
        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) { return default(Matrix4x4); }
    }
}
