/*
 * Adds selection-box, UV-shift and autosave helpers to the partial Export component.
 * getSelectionBox turns the stored drag corners into a rectangle, and UpdatePosition rewrites the
 * plane mesh's UVs. The Autosave coroutine exports mesh1 to a cache folder, then hands the cached
 * file to the rebuilder.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class Export: MonoBehaviour {

/// <summary>
/// Whatever direction the drag went, the rectangle starts at the smaller x and y and its size is
/// the absolute difference, so start (100,50) and end (40,80) give Rect(40,50,60,30).
/// </summary>
public Rect getSelectionBox(){
	if (startX >= endX) {
		if (startY >= endY) {
			return new Rect (endX, endY, Mathf.Abs (endX - startX), Mathf.Abs (endY - startY));
		} else {
			return new Rect (endX, startY, Mathf.Abs (endX - startX), Mathf.Abs (endY - startY));
		}
	} else {
		if (startY >= endY) {
			return new Rect (startX, endY, Mathf.Abs (endX - startX), Mathf.Abs (endY - startY));
		} else {
			return new Rect (startX, startY, Mathf.Abs (endX - startX), Mathf.Abs (endY - startY));
		}
	}

}

public void UpdatePosition()
{
	Mesh mesh = plane.GetComponent<MeshFilter> ().mesh;
    Vector3[] mvertices = mesh.vertices;
    Vector2[] muv = mesh.uv;
    int[] triangles = mesh.triangles; //for index to vertices, use vertex[mtriangle[trianlgeNumber*3+indexofTriangle(0,1,2)]]; for uv uv[mtriangle[trianlgeNumber*3+indexofTriangle(0,1,2)]]
    Texture2D thatTex=null;
    if (plane.renderer.material.mainTexture)
        thatTex = (Texture2D)plane.renderer.material.mainTexture;
    if (!thatTex) return;
    Vector2 txtOffset = Vector2.zero;
	if(visitedUV==null)
        visitedUV  = new Dictionary<int, bool>(muv.Length);
	else
		visitedUV.Clear();
    for (int i = 0; i < mvertices.Length; i++)
    {
		
			if(visitedUV.ContainsKey(i)){
				continue;
			}
	        // The offset is divided by half the texture size, so an x offset of 64 on a 256-wide
	        // texture adds 0.5 to u, while the y offset is subtracted from v.
	        muv[i].x = muv[i].x + (txtOffset.x / (thatTex.width * 0.5f));
	        muv[i].y = muv[i].y - (txtOffset.y / (thatTex.height * 0.5f));
			visitedUV.Add(i,true);
        
    }
	mesh.uv=muv;
}

public void SwapPosition(ref int x, ref int y){
	int s = x;
	x = y;
	y = s;	
}

public void Main () {
}

IEnumerator Autosave()
{
	string path;
	EtceteraAndroid.showProgressDialog ("Rebuilding", "Please Wait...");
	if(Application.platform==RuntimePlatform.Android){
		path = Application.persistentDataPath + "/";
	}
	else{
		path = Application.dataPath + "/";
	}
	path=path+"cached"+"/";
	System.IO.Directory.CreateDirectory(path);
	// With no mesh1 nothing is exported, yet an older cachere.dxmd left in the folder still passes
	// the check below.
	if(mesh1)
	EditorObjExporter2string.ExportWholeSelectionToSingle(mesh1 as GameObject,path+"cachere");
	// The export gets two seconds before its file is checked. If the file is missing, the
	// coroutine ends here, mesh1 is kept, and the progress dialog is closed.
	yield return new WaitForSeconds(2);
	if (System.IO.File.Exists (path + "cachere.dxmd")) {
		Destroy(mesh1);
	} else {
		EtceteraAndroid.hideProgressDialog();
		yield break;
	}
	PlayerPrefs.SetString("GameObj",path+"cachere.dxmd");
	rebuilder.gameObject.GetComponent<Example2>().Rebuild();
	toggleCreateRebuild=false;
	EtceteraAndroid.hideProgressDialog();
}

}
