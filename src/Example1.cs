/*
 * Parses an OBJ text asset when the object starts, and builds one mesh object per successful
 * result. Warnings and errors go to the console, and a loading text shows during the parse.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Example1 : MonoBehaviour {
	
	public TextAsset objFile;
	public Material defaultMaterial;
	public GameObject loadingText;
	
	public Example1() {
	}
	
	public virtual IEnumerator Start () {
		loadingText.active = true;
		loadingText.guiText.text = "Loading...";
		// Waits one frame so the loading text is drawn before the parse blocks.
		yield return null;
		Result[] results = ObjReader.use.ReadFile(objFile.text);
	    foreach ( Result i in results ) {
	        if (i.succeeded) {
	            if(i.warnMessage != string.Empty)
	                print(i.warnMessage);
	            // The object is created already holding a MeshRenderer and a MeshFilter, so both
	            // lookups below find them.
	            var newObject = new GameObject ("Obj: " + i.objName, typeof(MeshRenderer), typeof(MeshFilter));
	            newObject.renderer.material = defaultMaterial;
	            (newObject.GetComponent (typeof(MeshFilter)) as MeshFilter).mesh = i.objMesh;
	            (newObject.GetComponent (typeof(MeshFilter)) as MeshFilter).mesh.RecalculateBounds();
	        }
	        else
	            print(i.errorMessage);
	    }
	    loadingText.active = false;
	}
}
