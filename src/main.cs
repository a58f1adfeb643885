/*
 * Offers an on-screen tool that downloads an image from a typed URL and turns it into a normal map
 * with adjustable contrast and threshold. It can then save that map as a PNG. OnGUI drives the
 * flow. The Process button appears only once textureColor exists, and Save only once
 * generatedNormal exists. The tryDownload and tryProcess flags stop a second run of each coroutine
 * from starting while one is active.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class main : MonoBehaviour {
	
	public Texture2D textureColor;
	public Texture2D generatedNormal;
	
	internal string url;
	
	private bool tryDownload;
	private bool tryProcess;

	private float contrast;
	private float treshold;
	
	public main() {
		url =  "http://www.sample-images.example/wp-content/uploads/sample_image.jpg";
		contrast = 4.0f;
	}
	
	public virtual IEnumerator TryDownload () {
		tryDownload = true;
		WWW www = new WWW(url);
		yield return www;
		
		// The texture is taken only when there is no error and a texture is present. The flag is
		// cleared either way.
		if(string.IsNullOrEmpty(www.error) && www.texture){
			textureColor = new Texture2D(512,512);
			textureColor = www.texture;
			tryDownload = false;
		}
		else tryDownload = false;
		
	}
	
	public virtual IEnumerator TryProcess () {
		tryProcess = true;
		generatedNormal = GrayScaleToNormalMap.CreateDOT3(textureColor, contrast, treshold);
		// Holds the flag until the end of the frame.
		yield return new WaitForEndOfFrame();
		tryProcess = false;
	}
	
	public virtual void TrySave () {
		var bytes = generatedNormal.EncodeToPNG();
		// Writes NormalMap.png one folder above the data folder, replacing any earlier file.
		System.IO.File.WriteAllBytes(UnityEngine.Application.dataPath + "/../NormalMap.png", bytes);
	}
	
	
	public virtual void OnGUI () {
		//Label
		GUI.Label(new Rect(0,0,100,30),"Type Image URL " );
		GUI.Label(new Rect(0,40,100,30),"Contrast [" + contrast.ToString("f2") + "]" );
		GUI.Label(new Rect(0,80,100,30),"Treshold [" + treshold.ToString("f2") + "]" );
		
		//textfield
		url=GUI.TextField(new Rect(100, 0, Screen.width - 110, 30), url);
		
		//sliders
		contrast = GUI.HorizontalSlider(new Rect(115,45,400,30),contrast,-100f,100f);
		// Contrast ranges from -100 to 100 and the threshold from 0 to 1.
		treshold = GUI.HorizontalSlider(new Rect(115,85,400,30),treshold,0,1f);
		
		//button
		if(url != string.Empty && GUI.Button( new Rect(Screen.width/4,125 + Screen.width/2,100,30),"Download" ) && !tryDownload) StartCoroutine(TryDownload());
		
		if(textureColor && GUI.Button( new Rect(Screen.width/2 + Screen.width/4,125 + Screen.width/2,100,30),"Process" ) && !tryProcess) StartCoroutine(TryProcess());
		
		if(generatedNormal && GUI.Button( new Rect(Screen.width/2 + Screen.width/4 + 105,125 + Screen.width/2,100,30),"Save" ) && !tryProcess) TrySave();		

		
		
		//texture made visible
		GUI.Box(new Rect(0,120,Screen.width/2,Screen.width/2),textureColor);
		GUI.Box(new Rect(Screen.width/2,120,Screen.width/2,Screen.width/2),generatedNormal);		
		
	}
}
