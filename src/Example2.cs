/*
 * Loads an .obj file named in PlayerPrefs and turns each part that reads successfully into a
 * textured mesh object under a new parent tagged "Parent". Start loads the file as a coroutine
 * when the scene is not marked new. Rebuild and ImportOBJ instead read the file by spinning until
 * the request finishes. Each part gets its own copy of the background texture, scaled down to
 * MaxSize, and a statusholder wired with this component's GUI assets. The parent is then handed to
 * the PaintVertices and Export components on Startimport. ImportOBJ also runs a place-and-scale
 * step: once stays true from the importing press until release, and single-touch drags resize the
 * parent meanwhile.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class Example2 : MonoBehaviour {
	
	public string objFileName = "";
	public Material defaultMaterial;
	public GameObject loadingText;
	/// <summary>
	/// Parent transform that new parts are attached to; each load points it at the parent it
	/// creates.
	/// </summary>
	public Transform Target;
	/// <summary>
	/// Object whose PaintVertices and Export components receive each loaded model; it is also given
	/// to every part's statusholder as cam.
	/// </summary>
	public GameObject Startimport;
	
	public Texture2D UndoButton;
	public Texture2D RedoButton;
	public Texture2D background;
	public Texture2D saveicon;
	
	/// <summary>
	/// Largest texture side kept; reread from the MaxTexSize preference at the start of each load.
	/// </summary>
	public int MaxSize;
	public GUISkin StatusGuiSkin;
	/// <summary>
	/// Running sum of the parts' bounds sizes on y and z, with x unused; ImportOBJ divides 100 by y
	/// + z to set the drag scaling speed.
	/// </summary>
	public Vector3 bountdistance;
	
	public Texture2D minus;
	public Texture2D plus;
	
	/////////////
	
	public bool once;
	public bool load;
	/// <summary>
	/// Last touch read by ImportOBJ while an imported model is being scaled.
	/// </summary>
	public Touch touch;
	
	private string inpath;
	
	  /// <summary>
	  /// Parent of the model being placed by ImportOBJ; set at import and cleared to null when
	  /// placement ends.
	  /// </summary>
	  public GameObject clone;
	  
  	 /// <summary>
  	 /// Yielding the request lets frames continue while the file loads, and the progress dialog is
  	 /// hidden on both the error exit and the success exit.
  	 /// </summary>
  	 IEnumerator Start () {
  	 	
  	 	MaxSize = PlayerPrefs.GetInt("MaxTexSize");
  	 	
  	 	// PlayerPrefs.GetInt returns 0 for a key that was never set, so a missing NewScene key
  	 	// also leads to a load.
  	 	if(PlayerPrefs.GetInt("NewScene") == 0){
  	 	
  	 	inpath = PlayerPrefs.GetString("DirPath");
  	 	
  	 	
  	 	objFileName = "file://" + PlayerPrefs.GetString("GameObj");
  	 	
  	 	
			loadingText.active = true;
			
			EtceteraAndroid.showProgressDialog("Loading", "Please Wait...");
			loadingText.guiText.material.color = Color.red;
			loadingText.guiText.text = "Loading...";

			WWW www = new WWW(objFileName);
			yield return www;
			
	    	if (!string.IsNullOrEmpty(www.error))
			{
				print("Error reading .obj file:\n" + www.error);
				loadingText.active = false;
				EtceteraAndroid.hideProgressDialog();
				yield break;
			}

			GameObject player = null;
			player = new GameObject("Parent");
			player.transform.position = Vector3.zero;
			player.transform.rotation = Quaternion.identity;
			player.tag = "Parent";
			Target = player.transform;
			// Only y and z are reset because only those two are summed below.
			bountdistance.z = 0;
			bountdistance.y = 0;
			
			// Works on a copy so the background asset keeps its size; only the width is checked,
			// and a copy 2048 wide with MaxSize 1024 is resampled to 1024 by 1024 whatever its
			// height.
			Texture2D newbackgroundsize = (Texture2D)Object.Instantiate(background);
			newbackgroundsize.name= newbackgroundsize.name.Replace("(Clone)", "");
			if(newbackgroundsize.width>MaxSize)TextureScale.Bilinear (newbackgroundsize, MaxSize, MaxSize);
			
			// Each result is one part of the file; a failed part is logged and skipped, so the
			// parts after it still load.
			Result[] results = ObjReader.use.ReadFile(www.text);
			foreach(Result result in results)
			{
				if (result.succeeded)
				{
					if(result.warnMessage != string.Empty)
						print(result.warnMessage);
					
					GameObject newObject;
					// An empty part name yields the object name "Obj-".
					if (result.objName != string.Empty)
						newObject = new GameObject(result.objName,typeof(MeshRenderer),typeof(MeshFilter));
					else
						newObject = new GameObject("Obj-" + result.objName,typeof(MeshRenderer),typeof(MeshFilter));
					
					// Each part gets a further copy of the scaled texture, so no two parts share
					// one texture object.
					newObject.renderer.material.mainTexture = (Texture2D)Object.Instantiate(newbackgroundsize);
					
					(newObject.GetComponent(typeof(MeshFilter)) as MeshFilter).mesh = result.objMesh;
					(newObject.GetComponent(typeof(MeshFilter)) as MeshFilter).mesh.RecalculateNormals();
					(newObject.GetComponent(typeof(MeshFilter)) as MeshFilter).mesh.RecalculateBounds();
					// These sums use the bounds recalculated just above.
					bountdistance.z += (newObject.GetComponent(typeof(MeshFilter)) as MeshFilter).mesh.bounds.size.z;
					bountdistance.y += (newObject.GetComponent(typeof(MeshFilter)) as MeshFilter).mesh.bounds.size.y;
					
					// Added after the mesh is set, so the collider takes that mesh's shape.
					newObject.AddComponent(typeof(MeshCollider));

					newObject.AddComponent(typeof(statusholder));
					(newObject.GetComponent(typeof(statusholder)) as statusholder).cam = Startimport;
					(newObject.GetComponent(typeof(statusholder)) as statusholder).UndoButton = UndoButton;
					(newObject.GetComponent(typeof(statusholder)) as statusholder).RedoButton = RedoButton;
					(newObject.GetComponent(typeof(statusholder)) as statusholder).SaveIcon = saveicon;
					(newObject.GetComponent(typeof(statusholder)) as statusholder).StatusGuiSkin = StatusGuiSkin;
					(newObject.GetComponent(typeof(statusholder)) as statusholder).minus = minus;
					(newObject.GetComponent(typeof(statusholder)) as statusholder).plus = plus;
					
					// Every part sits at the parent's origin, so the file's own vertex positions
					// stay relative to the parent.
					newObject.transform.parent = Target;
					newObject.transform.localPosition = Vector3.zero;
				}
				else
				{
					print(result.errorMessage);
				}
			}
			
			// The text has already been parsed, so the request can be released.
			www.Dispose();
			
			// A file with no part read leaves the empty parent and no model to edit.
			if (player.transform.childCount > 0) {
			(Startimport.gameObject.GetComponent(typeof(PaintVertices)) as PaintVertices).plane = player.transform.GetChild(0).gameObject;
			player.name = player.transform.GetChild(0).gameObject.name;
			(Startimport.gameObject.GetComponent(typeof(Export)) as Export).mesh1 = player;
			(Startimport.gameObject.GetComponent(typeof(PaintVertices)) as PaintVertices).ResetGameObject(player);
			}

			loadingText.active = false;
			EtceteraAndroid.hideProgressDialog();
			
		 }
	}
	
	/// <summary>
	/// Reloads the same file with no progress dialog and leaves bountdistance untouched, then
	/// points PaintVertices and Export at the new parent.
	/// </summary>
	public void Rebuild(){
		
		MaxSize = PlayerPrefs.GetInt("MaxTexSize");
  	 	
		objFileName = "file://" + PlayerPrefs.GetString("GameObj");
		
		loadingText.active = true;		
		loadingText.guiText.material.color = Color.red;
		loadingText.guiText.text = "Rebuilding...";
				
		WWW www = new WWW(objFileName);
		// Spins until the request completes, so the whole read runs inside this one call and the
		// frame does not advance meanwhile.
		while (!www.isDone) {}

	    	if (!string.IsNullOrEmpty(www.error))
			{
				print("Error reading .obj file:\n" + www.error);
			}else{

			GameObject player = null;
			player = new GameObject("Parent");
			player.transform.position = Vector3.zero;
			player.transform.rotation = Quaternion.identity;
			player.tag = "Parent";
			Target = player.transform;
			
			Texture2D newbackgroundsize = (Texture2D)Object.Instantiate(background);
			newbackgroundsize.name= newbackgroundsize.name.Replace("(Clone)", "");
			if(newbackgroundsize.width>MaxSize)TextureScale.Bilinear (newbackgroundsize, MaxSize, MaxSize);
			
			Result[] results = ObjReader.use.ReadFile(www.text);
			foreach(Result result in results)
			{
				if (result.succeeded)
				{
					if(result.warnMessage != string.Empty)
						print(result.warnMessage);
					
					GameObject newObject;
					if (result.objName != string.Empty)
						newObject = new GameObject(result.objName,typeof(MeshRenderer),typeof(MeshFilter));
					else
						newObject = new GameObject("Obj-" + result.objName,typeof(MeshRenderer),typeof(MeshFilter));
					
					// Reading material after assigning defaultMaterial gives this renderer its own
					// instance, so setting the texture leaves the shared material asset unchanged.
					newObject.renderer.material = defaultMaterial;
					newObject.renderer.material.mainTexture = (Texture2D)Object.Instantiate(newbackgroundsize);
					
					(newObject.GetComponent(typeof(MeshFilter)) as MeshFilter).mesh = result.objMesh;
					(newObject.GetComponent(typeof(MeshFilter)) as MeshFilter).mesh.RecalculateNormals();
					(newObject.GetComponent(typeof(MeshFilter)) as MeshFilter).mesh.RecalculateBounds();
					
					newObject.AddComponent(typeof(MeshCollider));

					newObject.AddComponent(typeof(statusholder));
					(newObject.GetComponent(typeof(statusholder)) as statusholder).cam = Startimport;
					(newObject.GetComponent(typeof(statusholder)) as statusholder).UndoButton = UndoButton;
					(newObject.GetComponent(typeof(statusholder)) as statusholder).RedoButton = RedoButton;
					(newObject.GetComponent(typeof(statusholder)) as statusholder).SaveIcon = saveicon;
					(newObject.GetComponent(typeof(statusholder)) as statusholder).StatusGuiSkin = StatusGuiSkin;
					(newObject.GetComponent(typeof(statusholder)) as statusholder).minus = minus;
					(newObject.GetComponent(typeof(statusholder)) as statusholder).plus = plus;
					
					newObject.transform.parent = Target;
					newObject.transform.localPosition = Vector3.zero;
					
				}
				else
				{
					print(result.errorMessage);
				}
			}
			
			www.Dispose();
			
			(Startimport.gameObject.GetComponent(typeof(PaintVertices)) as PaintVertices).newbackgroundsize2 = newbackgroundsize;
			(Startimport.gameObject.GetComponent(typeof(PaintVertices)) as PaintVertices).plane = player.transform.GetChild(0).gameObject;
			player.name = player.transform.GetChild(0).gameObject.name;
			(Startimport.gameObject.GetComponent(typeof(Export)) as Export).mesh1 = player;
			
			loadingText.active = false;
		}
		
	}

	/// <summary>
	/// Acts on input state each time it is called: a press with no import pending loads the model,
	/// the release after it ends placement, and while once is true a single-finger drag scales the
	/// parent.
	/// </summary>
	public void ImportOBJ () {
		
			MaxSize = PlayerPrefs.GetInt("MaxTexSize");
		
			if (Input.GetMouseButtonDown(0)&& !once) {

			objFileName = "file://" + PlayerPrefs.GetString("GameObj");
			
			loadingText.active = true;
			loadingText.guiText.material.color = Color.red;
			loadingText.guiText.text = "Importing...";
			
			EtceteraAndroid.showProgressDialog("Importing", "Please Wait...");
			
   	  		WWW www = new WWW(objFileName);
			while (!www.isDone) {}

	    	if (!string.IsNullOrEmpty(www.error))
			{
				loadingText.guiText.text = "Error reading .obj file:\n" + www.error;
				EtceteraAndroid.hideProgressDialog();
			}else{
			
			// The parent is kept in clone so the release and drag branches can move and scale it
			// after this call returns.
			clone = new GameObject("Parent");
			clone.transform.position = Vector3.zero;
			clone.transform.rotation = Quaternion.identity;
			clone.tag = "Parent";
			bountdistance.z = 0;
			bountdistance.y = 0;
			Target = clone.transform;

			Texture2D newbackgroundsize = (Texture2D)Object.Instantiate(background);
			newbackgroundsize.name= newbackgroundsize.name.Replace("(Clone)", "");
			if(newbackgroundsize.width>MaxSize)TextureScale.Bilinear (newbackgroundsize, MaxSize, MaxSize);
			Result[] results = ObjReader.use.ReadFile(www.text);
			foreach(Result result in results)
			{
				if (result.succeeded)
				{
					if(result.warnMessage != string.Empty)
						print(result.warnMessage);
					
					GameObject newObject;
					if (result.objName != string.Empty)
						newObject = new GameObject(result.objName,typeof(MeshRenderer),typeof(MeshFilter));
					else
						newObject = new GameObject("Obj-" + result.objName,typeof(MeshRenderer),typeof(MeshFilter));
					
					newObject.renderer.material = defaultMaterial;
					newObject.renderer.material.mainTexture = (Texture2D)Object.Instantiate(newbackgroundsize);
  					(newObject.GetComponent(typeof(MeshFilter)) as MeshFilter).mesh = result.objMesh;
					// No collider is added here; the release branch adds one to every part after
					// the model has been sized.
					newObject.AddComponent(typeof(statusholder));
					(newObject.GetComponent(typeof(statusholder)) as statusholder).cam = Startimport;
					(newObject.GetComponent(typeof(statusholder)) as statusholder).UndoButton = UndoButton;
					(newObject.GetComponent(typeof(statusholder)) as statusholder).RedoButton = RedoButton;
					(newObject.GetComponent(typeof(statusholder)) as statusholder).SaveIcon = saveicon;
					(newObject.GetComponent(typeof(statusholder)) as statusholder).StatusGuiSkin = StatusGuiSkin;
					(newObject.GetComponent(typeof(statusholder)) as statusholder).minus = minus;
					(newObject.GetComponent(typeof(statusholder)) as statusholder).plus = plus;
																		
					newObject.transform.parent = Target;
					newObject.transform.localPosition = Vector3.zero;
					
					// These sums use each mesh's bounds as read, since this path does not
					// recalculate normals or bounds.
					bountdistance.z+=(newObject.GetComponent(typeof(MeshFilter)) as MeshFilter).mesh.bounds.size.z;
					bountdistance.y+=(newObject.GetComponent(typeof(MeshFilter)) as MeshFilter).mesh.bounds.size.y;
					
				}
				else
				{
					print(result.errorMessage);
				}
			}
			www.Dispose();
			
			(Startimport.gameObject.GetComponent(typeof(PaintVertices)) as PaintVertices).newbackgroundsize2 = newbackgroundsize;
			// The parent takes the first part's name; with no part read it stays "Parent".
			if (clone.transform.childCount > 0) clone.name = clone.transform.GetChild(0).gameObject.name; 
			// The model starts at PaintVertices' PPtransform position at one thousandth scale and
			// grows from there by dragging.
			clone.transform.position = (Startimport.gameObject.GetComponent(typeof(PaintVertices)) as PaintVertices).PPtransform.position;
			clone.transform.localScale = new Vector3 (1.0f,1.0f,1.0f)*0.001f;
			
			loadingText.active = false;
			EtceteraAndroid.hideProgressDialog();

			(Startimport.gameObject.GetComponent(typeof(Export)) as Export).Fixedtime=Time.time;
			(Startimport.gameObject.GetComponent(typeof(Export)) as Export).Note("Drag Up/Down to Scale Object");
			
			load = false;
			
			// Setting once lets the release and touch branches act on clone, and further presses
			// are ignored until it is cleared.
			once = true;
			
			}
		}
		
			// Checked before the touch branch, so on a call where the button is released this
			// branch clears once and the touch branch is skipped.
			if (Input.GetMouseButtonUp(0) && once) {
			
			for (int i = 0; i < clone.transform.childCount; i++) 
				clone.transform.GetChild(i).gameObject.AddComponent(typeof(MeshCollider));
			
			(Startimport.gameObject.GetComponent(typeof(PaintVertices)) as PaintVertices).plane = clone.transform.GetChild(0).gameObject;
			clone = null;
			
			(Startimport.gameObject.GetComponent(typeof(Export)) as Export).toggleCreateSphere = false;
			(Startimport.gameObject.GetComponent(typeof(Export)) as Export).toggleCreateBox = false;

			once = false;
		}
		
		
		// Only a single touch scales; two or more fingers leave the model as it is.
		if(once && Input.touchCount == 1){
		
		touch = Input.touches[0]; 
					
		// A new touch moves the model back to PPtransform's position and shows the hint again.
		if (touch.phase == TouchPhase.Began ) {
			
			(Startimport.gameObject.GetComponent(typeof(Export)) as Export).Fixedtime=Time.time;
			(Startimport.gameObject.GetComponent(typeof(Export)) as Export).Note("Drag Up/Down to Scale Object");
			
			clone.transform.position = (Startimport.gameObject.GetComponent(typeof(PaintVertices)) as PaintVertices).PPtransform.position;
			}
		
		
        	// A cancelled touch returns here, leaving clone and once set.
        	if(  touch.phase == TouchPhase.Canceled ) {
			return;
			}
			
        	// An upward drag grows and a downward drag shrinks each axis by 0.001 × cameradist ×
        	// 12 × 100 / (z + y) × deltaTime; with cameradist 10, z + y = 50 and deltaTime 0.02
        	// that is 0.0048. Larger models step more slowly, and shrinking applies only while the
        	// x scale is above 0.001.
        	if(  touch.phase == TouchPhase.Moved ) {
			
			if(touch.deltaPosition.y>0) clone.transform.localScale += new Vector3( 1.0f, 1.0f, 1.0f)*0.001f*(Startimport.gameObject.GetComponent(typeof(PaintVertices)) as PaintVertices).cameradist*12.0f*(100/(bountdistance.z+bountdistance.y))*Time.deltaTime;
			if(touch.deltaPosition.y<0) if(clone.transform.localScale.x>0.001f) clone.transform.localScale -= new Vector3 (1.0f,1.0f,1.0f)*0.001f*(Startimport.gameObject.GetComponent(typeof(PaintVertices)) as PaintVertices).cameradist*12.0f*(100/(bountdistance.z+bountdistance.y))*Time.deltaTime;
			}
			
			// Ending the touch finishes placement like a mouse release, but adds no colliders and
			// leaves PaintVertices' plane unchanged.
			if(  touch.phase == TouchPhase.Ended ) {
			
			(Startimport.gameObject.GetComponent(typeof(Export)) as Export).toggleCreateSphere = false;
			(Startimport.gameObject.GetComponent(typeof(Export)) as Export).toggleCreateBox = false;

			clone = null;			
			once = false;
			
			}	
		}
	}
}
