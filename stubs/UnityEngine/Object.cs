// Stand-in for the Unity engine: UnityEngine.Object, the base of every engine object.
namespace UnityEngine
{
    public class Object
    {
        bool destroyed;

        public virtual string name { get; set; } = "";

        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is Component component)
                component.gameObject.components.Remove(component);
            else if (obj is GameObject gameObject)
                GameObject.scene.Remove(gameObject);
        }

        public static void DestroyImmediate(Object obj)
        {
            Destroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static implicit operator bool(Object exists)
        {
            return exists != null && !exists.destroyed;
        }
    }
}
