// Stand-in for UnityEngine.Gizmos (Unity engine): editor drawing aids. The engine stand-in never
// calls OnDrawGizmos and draws nothing; the settings are kept as plain state.
namespace UnityEngine
{
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; }

        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }
}
