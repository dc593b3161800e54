// Stand-in for the Unity engine: the renderer a host adds to a GameObject.
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
    }
}
