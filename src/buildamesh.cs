/*
 * Creates a new object named test that holds a single-triangle mesh whose UVs match its x and y
 * coordinates.
 */
using UnityEngine;


[System.Serializable]
public class buildamesh: MonoBehaviour {

	public buildamesh(){
	}
	
	public void Start () {
		GameObject myGameObject = new GameObject("test", typeof(MeshRenderer), typeof(MeshFilter));
		Mesh mesh = myGameObject.GetComponent<MeshFilter>().mesh;
		mesh.Clear();
		mesh.vertices=new Vector3[] {
			new Vector3(0,0,0),
			new Vector3(0,1,0),
			new Vector3(1,1,0)};
		
		mesh.uv = new Vector2 [] {
			new Vector2(0,0),
			new Vector2(0,1),
			new Vector2(1,1)
		};
 
		// Triangles are set after the vertices because their indices must refer to vertices the
		// mesh already has.
		mesh.triangles=new int[]{0, 1, 2 };
		myGameObject.GetComponent<MeshFilter>().mesh =mesh;
		myGameObject.GetComponent<MeshFilter>().mesh.RecalculateBounds();

	}


	public void Main () {
		
	}
}
