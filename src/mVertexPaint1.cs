/*
 * Turns a target object with A and D, clears its shared mesh's vertex colours with R, and while
 * the left button is held paints the clicked triangle with the colour from this object's
 * colorpicker.
 */
using UnityEngine;

public class mVertexPaint1 : MonoBehaviour{

public Transform targetobj;
   	public virtual void Update () {
   		// Turns 50 degrees per second about Y, and D turns the other way.
   		if(Input.GetKey("a"))targetobj.transform.Rotate(new Vector3(0,50,0)*Time.deltaTime);
		if(Input.GetKey("d"))targetobj.transform.Rotate(new Vector3(0,-50,0)*Time.deltaTime);
    	if(Input.GetKeyDown("r")){
        	Mesh mesh = targetobj.GetComponent<MeshFilter>().sharedMesh;     
          	Color[] vertexColorArray = new Color[mesh.vertices.Length];
        	mesh.colors=vertexColorArray;        
        }     
    
		if(Input.GetMouseButton(0)){
			RaycastHit hit;
			// The ray starts from this object's camera component.
			if(!Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition),out hit))return;
			
			MeshCollider meshCollider = hit.collider as MeshCollider;
			if(meshCollider==null || meshCollider.sharedMesh==null )return;
			
			Mesh mesh=meshCollider.sharedMesh;
			Vector3[] vertices=mesh.vertices;
			int[] tri=mesh.triangles;
			// A mesh with no vertex colours yet starts from cleared ones, as R leaves them.
			Color[] vertexColorArray=mesh.colors;
			if(vertexColorArray.Length != vertices.Length) vertexColorArray = new Color[vertices.Length];
			print ( vertexColorArray.Length );
               
			colorpicker cp=null;
     		cp=(colorpicker)GetComponent("colorpicker");
			Color c=cp.colorpick;
			// Triangle 4 reads index entries 12, 13 and 14, and any neighbouring triangle that
			// shares those vertices changes at that corner too.
			vertexColorArray[ tri[hit.triangleIndex *3 +0]]=c;
			vertexColorArray[ tri[hit.triangleIndex *3 +1]]=c;
			vertexColorArray[ tri[hit.triangleIndex *3 +2]]=c;
			
			mesh.colors=vertexColorArray;
		}
    }
}
