/*
 * Holds mesh counters and a mesh array preallocated with 500 empty slots.
 */
using UnityEngine;

[System.Serializable]
public class objholder: MonoBehaviour {
	public int objcount;
	public Mesh[] Meshes;
	public int meshcount;
	
	public objholder(){
		Meshes=new Mesh[500];
	}
	
	public void Update () {
		
	}
	
	public void Main () {
		
	}
}
