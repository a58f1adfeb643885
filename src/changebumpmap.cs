/*
 * When bumpy is set, builds a normal map from the object's main texture at start and assigns it as
 * the bump map. When tiling is set, applies one scale to both textures every frame.
 */
using UnityEngine;

[System.Serializable]
public class changebumpmap : MonoBehaviour {
	public Texture2D bumpMap; 
	public Texture2D generatedNormal;
	
	private float contrast;
	/// <summary>
	/// Nothing here assigns this, so it stays at 0.
	/// </summary>
	private float treshold;
	
	public float scaleX;
	public float scaleY;
	
	public bool bumpy;
	public bool tiling;
	
	public changebumpmap() {
		contrast = 4.0f;
	}
	
	public virtual void Start () {
    	// The material's main texture must be a Texture2D for this cast.
    	bumpMap = (Texture2D)this.transform.gameObject.renderer.material.mainTexture; 
    	if(bumpy){
    		generatedNormal = GrayScaleToNormalMap.CreateDOT3(bumpMap, contrast,treshold);
	    	this.renderer.material.SetTexture("_BumpMap", generatedNormal); 
		}
	}
	
	public virtual void Update () {
		if(tiling){
	    	this.renderer.material.SetTextureScale ("_MainTex", new Vector2(scaleX, scaleY));
	    	// Using the same scale keeps the bump detail lined up with the color texture.
	    	this.renderer.material.SetTextureScale ("_BumpMap", new Vector2(scaleX, scaleY));
		}
	}
}
