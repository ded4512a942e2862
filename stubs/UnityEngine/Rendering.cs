// Stand-in for Unity's rendering: plain records. Nothing is drawn; Blit and Dispatch record what
// they were asked to do.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class SpriteRenderer : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader here, while Unity's Shader.Find returns null for a shader it
        /// cannot find.
        /// </summary>
        public static Shader Find(string shaderName) => new Shader { name = shaderName };
    }

    public class Material : Object
    {
        public readonly Shader shader;
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public void SetFloat(string property, float value) => floats[property] = value;
        public float GetFloat(string property) => floats.TryGetValue(property, out float value) ? value : 0;
    }

    public class RenderTexture : Object
    {
        public readonly int width, height;
        public bool enableRandomWrite;
        // What was last drawn into this texture, and with which material (null for a plain copy).
        public RenderTexture drawnFrom;
        public Material drawnWith;

        /// <summary>
        /// The depth argument is ignored here; Unity keeps it as the texture's depth buffer bits.
        /// </summary>
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }

        public bool Create() => true;
        public void Release() => drawnFrom = null;
    }

    public static class Graphics
    {
        public static void Blit(RenderTexture source, RenderTexture dest) => Blit(source, dest, null);

        public static void Blit(RenderTexture source, RenderTexture dest, Material mat)
        {
            dest.drawnFrom = source;
            dest.drawnWith = mat;
        }
    }

    // A blank placeholder: no kernel code runs; Dispatch records the texture and the group counts.
    public class ComputeShader : Object
    {
        public RenderTexture dispatchedTexture;
        public int[] dispatchedGroups;
        readonly Dictionary<string, RenderTexture> textures = new Dictionary<string, RenderTexture>();

        /// <summary>
        /// Every name gives kernel 0 here; Unity looks the name up among the shader's kernels.
        /// </summary>
        public int FindKernel(string kernelName) => 0;
        public void SetTexture(int kernelIndex, string property, RenderTexture texture) => textures[property] = texture;

        public void Dispatch(int kernelIndex, int x, int y, int z)
        {
            dispatchedTexture = textures.GetValueOrDefault("Result");
            dispatchedGroups = new[] { x, y, z };
        }
    }

    public class Camera : MonoBehaviour
    {
        public float orthographicSize = 5;
        // The frame after the image effects; each effect draws into the next texture of the chain.
        public RenderTexture targetTexture;

        internal void Render()
        {
            RenderTexture source = new RenderTexture(Screen.width, Screen.height, 24);
            foreach (Component c in gameObject.components.ToArray())
            {
                if (c == this || !(c is MonoBehaviour b) || !b.enabled) continue;
                RenderTexture destination = new RenderTexture(Screen.width, Screen.height, 24);
                EngineHost.Send(c, "OnRenderImage", source, destination);
                if (destination.drawnFrom != null) source = destination;
            }
            targetTexture = source;
        }
    }
}

namespace UnityEngine.Video
{
    public class VideoClip : Object
    {
    }

    public class VideoPlayer : MonoBehaviour
    {
        public VideoClip clip;
        public RenderTexture targetTexture;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
    }
}

namespace UnityEngine.Rendering.PostProcessing
{
    public class PostProcessVolume : MonoBehaviour
    {
    }
}
