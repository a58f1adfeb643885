/*
 * Draws two immediate-mode GUI windows for the painting tool and writes textures and screenshots
 * to disk as PNG files. The window functions read and change fields shared with the PaintVertices
 * component on the same GameObject. Each of them sets its ignoringRaycast flag while it draws.
 * backuptex re-encodes mesh1's main texture and saves it under path. The two coroutines wait,
 * capture the finished frame, and either keep the image in onlinetex or write it to the folder
 * stored in PlayerPrefs.
 */
using System.Collections;
using System.IO;
using UnityEngine;

public partial class Export : MonoBehaviour{
	
	public void DoWindowColorTexture (int windowID){
		 GetComponent<PaintVertices>().ignoringRaycast = true;
		
		
		
		// Every rect is written in design units and scaled by the screen size over
		// Screenwidthsize/Screenheightsize, using integer math. For example, x 10 with a width of
		// 1600 against 800 becomes 20.
		GUI.Label(new Rect(Screen.width * 10 / Screenwidthsize,Screen.height * 20 / Screenheightsize, Screen.width * 90 / Screenwidthsize,Screen.height * 20 / Screenheightsize),  GetComponent<PaintVertices>().plane.name);
		GUI.Label(new Rect(Screen.width * 10 / Screenwidthsize,Screen.height * 50 / Screenheightsize, Screen.width * 50 / Screenwidthsize,Screen.height * 20 / Screenheightsize),  "Texture");
		 // Flips toggleObj2 and clears toggleObj, so only one of these panels is open at a time.
		 if(GUI.Button(new Rect(Screen.width * 10/ Screenwidthsize, Screen.height * 70 / Screenheightsize , Screen.width * 80 / Screenwidthsize, Screen.height * 80 / Screenheightsize), objtexture )){
					toggleObj2 = !toggleObj2;
					toggleObj = false;
		 }
		GUI.Label(new Rect(Screen.width * 10 / Screenwidthsize,Screen.height * 160 / Screenheightsize, Screen.width * 50 / Screenwidthsize,Screen.height * 20 / Screenheightsize), "Color");
			// Tints the colour button with the current hsb colour, with alpha forced to 1 so the
			// swatch is drawn opaque.
			GUI.contentColor = hsb.ToColor();
		Color contentColor = GUI.contentColor;
		contentColor.a=1;
		GUI.contentColor=contentColor;
		if(GUI.Button(new Rect(Screen.width * 10/ Screenwidthsize, Screen.height * 180 / Screenheightsize , Screen.width * 80 / Screenwidthsize, Screen.height * 80 / Screenheightsize), Colorpaint )){
					GetComponent<PaintVertices>().applycolor();
					toggleObj = false;
		 }
			// Reset so that later controls are not tinted.
			GUI.contentColor = Color.white;
		
		
		
	}
	public void DoWindowListObjects (int windowID){
		toggleObjLock = GUI.Toggle (new Rect(PopSettingsWindowMed.x*0.75f ,PopSettingsWindowMed.y* 0.7f, PopSettingsWindowMed.x * 0.2f, PopSettingsWindowMed.y *0.2f), toggleObjLock, lockcubeicon);
		
		// The list is rebuilt from every GameObject in the scene on each GUI call.
		var  cubes = FindObjectsOfType(typeof(GameObject)) as GameObject[];

		var  numberOfRows = cubes.Length;
			
		rowSize.x =PopSettingsWindowMed.x * 0.7f;
		rowSize.y =PopSettingsWindowMed.y *0.2f;
		
		Rect windowRect = new Rect(PopSettingsWindowMed.x * 0.1f ,PopSettingsWindowMed.y* 0.1f, PopSettingsWindowMed.x * 0.8f, PopSettingsWindowMed.y * 0.6f);
		
		// Content height counts one row for every GameObject found, not only the rows drawn.
		Rect totalRect = new Rect(0,0,rowSize.x, numberOfRows * rowSize.y);
		
		
		scrollPosition = GUI.BeginScrollView (windowRect, scrollPosition, totalRect, false, false);
		 GetComponent<PaintVertices>().ignoringRaycast = true;
		Rect rowRect = new Rect(0,0,rowSize.x, rowSize.y);
		
	 // Only objects with at least one child and a tag of "Parent" or "build" get a row, and
	 // rowRect moves down only for these.
	 for (var i=0; i < cubes.Length; i++)
         if(cubes[i].transform.childCount>0)
         if(cubes[i].tag == "Parent"||cubes[i].tag=="build")
				{
				
					 // Rows outside the visible scroll range get no button but still advance
					 // rowRect, so the visible rows stay in their places.
					 if((rowRect.yMax < scrollPosition.y) || (rowRect.yMin > (scrollPosition.y + windowRect.height))) {}
					
			
			 else	if(GUI.Button(rowRect, cubes[i].name))
			
                    {
					// When unlocked, the object is reset. When locked, its first child becomes the
					// paint plane. In both cases the list closes and raycasts are enabled again.
					if(!toggleObjLock)
					{
						GetComponent<PaintVertices>().ResetGameObject(cubes[i]);
						toggleResetOBJ = false;
					}

					if(toggleObjLock)
                   		GetComponent<PaintVertices>().plane =cubes[i].transform.GetChild(0).gameObject;
                    
					toggleGameObjectList=!toggleGameObjectList;
					GetComponent<PaintVertices>().ignoringRaycast = false;
                    }	
					rowRect.y += rowSize.y;
				}
		GUI.EndScrollView();
	}
	
