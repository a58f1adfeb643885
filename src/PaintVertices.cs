/*
 * Lets the user load a starting model and then reshape or select parts of its mesh with the mouse.
 * Start waits for a texture request and then, when PlayerPrefs "NewScene" is nonzero, builds the
 * chosen startmesh and gives each child a material, its own texture copy, a MeshCollider and a
 * statusholder. The deform methods all act on the mesh of plane, the model's first child, and read
 * limits from its statusholder. DeformMesh pushes vertices near a point along their averaged
 * normal, DeformMesh2 drags the vertices held in holdv as the mouse moves, and DeformMeshTri adds
 * clicked triangles to the selection in holdv, triSubdivision and the statusholder, or removes
 * them. The falloff functions scale each vertex's movement by its distance from the brush centre.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

[System.Serializable]
public partial class PaintVertices : MonoBehaviour {
	
	public float radius = 0.1f;
	public float pull = 0;
	public GameObject loadingText;
	public float zDistance;
	public GUIText mpos;
	public Joystick moveJoystick;
	public Joystick ApplyButton;

	MeshFilter unappliedMesh;
	Vector3[] meshVertices;
	Mesh CurrentMesh;
	float progressSpeed = 1.0f;
	public FallOff fallOff = FallOff.Needle;
	public float xstrength, ystrength, zstrength;
	public Texture2D UndoButton;
	public Texture2D RedoButton;
	public Texture2D saveicon;
	public GUISkin SecondaryGuiSkin;
	public GUISkin StatusGuiSkin;
	public Vector3 RotateVelocity;
	public Vector3 MoveVelocity;
	public Vector3 MoveVertVelocity;
	public Transform RotateSlowdown;
	
	public Mesh holdmesh;
	public Vector3 holmeshpos;
	public Vector3 holmeshpos2;
	public float holdmeshpower; 
	public float holdmeshradius;
	
	private float xVelocity;
	private float yVelocity;
	private float zVelocity;
	
	public GameObject plane;
	public string maintexturepath;
	public GameObject spraytest;
	public Color[] TargetColor;
	public Texture2D spraytexture;
	public Texture2D texturepaint;
	public float newAlpha = 1;
	public Texture2D texture;
	
	public GUIText SrcWidth, TargetWidth;
	public Texture2D brushSize;
	
	public int maxcountallowed;
	
	public Material defaultMaterial2;
	
	public Texture2D background;
	public Vector3 ScaleObj;
	public Touch touch;
	public Vector3 holdpos = Vector3.zero;
	public Transform PPtransform;
	public Transform PPtransformSym;
	public Transform PPtransformHit;
	
	public Transform lockedposlocator,lockedpos2locator;
	public Mesh[] MeshList;
	public int meshcount;
	public RaycastHit  hit;

	public Texture2D[] texundo;
	public int texundocount;

	public Texture2D newbrushSize;
	public bool ignoringRaycast;
	
	public Mesh[,] MeshGrid;

	public int objcounter;
	
	public Texture2D[,] texcounter;

	public float opacity = 1f;
	
	public float polyspeed =100;
	
	/// <summary>
	/// FixedDivideTime is the time before which DeformMesh skips its triangle-size scan.
	/// </summary>
	public float FixedTime,FixedDivideTime;
	public GameObject sprayboard;

	public bool exitwindow,deletewindow;
	
	public GameObject[] startmesh;
	public GameObject[] basemesh;
	
	public bool symmetry;
	public bool deleted,deleted2,deleted3;
	
	public int MaxSize;
	
	public bool Istouch;
	
	public Texture2D newbackgroundsize2;

	public int testwidth;

	public string comparename;

	public Transform cubeobject;
	
	public Vector3 screenPoint;

	public Vector3 screenPoint2;

	public Vector3 offset;

	public Vector3 curScreenPoint;

	public Vector3 curPosition;
	
	public Vector3 offsetV;
	public Vector3 screenPointV;

	public Vector3 origin;

	public Vector3 targetpos;
	
	public int nearIndex;

	public Vector3 delpos;
	
	public RaycastHit hitsel;
	
	public Light preview;
	
	public int dragVert;
	/// <summary>
	/// dragVert is -1 when no vertex is held; dragging becomes true once DeformMesh2 finds a
	/// nearest vertex and is cleared when the button is released.
	/// </summary>
	public bool dragging = false;
	
	public bool dragging2 = false;

	public Vector3 vertPos;
	
	public GameObject[] handles;
	public GameObject[] handles2;
	public GameObject[] handlestri;
	
	public GameObject handleparent, handleparent2;
	
	public GameObject handle;

	public float xdirection = 0;
	public float ydirection = 0;
	public float zdirection = 0;
	
	/// <summary>
	/// monitor, monitorpull, monitorpower and monitordistance keep the falloff, radius, power and
	/// distance of the last vertex DeformMesh moved.
	/// </summary>
	public float monitor;

	public float monitorpull;
	public float monitorpower;
	public float monitordistance;
	
	public Vector3 lockedpos;
	public Vector3 lockedpos2;

	public bool dragged;

	public Texture2D baseColor1;

	public float dist;
	
	public float maxTriangleSize;
	
	public Vector2 start;

	public Vector2 SelectionCorner;
	
	public Vector2 center;
	
	public int handlecount;

	public bool onetime;
	public bool onetime2;
	public bool onetimeDrag;

	public Vector3 ViewPoint;
	public Vector3 vPt2;
	public int VID;
	
	public Mesh verthandle;
	
	public Texture2D minus;
	public Texture2D plus;
	
	public int Screenheightsize = 322;
	public int Screenwidthsize = 484;
	
	/// <summary>
	/// Holds start indices into the triangles array (multiples of 3) whose size exceeded plane's
	/// maxTriangleSize at the last scan.
	/// </summary>
	public List<int> markSubdivision = new List<int>();
	
	/// <summary>
	/// Holds 3 times the triangle index of each triangle added in DeformMeshTri, so entries are
	/// also triangles-array offsets.
	/// </summary>
	public List<int> triSubdivision = new List<int>();

	public Vector3 startpos;
	public Vector3 endpos;
	public Vector3 camview;
	public float bountdistance;

	/// <summary>
	/// Vertex indices being worked on: corners of selected triangles in DeformMeshTri, the dragged
	/// set in DeformMesh2, which clears it when the button is up.
	/// </summary>
	public List<int> holdv = new List<int>();
	public List<int> holdvC = new List<int>();
	public List<int> holdvSym = new List<int>();

	public Material lineMaterial;
	public float textureScale = 4f;

	private VectorLine selectionLine;
	private Vector2 originalPos;
	private Vector2 originalBttmPos;

	public Rect rect;
	public Ray[] ray2 = new Ray[4];
	public float startX, startY, endX, endY;
	public Vector3[] frustum;
	public GameObject rebuilder;
	public Material lineMaterialDot;
	public RuntimeManager runner;
	public MeshSelection meshsel;
	public DragSelection2 drager;
	public Texture2D selectionRect;
	public bool okrotate;
	public float cameradist = 1;
	/// <summary>
	/// Start declares a local variable of the same name, so it does not assign this field.
	/// </summary>
	public GameObject clone;
	public bool once;
	public RaycastHit[] hits;
	public GameObject hitter;
	public Vector3 startpos1;
	public Vector3 endpos1;
	public Vector3 moveresults = Vector3.zero;
	public float num;
	public float SecondScale;
	public float ThirdScale;
	public List<Vector3> adjacentVertices = new List<Vector3>();
	public bool onetimeC;
	public GameObject current;
	public GameObject cuttool;
	public GameObject cutter;
	public GameObject cloner;
	public GameObject testuv;

	// Use this for initialization
	public IEnumerator Start(){
		 
		selectionLine = new VectorLine("Selection", new Vector2[5], lineMaterialDot, 4.0f, LineType.Continuous);
		
		var url = "file://"+Application.dataPath+"/Textures/TX_CH_Main_Juliet_Cloth_D_Cos21.png";
		WWW dwww = new WWW (url);
		// Execution resumes here in a later frame, once the request finishes, so every line below
		// runs after that wait.
		yield return dwww;
		
		zDistance = 1; 
		
		GetComponent<Export>().Showmenu = true; //if creating new, turn this bool on, because this bool shut down the camera rotation

		// The NewScene value is used directly as the index into startmesh; 0 skips building a
		// model, but the arrays at the end are still allocated.
		if(PlayerPrefs.GetInt("NewScene")!=0){
		EtceteraAndroid.showProgressDialog("Loading", "Please Wait...");
			loadingText.active = true;
		loadingText.guiText.material.color = Color.red;
		loadingText.guiText.text = "Loading...";
		MaxSize = PlayerPrefs.GetInt("MaxTexSize");
		
		GameObject clone = (GameObject)Instantiate(startmesh[PlayerPrefs.GetInt("NewScene")], Vector3.zero, Quaternion.identity);
		
		clone.tag = "Parent";
		clone.transform.position = Vector3.zero;
		clone.transform.rotation = Quaternion.identity;
		
		// Dropping the "(Clone)" suffix keeps the object's name equal to the prefab's name.
		clone.name = clone.name.Replace("(Clone)", string.Empty);

		newbackgroundsize2 = (Texture2D)Instantiate(background);
		newbackgroundsize2.name = newbackgroundsize2.name.Replace("(Clone)", string.Empty);
		
		// Only the width is compared, and the scale target is always a MaxSize by MaxSize square
		// whatever the aspect ratio.
		if(newbackgroundsize2.width > MaxSize) TextureScale.Bilinear (newbackgroundsize2, MaxSize,MaxSize);
		
		// plane, the first child, is the object whose mesh, texture and statusholder all deform
		// methods use.
		plane = clone.transform.GetChild(0).gameObject;
		
		GetComponent<Export>().mesh1 = plane.transform.parent.gameObject;
		
		for( var j=0;j<clone.transform.childCount;j++){
			var newObject = clone.transform.GetChild(j).gameObject;
			
			newObject.renderer.material = defaultMaterial2;
			
			// Instantiate gives each child its own copy, so the children do not share one texture
			// object.
			newObject.renderer.material.mainTexture = (Texture2D)Instantiate(newbackgroundsize2);
			
			newObject.AddComponent<MeshCollider>();
			
			newObject.AddComponent<statusholder>();
			
			newObject.GetComponent<statusholder>().cam = this.transform.gameObject;
			newObject.GetComponent<statusholder>().UndoButton = UndoButton;
			newObject.GetComponent<statusholder>().RedoButton = RedoButton;
			newObject.GetComponent<statusholder>().SaveIcon = saveicon;
			newObject.GetComponent<statusholder>().StatusGuiSkin = StatusGuiSkin;
			newObject.GetComponent<statusholder>().minus = minus;
			newObject.GetComponent<statusholder>().plus = plus;
			newObject.transform.localPosition = Vector3.zero;

		    }
	
	loadingText.active = false;
	
	ResetGameObject( clone );
			EtceteraAndroid.hideProgressDialog();

		}
		
		// These arrays are created only after the wait above, so they are null until the texture
		// request completes.
		MeshGrid = new Mesh[99, 500];

		texundo = new Texture2D[10];

		texcounter = new Texture2D[99, 12];

		comparename = brushSize.name;
	 }

     /// <summary>
     /// Example: distance 0.05 with radius 0.1 gives 0.5; any distance at or beyond the radius
     /// gives 0.
     /// </summary>
     public static float LinearFalloff(float distance, float inRadius) {
           //Clamp so there is no negative falloff
           return Mathf.Clamp01(1.0f - distance/inRadius);
     }
    
    //Gaussian falloff: Returns falloff according to a gaussian curve
     public static float GaussFalloff(float distance, float inRadius) {
           // Example: at distance 0 this is 360^-0.01, about 0.943; at distance equal to the
           // radius it is about 0.0026.
           return Mathf.Clamp01(Mathf.Pow(360f, -Mathf.Pow(distance/inRadius, 2.5f) - 0.01f));
     }

//Needle falloff: Returns falloff according to a needle curve
//Fast rising, but not as fast as linear
      public float NeedleFalloff(float dist, float inRadius) {
            // Not clamped: distance 0.5r gives 0.75, r gives 0, and 2r gives -3, so callers must
            // keep the distance within the radius for a non-negative result.
            return -(dist * dist) / (inRadius * inRadius) + 1.0f;
      }
	 
	 /// <summary>
	 /// Pushes every vertex within inRadius of position (both in the mesh's local space) along one
	 /// shared direction, the falloff-weighted average normal of that area, scaled by the chosen
	 /// falloff and power.
	 /// </summary>
	 public void DeformMesh (Mesh mesh, Vector3 position, float power, float inRadius, float tritest) {

var count=0;	
	
	  var vertices = mesh.vertices;
	 
	 var uvs = mesh.uv;
	 
	 var normals = mesh.normals;
		
		var triangles = mesh.triangles;

		float sqrRadius = inRadius*inRadius;
		
		// On the null path FixedDivideTime is set to now, so the scan below is skipped for this
		// call.
		if(markSubdivision==null){
markSubdivision = new List<int>(); 
FixedDivideTime = Time.time;
}
else{markSubdivision.Clear();
}	
	    
        // The scan runs at most once every two seconds; since the list is cleared on each call,
        // markSubdivision is non-empty only on the call that scanned.
        if (!(Time.time <= FixedDivideTime)){    
		
		 for (int i = 0; i < triangles.Length-2; i += 3){
			
			if(! (triangleSize(vertices[triangles[i]], vertices[triangles[i+1]], vertices[triangles[i+2]]) <= plane.GetComponent<statusholder>().maxTriangleSize)) markSubdivision.Add(i);

		}

		FixedDivideTime= Time.time +2f;
		
		}
		
		 // outdir1 sums normals weighted by linear falloff and is normalized afterwards; if no
		 // vertex is in range it stays zero and nothing moves.
		 Vector3 outdir1 = Vector3.zero;
	 
	  for (var i1=0;i1<vertices.Length;i1++){

float magnitude1 = (vertices[i1] - position).sqrMagnitude;
if(magnitude1 > sqrRadius)
continue;

float distance1 = Mathf.Sqrt(magnitude1);
if(magnitude1 > sqrRadius)
continue;

float falloff1 = LinearFalloff(distance1, inRadius);
outdir1 += (falloff1 * normals[i1]);
}
outdir1 = outdir1.normalized;

// The texture is read only for its width and height in the UV formula.
Texture2D tex = (Texture2D)plane.transform.gameObject.renderer.material.mainTexture;
	
	 for (var i=0;i<vertices.Length;i++){

float magnitude = (vertices[i] - position).sqrMagnitude;
if(magnitude > sqrRadius)
continue;

float distance = Mathf.Sqrt(magnitude);
if(magnitude > sqrRadius)
continue;

float falloff;
	switch(fallOff){
		case FallOff.Gauss: falloff = GaussFalloff(distance, inRadius);break;
		case FallOff.Needle: falloff = NeedleFalloff(distance, inRadius);break;
		default: falloff = LinearFalloff(distance, inRadius);break;

	}
       // Example with Needle falloff: radius 0.1, distance 0.05 gives 0.75, and with power 0.2 the
       // vertex moves 0.15 along outdir1.
       vertices[i] += outdir1* falloff* power ;

		uvs[i] = new Vector2((vertices[i].x + vertices[i].z) / tex.width,(vertices[i].y + vertices[i].z) / tex.height) * power;
		
	   monitor = falloff;
	   monitorpull = inRadius;
	   monitorpower = power;
	   monitordistance = distance;
	  
	  }
	  
	  print("counts in radius:"+count);
	  
	  // Normals are recalculated only after the move, so outdir1 came from the pre-deformation
	  // normals.
	  mesh.vertices = vertices;
	 
	  mesh.RecalculateNormals();
	  mesh.RecalculateBounds();
	    
	 }

 public void DragSelectMesh2(){  
 
 if(ignoringRaycast) return;

    if (Input.GetMouseButtonDown(0)){ //for drag select

        // Input.mousePosition has its origin at the bottom left, so y is flipped to a top-left
        // origin before it is passed on.
        StartDrag(new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0));
    }
    else if (Input.GetMouseButton(0))
    {

       Dragging(new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0));

    }

}

/// <summary>
/// Drags the vertices in holdv each frame the left button is held, moving them by the mouse's
/// screen-space movement plus the area's average normal, scaled by falloff and a brush size that
/// grows with camera distance.
/// </summary>
public void DeformMesh2(){

if(ignoringRaycast) return;

	Mesh mesh = plane.transform.GetComponent<MeshFilter>().mesh;
	// The hit field's world point is converted into plane's local space so it can be compared with
	// mesh vertices.
	var pos = plane.transform.worldToLocalMatrix.MultiplyPoint3x4( this.hit.point );
	RaycastHit hitTest;
	
	var vertices = mesh.vertices;
	 
	 var normals = mesh.normals;
		
		cameradist = (transform.position - plane.transform.position).magnitude; //zooming support for adaptive size of brush

		// Example: camera 5 units away and radius 0.1 give 0.05; this value serves as the brush
		// radius below, and its square sqrRadius2 (0.0025) is the squared-distance cutoff.
		float sqrRadius = cameradist*radius*radius;
		var sqrRadius2 = sqrRadius * sqrRadius;

		// Example: cameradist 5, pull 2 and radius 0.1 give a movement scale of 1.0.
		float sqrRadius3 = cameradist*pull*radius; //Pull range for drag pulling support

		if(!Input.GetMouseButton(0)){
		
		if(onetime) onetime=false;
		holdv.Clear();

camview = Camera.main.WorldToScreenPoint(pos);

// Only camview.z is used, as the depth at which mouse positions are turned into world points.
startpos = endpos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y, camview.z));

		}

	var hitPos = pos;
	float distance2 = 0;
	var plndist = Vector3.zero;
	float dist = 0;
		
	 if( Input.GetMouseButton( 0 ) ){
	
	// The backup is taken on every frame the button is held, not only when the drag starts.
	plane.GetComponent<statusholder>().backupmesh();
    
    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
	
	// Once dragging is true this branch is skipped, so hitPos stays at pos, the local form of the
	// hit field, for the rest of the drag.
	if (Physics.Raycast(ray, out hitTest, Mathf.Infinity) && !dragging){ //for selection of mesh vertex

		hitPos = plane.transform.worldToLocalMatrix.MultiplyPoint3x4( hitTest.point );
		
		dragVert = NearestVert(hitPos, vertices); //only allow closest vertex to be deforming the mesh

startpos = endpos = hitPos;

// This overwrites the local hit point just assigned, so both ends start at the mouse's world
// position.
startpos = endpos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y, camview.z));

// onetime is only ever cleared in this method, so whether create runs again depends on code that
// sets it elsewhere.
if(dragVert > -1 && !onetime){

create(mesh,dragVert,sqrRadius,false); //create the vertex array

		dragging = !(dragVert == -1);
		}
		
		}
	
		if (dragging){
		
		endpos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y, camview.z));

			Vector3 avgnormal1 = Vector3.zero;
			for (var verty=0;verty<vertices.Length;verty++){

float magnitude2 = (vertices[verty] - hitPos).sqrMagnitude;
if(magnitude2 > sqrRadius2)
continue;

distance2 = Mathf.Sqrt(magnitude2);
if(magnitude2 > sqrRadius2)
continue;

float falloff2 = LinearFalloff(distance2, sqrRadius);
avgnormal1 += (falloff2 * normals[verty]);
}
avgnormal1 = avgnormal1.normalized;

			foreach(var v in holdv){ //deforming loop outwards from the selected point in radius, similar to ZSphere's dotted selected shapes

			float falloff;
			distance2 = Vector3.Distance(vertices[v], hitPos);
	
	switch(fallOff){
		case FallOff.Gauss: falloff = GaussFalloff(distance2, sqrRadius);break;
		case FallOff.Needle: falloff = NeedleFalloff(distance2, sqrRadius);break;
		default: falloff = LinearFalloff(distance2, sqrRadius);break;

	}

// Nothing moves on frames when the mouse has not moved since the last frame.
if(startpos != endpos){

	plndist = plane.transform.position-transform.position;
	
	dist = Vector3.Distance(plane.transform.position, transform.position);

	var pos3 = Camera.main.WorldToScreenPoint(plane.transform.InverseTransformPoint(endpos));
	var pos4 = Camera.main.WorldToScreenPoint(plane.transform.InverseTransformPoint(startpos));

		// Example: a 10-pixel horizontal screen move, falloff 0.5, scale 1.0 and deltaTime 0.016
		// give about 0.08 along x, plus the normal's share.
		vertices[v] +=  (avgnormal1 + (pos3 - pos4))*falloff * sqrRadius3 * Time.deltaTime;

}

						}
	  
	  print("distto"+plndist);
	  print("dist"+dist);
	  
	// Advancing startpos makes each frame's delta cover only the movement since the previous
	// frame.
	startpos = endpos;
	}

	} else {

	// Releasing the button ends the drag, so the next press picks a new nearest vertex.
	dragVert = -1;
	dragging = false;
	 
	  holdv.Clear();
	  }
	 
	  // The mesh is written back and recalculated on every call, including calls where no vertex
	  // moved.
	  mesh.normals = normals;
	  mesh.vertices = vertices;
	  mesh.RecalculateNormals();
	  mesh.RecalculateBounds();
	 
	 }

/// <summary>
/// Adds or removes the triangle under the mouse from the selection, depending on the Export
/// toggles, while the left button is held over a collider.
/// </summary>
public void DeformMeshTri(){

if(ignoringRaycast) return;

		Mesh mesh = plane.transform.GetComponent<MeshFilter>().mesh;
		
		var triangles = mesh.triangles;
	
	  RaycastHit hit;

	ray2[1] = Camera.main.ScreenPointToRay(Input.mousePosition);
	ray2[0] = Camera.main.ScreenPointToRay(Input.mousePosition);

	int triCount;
	int i = 0;
			
	 if( Input.GetMouseButton( 0 ) && Physics.Raycast(ray2[0], out hit, Mathf.Infinity)){
		
		// triCount is the offset of the triangle's first corner in the triangles array, for
		// example triangle 7 starts at 21.
		triCount = 3*hit.triangleIndex;

// A triangle already in tricount is not added again, which keeps tricount, holdv and
// UVEditorC.list free of duplicates from repeated frames.
if((GetComponent<Export>().toggleAddT) && !plane.GetComponent<statusholder>().tricount.Contains(hit.triangleIndex)){
		
if(!triSubdivision.Contains(3*hit.triangleIndex)) triSubdivision.Add(3*hit.triangleIndex);

// For an extruded plane no selection is recorded; existing triangle handles are cleared instead.
if(!plane.GetComponent<statusholder>().extruded){
		
			plane.GetComponent<statusholder>().tricount.Add(hit.triangleIndex);
			
			for(i=0;i<3;i++){
				
				if(!holdv.Contains(triangles[triCount+i])){ 
				UVEditorC.list.Add(triangles[triCount+i]);
				holdv.Add(triangles[triCount+i]);
				}
				
				}
			
			drawtriangle(hit.triangleIndex);
		
		} else {
		
		if(handlestri != null) cleartrihandles();

		}
		
		}
		
		// Removal runs in the same frame as adding, after it, whenever toggleRemT is set.
		if((GetComponent<Export>().toggleRemT)){
		
		if(plane.GetComponent<statusholder>().tricount.Contains(hit.triangleIndex)){
		
			if(triSubdivision.Contains(3*hit.triangleIndex)) triSubdivision.Remove(3*hit.triangleIndex);
		
			plane.GetComponent<statusholder>().tricount.Remove(hit.triangleIndex);
			
			// The lookup relies on an object in the scene being named with the triangle index.
			GameObject current = GameObject.Find(hit.triangleIndex.ToString());
			
			DestroyImmediate(current.gameObject);
			
		}
	
				// This runs whether or not the triangle was in tricount, dropping any of its
				// corners from holdv; List.Remove drops one occurrence per call, and the loop
				// bound shrinks as holdv does.
				for(i=0;i<3;i++) if(holdv.Contains(triangles[triCount+i])){
				for(var a=0;a<holdv.Count;a++){	 
				UVEditorC.list.Remove(triangles[triCount+i]);
				holdv.Remove(triangles[triCount+i]);	
				}
				
				// The UV editor list is rebuilt as a copy of holdv, so the two match after any
				// removal.
				UVEditorC.list = new List<int>(holdv);
				
				}
				
			}
		
	}
 }
}
