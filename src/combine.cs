/*
 * When the 1 key is pressed, merges the mesh of every MeshFilter under this object, its own
 * included, into one new mesh on this object's filter and hides the source objects.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
public class combine : MonoBehaviour 
{

public void Update () {
if(Input.GetKeyDown("1")){
 MeshFilter[] meshFilters = GetComponentsInChildren<MeshFilter>();
 CombineInstance[] combine = new CombineInstance[meshFilters.Length];
 

 
 
 for(var i = 0;i <meshFilters.Length;i++){
  combine[i].mesh = meshFilters[i].sharedMesh;
  combine[i].transform = meshFilters[i].transform.localToWorldMatrix;
  meshFilters[i].gameObject.active = false;
 }
 
 transform.GetComponent<MeshFilter>() .mesh = new Mesh();
 transform.GetComponent<MeshFilter>(). mesh.CombineMeshes(combine);
 // Reactivates this object, which the loop hid along with its children.
 transform.gameObject.active = true;
}
 }
}
