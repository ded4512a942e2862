using UnityEngine;

[ExecuteInEditMode]
public class ShaderEffect_BleedingColors : MonoBehaviour
{
	public float intensity = 3;
	public float shift = 0.5f;

	private Material material; 

	// Creates a private material used to the effect
	void Awake ()
	{
		material = new Material( Shader.Find("Hidden/BleedingColors") );
	}

	void OnDestroy ()
	{
		DestroyImmediate(material);
	}

	// Postprocess the image
	void OnRenderImage (RenderTexture source, RenderTexture destination)
	{
		// set Material vals
		material.SetFloat("_Intensity", intensity);
		// Both values are pushed every frame, so inspector edits apply immediately; shift reaches
		// the shader as _ValueX.
		material.SetFloat("_ValueX", shift);

		// Blit
		Graphics.Blit (source, destination, material);			
	}
}
