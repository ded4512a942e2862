using UnityEngine;

public class ShaderToTexture : MonoBehaviour
{
    public ComputeShader shader;
    public RenderTexture tex;

    // Start is called before the first frame update
    void Start()
    {
        RunShader();
    }

    private void RunShader()
    {
        int kernelHandle = shader.FindKernel("CSMain");
        tex = new RenderTexture(256, 256, 24);
        tex.enableRandomWrite = true;
        tex.Create();

        shader.SetTexture(kernelHandle, "Result", tex);
        // With 8x8 threads per group, 256 / 8 = 32 groups per axis cover the whole 256x256
        // texture.
        shader.Dispatch(kernelHandle, 256 / 8, 256 / 8, 1);
    }

    void OnDestroy()
    {
        tex.Release();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
