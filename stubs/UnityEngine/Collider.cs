// Stand-in for the Unity engine: the collider of a primitive; nothing collides.
namespace UnityEngine
{
    public class Collider : Component
    {
    }
}
