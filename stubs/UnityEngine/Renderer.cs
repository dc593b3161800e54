// Stand-in for the Unity engine: holds materials and bounds; it draws nothing.
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] shared = new Material[0];
        bool ownCopies;

        public Material sharedMaterial
        {
            get { return shared.Length > 0 ? shared[0] : null; }
            set { sharedMaterials = new[] { value }; }
        }

        public Material[] sharedMaterials
        {
            get { return shared; }
            set
            {
                shared = (Material[])value.Clone();
                ownCopies = false;
            }
        }

        public Material material
        {
            get { return materials[0]; }
        }

        public Material[] materials
        {
            get
            {
                if (!ownCopies)
                {
                    var copies = new Material[shared.Length];
                    for (int i = 0; i < shared.Length; i++)
                        copies[i] = new Material(shared[i]);
                    shared = copies;
                    ownCopies = true;
                }
                return shared;
            }
        }

        public Bounds bounds
        {
            get { return new Bounds(transform.position, transform.localScale); }
        }
    }
}
