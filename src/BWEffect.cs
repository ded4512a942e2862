/*
 * Post-processes the camera image by blitting it through a material built from a hidden shader,
 * passing intensity in as the blend amount.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BWEffect : MonoBehaviour
{
	public float intensity;
	private Material material;
	
	// Called when start
	void Awake ()
	{
		material = new Material( Shader.Find("Hidden/BWDiffuse") );
	}

	void OnDestroy ()
	{
		DestroyImmediate(material);
	}

	// Called by camera to apply image effect
	void OnRenderImage (RenderTexture source, RenderTexture destination)
	{
		// Zero intensity copies the frame straight through and skips the material.
		if(intensity == 0 ) {
			Graphics.Blit(source, destination);
			return;
		}
	
		material.SetFloat("_bwBlend", intensity);
		Graphics.Blit (source, destination, material);			
	}
}
