// Stand-in for Unity's UnityEngine.Screen: a fixed landscape phone screen.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width => 1280;

        public static int height => 720;

        public static bool showCursor { get; set; } = true;
    }
}
