// Stand-in for the Unity engine's Material and Shader (UnityEngine): a material keeps its shader,
// main texture and the colours set on it by property name. Shaders are shared assets found by name.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Shader shader { get; set; } = Shader.Find("Sprites/Default");
        public Texture mainTexture { get; set; }

        public void SetColor(string propertyName, Color color)
        {
            colors[propertyName] = color;
        }
    }

    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        // No shader list ships here, so every name is found: one shared Shader per name.
        public static Shader Find(string name)
        {
            Shader shader;
            if (!shaders.TryGetValue(name, out shader))
            {
                shader = new Shader();
                shader.name = name;
                shaders[name] = shader;
            }
            return shader;
        }
    }
}
