// Stand-in for UnityEngine.Screen (Unity engine): a fixed phone screen held in landscape,
// 1280 x 720 pixels.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width => 1280;
        public static int height => 720;
    }
}
