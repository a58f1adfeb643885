/*
 * Colours each mesh vertex once at start, blending from red to green by its local height.
 */
using UnityEngine;

	public class colorchange : MonoBehaviour {
	
		public virtual void Start () {
			Mesh mesh = GetComponent<MeshFilter>().mesh;
			Vector3[] vertices = mesh.vertices;
			Color[] colors = new Color[vertices.Length];
			for (int i = 0; i < vertices.Length; i++)
				colors[i] = Color.Lerp (Color.red, Color.green, vertices[i].y);
			mesh.colors = colors;
		}
	
		public virtual void Update () {
	
		}
}
