// Stand-in for the Unity engine: a shader and the properties set on it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, object> properties;

        public Shader shader;
        public Color color;

        public Material(Shader shader)
        {
            this.shader = shader;
            properties = new Dictionary<string, object>();
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            color = source.color;
            properties = new Dictionary<string, object>(source.properties);
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public Texture GetTexture(string name)
        {
            properties.TryGetValue(name, out object value);
            return value as Texture;
        }

        public void SetTexture(string name, Texture value)
        {
            properties[name] = value;
        }

        public void SetFloat(string name, float value)
        {
            properties[name] = value;
        }

        public bool HasProperty(string name)
        {
            return properties.ContainsKey(name);
        }
    }
}
