// Stand-in for the Unity engine: the player this runs as, a Linux player, never an editor.
namespace UnityEngine
{
    public static class Application
    {
        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static void Quit()
        {
            System.Environment.Exit(0);
        }
    }
}