	//save texture to harddrive 
	public void backuptex(string objname,string tname,int counter){
			if(!System.IO.Directory.Exists(path)){
				System.IO.Directory.CreateDirectory(path);
				}
				
			// If creating the folder did not produce it, the save is abandoned.
			if(!System.IO.Directory.Exists(path)){
				print("folder not found");
				return;
			}
			
				Texture2D origTex=  (Texture2D)Texture2D.Instantiate(mesh1.renderer.material.mainTexture);
			// This replaces the tname argument with the name of this component's own texture.
			tname = transform.renderer.material.mainTexture.name;
			
			
			
			
			
			
			 var w = origTex.width;
				var h = origTex.height;

				  // Redrawing into RGB24 drops any alpha channel before PNG encoding.
				  var tex = new Texture2D(w, h, TextureFormat.RGB24, false);
				  var pixels = origTex.GetPixels(0, 0, origTex.width, origTex.height);
				  tex.SetPixels(0, 0, origTex.width, origTex.height, pixels, 0);
				  tex.Apply();
				var bytes = tex.EncodeToPNG();
				
				// The file name is concatenated directly onto path. For example, "Chair", "Wood"
				// and 3 give path + "Chair-Wood3.png".
				File.WriteAllBytes(path + objname + "-" + tname + counter + ".png", bytes);
			
				}
	
	
	
	public IEnumerator Screenshot() {
		doScreenShot = false;	
		if(plane.GetComponent<statusholder>())
		plane.GetComponent<statusholder>().Showmenu = false;
		loadingText.active= false;
		 Showmenu = false;
		GetComponent<PaintVertices>().PPtransform.localScale = new Vector3(0,0,0);
		
    // The two-second wait lets the hidden menus disappear first. WaitForEndOfFrame ensures
    // ReadPixels copies the fully rendered frame.
    yield return new WaitForSeconds (2);
     yield return new WaitForEndOfFrame();
     var width = Screen.width;
     var height = Screen.height;
     var tex = new Texture2D( width, height, TextureFormat.RGB24, false );
     // Read screen contents into the texture
     tex.ReadPixels( new Rect(0, 0, width, height), 0, 0 );
     tex.Apply();
	 // The capture is only kept in memory here.
	 onlinetex = tex;
	  
	 
	 yield return new WaitForSeconds (2);
	  Showmenu = true;
	  
	  	if(plane.GetComponent<statusholder>())
		plane.GetComponent<statusholder>().Showmenu = true;
		
	}
	
		 	public IEnumerator PromoScreenshot() {
     yield return new WaitForSeconds (2);
     yield return new WaitForEndOfFrame();
     var width = Screen.width;
     var height = Screen.height;
     var tex = new Texture2D( width, height, TextureFormat.RGB24, false );
     // Read screen contents into the texture
     tex.ReadPixels( new Rect(0, 0, width, height), 0, 0 );
     tex.Apply();
     var bytes = tex.EncodeToPNG();
	 // If the file already exists, piccount is raised once and the path is rebuilt a single time
	 // before writing.
	 var screenshotpath =  PlayerPrefs.GetString("Default")+"/"+"Screenshot"+plane.name+piccount+".png";
	 if(System.IO.File.Exists(screenshotpath)){
		 piccount ++;
		  screenshotpath =  PlayerPrefs.GetString("Default")+"/"+"Screenshot"+plane.name+piccount+".png";
		 
	 }
	 
      File.WriteAllBytes(screenshotpath, bytes);  yield return new WaitForSeconds (2);
	}
}
