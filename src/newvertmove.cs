/*
 * Edits a mesh through handle objects. While the left button is held over a "Target" collider,
 * create spawns red "handle" objects at the vertices near the vertex closest to the hit, once per
 * press. Pressing a handle starts a drag: handleparent moves with the mouse, and the handles
 * within one unit of the pressed handle are reparented under it so they follow. Releasing the
 * button moves handleparent's children back under this object. Every frame the verts array is
 * written back to the mesh and bounds and normals are recomputed.
 */
using UnityEngine;
using System.Linq;


public class newvertmove : MonoBehaviour {

 public Mesh mesh;       
 public Vector3[] verts;
 public Vector3 vertPos;
 public GameObject[] handles;
 
 public FallOff fallOff = FallOff.Gauss;

public Vector3 screenPoint;
public Vector3 offset;  

public int index;

public GameObject handleparent;



 public int dragVert;

 public bool dragging = false;
 public Vector3 MoveVertVelocity;
public float xVelocity;
public float yVelocity;
public float zVelocity;

public Vector3 original;
public Vector3 target;
public Vector3 beforetarget;
public Vector3 aftertarget;

public bool runonce = false;

public float monitor;

public float Dist = 1;
public float sqrLen;
public float xdirection;
public float ydirection;
public float zdirection;

public Material defaultMaterial ;

public GameObject[] vertmove;

public Mesh verthandle;

public int handlecount;

/// <summary>
/// The weight falls from 1 at the centre to 0 at the radius, so distance 0.15 with radius 0.3 gives
/// 0.5.
/// </summary>
public static float LinearFalloff(float distance, float inRadius) { return Mathf.Clamp01 (1.0f-distance/ inRadius); }
/// <summary>
/// A steep curve that is about 0.94 at distance 0 and drops to about 0.0026 at the radius.
/// </summary>
public static float GaussFalloff (float distance, float inRadius) { return Mathf.Clamp01 (Mathf.Pow (360.0f, -Mathf.Pow (distance/inRadius, 2.5f) - 0.01f)); }
/// <summary>
/// The result is not clamped, so it goes negative past the radius: distance 0.6 with radius 0.3
/// gives -3.
/// </summary>
public float NeedleFalloff(float dist, float inRadius) {return -(dist*dist) / (inRadius*inRadius) + 1.0f;}


public bool onetime =false;

public Vector3 vPt;
public int VID;


public void Start () {

// Reading mesh gives this object its own mesh instance, so edits do not reach other users of the
// shared asset.
mesh = GetComponent<MeshFilter>().mesh;
verts = mesh.vertices;


}

/// <summary>
/// Setting parent keeps world positions, so handles dragged under handleparent stay where they were
/// left when they move back under this object.
/// </summary>
public void letgo(){
   	handles = GameObject.FindGameObjectsWithTag("handle");
   for (var i=0; i < handleparent.transform.childCount; i++)
    handleparent.transform.GetChild(i).gameObject.transform.parent = transform;
}
public void Update () {
float distance;
Vector3 localHit;
RaycastHit hit;

var normals = mesh.normals; 

   // The radius around the touched point
    float inRadius = 0.30f;
    var sqrRadius = inRadius * inRadius;

    // Find center to apply falloff from
    Vector3 averagedTouchedNormal = Vector3.zero;
    
         int affectedCount = 0;
        for (var i=0;i<verts.Length;i++) {
        // Distances here are measured from verts[4], so the mesh needs at least five vertices.
        var distance2 = (verts[i] - (verts[4])).sqrMagnitude;
        if (distance2 > 1.000f) continue;
        
        var dist = Mathf.Sqrt (distance2);
        
            var falloffx = LinearFalloff(dist, inRadius);
            averagedTouchedNormal += falloffx * normals[i];
            affectedCount++;
        }

        averagedTouchedNormal = averagedTouchedNormal.normalized;
        
         vertmove = new GameObject[affectedCount];
    
        int tempCount = 0;
        for (int j=0;j<verts.Length;j++) {
        var dist2 = (verts[j] - (verts[4])).sqrMagnitude;
        if (dist2 > 1) continue;
        tempCount++;
        }
      
        MoveVertVelocity.x = Mathf.SmoothDamp(MoveVertVelocity.x, 0, ref xVelocity, Time.deltaTime*5);
        MoveVertVelocity.y = Mathf.SmoothDamp(MoveVertVelocity.y, 0, ref yVelocity, Time.deltaTime*5);
 		MoveVertVelocity.z = Mathf.SmoothDamp(MoveVertVelocity.z, 0, ref zVelocity, Time.deltaTime*5);
 
 		
 		
 		
 		for (int k=0;k<verts.Length;k++) {
   		
   	  if (!Input.GetMouseButton(0)) {
  onetime = false; 
    // Each pass overwrites screenPoint and offset, so after the loop they hold the values for the
    // last vertex. These values do not change while the button is held.
    screenPoint = Camera.main.WorldToScreenPoint(verts[k]);
  offset = verts[k] - Camera.main.ScreenToWorldPoint (new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
   }
 
  if (Input.GetMouseButton(0)) {
  var curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
  var curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
  
  var ray = Camera.main.ScreenPointToRay (Input.mousePosition);
 
        if (Physics.Raycast (ray, out hit, Mathf.Infinity)) {
            if( hit.transform.tag=="Target" && !dragging){
                localHit = transform.InverseTransformPoint(hit.point);
                dragVert = NearestVert(localHit);
                
               // create sets onetime, and it is cleared only while the button is up, so one press
               // spawns handles at most once.
               if( dragVert > -1 && onetime == false){
          
                create(dragVert);
                }
        }
         if( hit.transform.tag=="handle"){
                
                VID = hit.transform.gameObject.GetComponent<vertscript>().VertID;
                vPt = hit.transform.gameObject.transform.position;
             dragging = true;
                }
        }
        
        if(dragging == true){
			handleparent.transform.position = curPosition;
			if(handles.Length > 0){
			for (int l=0;l<handles.Length;l++) {
        var distance3 = (handles[l].transform.position - vPt).sqrMagnitude;
        if (distance3 > 1.000f) continue;
        
        var dist3 = Mathf.Sqrt (distance3);
            float falloffy;
            
            switch (fallOff) {
            case FallOff.Gauss: falloffy = GaussFalloff(dist3, inRadius); break;
            case FallOff.Needle: falloffy = NeedleFalloff(dist3, inRadius); break;
            default: falloffy = LinearFalloff(dist3, inRadius); break;
            }
        handles[l].transform.parent = handleparent.transform;
        	}
        
        
          }
        MoveVertVelocity = original - target;
 
 // Each axis becomes -1, 0 or 1 with a 0.5 dead zone, so (0.7, -0.2, -0.9) gives (1, 0, -1).
 if (MoveVertVelocity.x > 0.5f){
       xdirection = 1;  
    }else if(MoveVertVelocity.x < -0.5f){
       xdirection = -1;  
    }else{
    xdirection = 0;
    }
 
 if (MoveVertVelocity.y > 0.5f){
       ydirection = 1;  
    }else if(MoveVertVelocity.y < -0.5f){
       ydirection = -1;  
    }else{
    ydirection = 0;
    }
    
     if (MoveVertVelocity.z > 0.5f){
       zdirection = 1;  
    }else if(MoveVertVelocity.z < -0.5f){
       zdirection = -1;  
    }else{
    zdirection = 0;
    }
    
             
        if(dragVert != k)continue;
		}
		} else {
		dragging = false;
		
		// This runs on every vertex pass while the button is up, so handles return to this object
		// each frame.
		letgo();
   		}  
   		 }
   		mesh.vertices = verts;
 mesh.RecalculateBounds();
 mesh.RecalculateNormals();
 }
 
 /// <summary>
 /// Linear search over squared distances in local space. On a tie the lowest index wins, because
 /// only a strictly smaller value replaces the minimum. An empty verts array throws on the first
 /// read.
 /// </summary>
 public int NearestVert(Vector3 pt)
{
	float minDis = (pt - verts[0]).sqrMagnitude;
	int minI = 0;
	for(int i = 0;i < verts.Length;i++)
	{
		float dis = (pt - verts[i]).sqrMagnitude;
		if(dis < minDis)
		{
			minDis = dis;
			minI = i;
		}
	}
	return (minI >= 0) ? minI : -1;
}

public void create(int dragV){

handlecount = 0;

float Radius = 0.30f;
var viewradius = Radius * Radius;

mesh = GetComponent<MeshFilter>().mesh;
verts = mesh.vertices;



 if(handles != null){

// DestroyImmediate removes the old handles at once, so the tag search at the end finds only the
// active objects still tagged "handle", which includes the new ones.
foreach (var handle in handles){
        DestroyImmediate(handle.gameObject);
   }
	}

   for(int i = 0;i < verts.Length;i++)
	{
		float ydis = (verts[i] - (verts[dragV])).sqrMagnitude;
		// Only vertices within two units (squared distance 4) get a handle, up to 1000 in all.
		if (ydis > 4) continue;
        var yry = Mathf.Sqrt (ydis);
        float falloffs;
            
        falloffs = LinearFalloff(yry, Radius);
            
            switch (fallOff) {
            case FallOff.Gauss: falloffs = GaussFalloff(yry, Radius); break;
            case FallOff.Needle: falloffs = NeedleFalloff(yry, Radius); break;
            default: falloffs = LinearFalloff(yry, Radius); break;
            }
            
            if(handlecount < 1000){
            vertPos = transform.TransformPoint(verts[i]);
            var newHandle = new GameObject("handle", typeof(MeshRenderer),typeof(MeshFilter));
            handlecount = handlecount + 1;
            newHandle.renderer.material = defaultMaterial;
             newHandle.renderer.material.color = Color.red;
            newHandle.transform.localScale = new Vector3(.05f, .05f, .05f);
            newHandle.GetComponent<MeshFilter>().mesh = verthandle;
            newHandle.transform.position = vertPos;
            newHandle.transform.parent = transform;
            // The collider lets the raycast in Update hit the handle, and the "handle" tag must
            // exist in the project's tag list.
            newHandle.AddComponent<MeshCollider>();
            newHandle.AddComponent<vertscript>();
            newHandle.tag = "handle"; 
            
            }
		}
	handles = GameObject.FindGameObjectsWithTag("handle");
	onetime = true;
}
}
