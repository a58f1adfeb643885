/*
 * On key 3, extrudes triangle 3 of this object's mesh through GDController and an HEMesh from
 * MeshBuildThreaded, and stores the resulting arrays in Vholder and Tholder; on key 4, moves one
 * triangle by one unit on each axis.
 */
using UnityEngine;

public class testthreaded : MonoBehaviour {
   	public Mesh mesh;
	public GameObject go;
	public Vector3[] Vholder;
	public int[] Tholder;
	
	public virtual void Start (){
	}
	
	public virtual void Update () {	
		if(Input.GetKeyDown("3")){
			go = transform.gameObject;
			ExtrudeSelection(); 
		}
		
		if (Input.GetKeyDown("4")){ 
			// Uses the mesh that key 3 assigns unless it was set before, and index entries 3 to 5
			// are the second triangle's corners.
			int[] triangles = mesh.triangles;
			Vector3[] verts = mesh.vertices;
	        verts[ triangles[3] ] += Vector3.one;
			verts[ triangles[4] ] += Vector3.one;
			verts[ triangles[5] ] += Vector3.one;
        
			print("vertnum"+triangles[3]);
			print("vertnum1"+triangles[4]);
			print("vertnum2"+triangles[5]);
			
			// The vertices getter returns a copy, so the edits only apply once they are assigned
			// back.
			mesh.vertices=verts;
		}
		
	}
	
	public virtual void ExtrudeSelection () {
		GDController controller = new GDController(go);
		if (GameObject.Find("GameDrawManager"))
			Destroy(GameObject.Find("GameDrawManager"));
		
		// Build hemesh 
		mesh = controller.mesh;
		MeshBuildThreaded newBuild = new MeshBuildThreaded();
		newBuild.m = mesh;
		HEMesh newHEMesh = newBuild.BuildThreaded();
		controller.hemesh=newHEMesh;
		print("controller"+controller.mesh.name);
		controller.selection.selectedTriangles.Add(3);
		
		HEMesh newhemesh = HEMesh.HEMeshUtils.extrude(controller, controller.selection.selectedTriangles);
	
		Vholder = controller.mesh.vertices;
		Tholder = controller.mesh.triangles;
		if (GameObject.Find("GameDrawManager"))
			Destroy(GameObject.Find("GameDrawManager"));
		
	}
 	
}
