// Stand-in for the Unity engine: the projector's settings; it projects nothing.
namespace UnityEngine
{
    public class Projector : Behaviour
    {
        public bool orthographic;
        public float orthographicSize;
        public float farClipPlane = 100;
        public float aspectRatio = 1;
        public Material material;
        public int ignoreLayers;
    }
}
