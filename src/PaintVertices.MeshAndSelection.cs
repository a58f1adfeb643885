/*
 * Edits and selects parts of the mesh on the `plane` GameObject, the target that almost every
 * method reads. Around a dragged vertex it places per-vertex handle objects, recording their
 * indices in `holdv`. It also builds UVs three ways, averages normals at shared positions,
 * subdivides queued triangles before asking `Export` to rebuild, and draws triangle outlines kept
 * in `handlestri`. A screen-space box drag runs `StartDrag`, then `Dragging`, then `EndDrag`, all
 * sharing the start/end fields that `DrawSelectionBox` paints. Two nested generator classes serve
 * as coroutines for the first scene load and for the collider reset before subdivision.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Vectrosity;

public partial class PaintVertices : MonoBehaviour {

	/// <summary>
	/// Places a handle object on each vertex whose local-space distance to vertex dragV is within
	/// inRadius, comparing squared lengths so no square root is taken. For example, inRadius 2
	/// gives a limit of 4: a vertex 1.5 away (2.25) gets a handle and one 2.5 away (6.25) does not.
	/// dragV itself always qualifies at distance 0, and every index handled is appended to holdv.
	/// </summary>
	public virtual void create2 (Mesh mesh, int dragV, float inRadius, bool sym) {
		float sqrprojectionSize = inRadius * inRadius;
		Vector3[] cvertices = mesh.vertices;
		Matrix4x4 vertsToWorldSpace = plane.transform.localToWorldMatrix;
		for (var i = 0; i < cvertices.Length; i++) {
			var sqrDistance = (cvertices [i] - cvertices [dragV]).sqrMagnitude;
			if (sqrDistance > sqrprojectionSize)
				continue;
			float distance = Mathf.Sqrt (sqrDistance);
			// Any fallOff value not named in the switch ends up with the linear curve, both here
			// and in the default branch.
			float weight = LinearFalloff (distance, inRadius);
			switch (fallOff) {
			case FallOff.Linear:
				weight = LinearFalloff (distance, inRadius);	
				break;
			case FallOff.Gauss:
				weight = GaussFalloff (distance, inRadius);
				break;
			case FallOff.Needle:
				weight = NeedleFalloff (distance, inRadius);
				break;
			default:
				weight = LinearFalloff (distance, inRadius);	
				break;
			}
			// Handles are placed in world space, so the local vertex is carried through the
			// plane's local-to-world matrix.
			vertPos = vertsToWorldSpace.MultiplyPoint3x4 (cvertices [i]);
				
				GameObject handle = new GameObject ("handle", typeof(MeshRenderer), typeof(MeshFilter));
				handlecount += 1;
				handle.transform.position = vertPos;
				holdv.Add (i);
				// With Export.toggleMove set, handles are parented to the plane's parent rather
				// than the plane itself.
				if (!gameObject.GetComponent<Export>().toggleMove)
					handle.transform.parent = plane.transform;
				if (gameObject.GetComponent<Export>().toggleMove)
					handle.transform.parent = plane.transform.parent.gameObject.transform;
				handle.AddComponent<vertscriptPlane> ();
				handle.GetComponent<vertscriptPlane> ().VertID = i;
				// The tag separates the normal handle set from the symmetric one; the Find calls
				// below rely on it.
				if (!sym)
					handle.tag = "handle";
				if (sym)
					handle.tag = "handle2";
		}
		// FindGameObjectsWithTag returns every active object with the tag, so the array also picks
		// up handles made by earlier calls that were not cleared.
		if (!sym)
			handles = GameObject.FindGameObjectsWithTag ("handle");
		if (sym)
			handles2 = GameObject.FindGameObjectsWithTag ("handle2");
		if (!sym)
			onetime = true;
		if (sym)
			onetime2 = true;
			
	

	}
	/// <summary>
	/// Gives each triangle corner a UV by taking its world position, rotating it by the rotation
	/// that looks along the face normal, and keeping x and y. A vertex shared by several triangles
	/// ends up with the UV written by the last triangle that uses it.
	/// </summary>
	public virtual void DoMesh (Mesh mesh) {
		Vector2[] uvs = new Vector2[mesh.vertices.Length];
		int[] triangles = mesh.triangles;
		for (int i=0;i < triangles.Length; i+=3) {  
			Vector3 v0 = plane.transform.TransformPoint(mesh.vertices[triangles[i]]);
			Vector3 v1 = plane.transform.TransformPoint(mesh.vertices[triangles[i+1]]);
			Vector3 v2 = plane.transform.TransformPoint(mesh.vertices[triangles[i+2]]);
			Vector3 center = (v0+v1+v2)/3;
			Vector3 normal = Vector3.Cross(v0-v2, v1-v2).normalized;
			v0 = Quaternion.LookRotation(normal) * v0;
			v1 = Quaternion.LookRotation(normal) * v1;
			v2 = Quaternion.LookRotation(normal) * v2;
			uvs[triangles[i]]= new Vector2(v0.x, v0.y);
			uvs[triangles[i+1]]= new Vector2(v1.x, v1.y);
			uvs[triangles[i+2]]= new Vector2(v2.x, v2.y);
		}
		mesh.uv = uvs;

	}
	/// <summary>
	/// Box projection per triangle. A dot above 0.5 means the face normal is within 60 degrees of
	/// that axis. For example, normal (0, 0.8, 0.6) has 0.8 along up and takes (x, z); normal (0.9,
	/// 0, 0.44) takes (y, z); a normal mostly along z falls to the last branch, which takes (y, x).
	/// </summary>
	public virtual void DoMesh2 (Mesh mesh) {
		Vector2[] uvs = new Vector2[mesh.vertices.Length];
		int[] triangles = mesh.triangles;
		for (int i=0;i < triangles.Length; i+=3) {  
			Vector3 v0 = plane.transform.TransformPoint(mesh.vertices[triangles[i]]);
			Vector3 v1 = plane.transform.TransformPoint(mesh.vertices[triangles[i+1]]);
			Vector3 v2 = plane.transform.TransformPoint(mesh.vertices[triangles[i+2]]);
			Vector3 normal = Vector3.Cross(v0-v2, v1-v2).normalized;
			if (Vector3.Dot(Vector3.up, normal)>0.5f || Vector3.Dot(-Vector3.up, normal)>0.5f)
				{//top,front,left mode
					uvs[triangles[i]]= new Vector2(v0.x, v0.z);
					uvs[triangles[i+1]]= new Vector2(v1.x, v1.z);
					uvs[triangles[i+2]]= new Vector2(v2.x, v2.z);
				}
				else if (Vector3.Dot(Vector3.right, normal)>0.5f || Vector3.Dot(Vector3.left, normal)>0.5f)
				{//side mode
					uvs[triangles[i]]= new Vector2(v0.y, v0.z);
					uvs[triangles[i+1]]= new Vector2(v1.y, v1.z);
					uvs[triangles[i+2]]= new Vector2(v2.y, v2.z);
				}
				else
				{//top,front,right
					uvs[triangles[i]]= new Vector2(v0.y, v0.x);
					uvs[triangles[i+1]]= new Vector2(v1.y, v1.x);
					uvs[triangles[i+2]]= new Vector2(v2.y, v2.x);
				}
		}
		mesh.uv = uvs;
	
	}
	/// <summary>
	/// Planar projection onto the mesh's local XZ plane: each vertex's x and z become its UV
	/// directly, with no scaling.
	/// </summary>
	public virtual void douv (Mesh mesh) {
		var vertices = mesh.vertices;
		Vector2[] uvs = new Vector2[vertices.Length];
		Texture tex=plane.renderer.material.mainTexture;
		for (var i=0; i<uvs.Length; i++)
			uvs[i] = new Vector2(vertices[i].x, vertices[i].z);
		mesh.uv = uvs;
	}
	/// <summary>
	/// Destroys every object in handles and leaves an empty array. handles must not be null,
	/// because Length is read first.
	/// </summary>
	public virtual void clearhandles () {
		if (handles.Length > 0) {
			foreach (GameObject tempGO in handles) 
				DestroyImmediate (tempGO.gameObject);
		}
		handles=new GameObject[0];		
	}
	/// <summary>
	/// Destroys the triangle outline objects and also empties the triSubdivision queue, so the
	/// queued triangles and their outlines are dropped together.
	/// </summary>
	public virtual void cleartrihandles () {
		if (handlestri.Length > 0) {
			foreach (GameObject tempGO in handlestri) 
				DestroyImmediate (tempGO.gameObject);
		}
		handlestri=new GameObject[0];	
		triSubdivision.Clear ();
	}
	/// <summary>
	/// Area by Heron's formula from the three side lengths. For sides 3, 4 and 5: s = 6 and the
	/// area is sqrt(6*2*3*1) = 6. A degenerate triangle gives 0.
	/// </summary>
	public virtual float triangleSize (Vector3 v1, Vector3 v2, Vector3 v3) {
		float a = Vector3.Distance (v2, v3);
		float b = Vector3.Distance (v3, v1);
		float c = Vector3.Distance (v1, v2);
		float s = (a + c + b) / 2.0f;
		return Mathf.Sqrt (s * (s - a) * (s - c) * (s - b));

	}
	/// <summary>
	/// Builds a `GDController` for the plane and a half-edge mesh from the collider's shared mesh,
	/// then a second threaded build seeded with the first. It prints counts and adds triangle 3 to
	/// the controller's selection.
	/// </summary>
	public virtual void ExtrudeSelection () {
		GDController controller;

		HEMesh tempmesh;
		controller=new GDController(plane);
		controller.hemesh = GD.Meshes.Generic.MeshBuildUtil.Build (plane.GetComponent<MeshCollider>().sharedMesh, null);
		tempmesh= GD.Meshes.Generic.MeshBuildUtil.BuildThreaded (plane.GetComponent<MeshCollider>().sharedMesh, controller.hemesh);
		print ("hemesh"+controller.hemesh.vertexCount);
		
		
		print ("controller"+controller.mesh.name);
		controller.selection.selectedTriangles.Add(3);
	}
	/// <summary>
	/// Compares every vertex pair by exact position, so the cost grows with the square of the
	/// vertex count. Each match replaces both normals with their normalized average, so with three
	/// or more coincident vertices the result depends on visiting order. The i == j pair only
	/// renormalizes.
	/// </summary>
	public virtual void SmoothNormals (Mesh mesh) {
		var vertices = mesh.vertices;
		
		var normals = mesh.normals;
		for (var i=0;i<vertices.Length;i++)
		{
			for (var j=0;j<vertices.Length;j++)
				if (vertices[i]==vertices[j])
			{
				normals[i]=((normals[i]+normals[j])/2).normalized;
				normals[j]=normals[i];
			}
		}
		mesh.normals = normals;
	}
	public virtual void autosubdivide () {
	}
	public virtual void autosubdivideTri () {
		
		// Meshes above 1000 vertices are not subdivided; VertLimit runs instead.
		if (plane && plane.GetComponent<MeshFilter>().mesh.vertexCount>1000) {
			EtceteraAndroid.hideProgressDialog ();
			StartCoroutine(VertLimit ());
		} else {

			// StartCoroutine runs SelectTri up to its first yield before returning, so anything it
			// queues by then is seen by the check below.
			if (triSubdivision.Count==0)
				StartCoroutine( SelectTri());
			if (plane && triSubdivision != null && triSubdivision.Count > 0) {
				EtceteraAndroid.showProgressDialog ("Subdividing", "Please Wait...");
				// The mesh is backed up through statusholder before the in-place subdivision so
				// the previous state can be restored.
				plane.GetComponent<statusholder> ().backupmesh ();
				MeshHelper.SubdivideTri2 (plane.GetComponent<MeshFilter> ().mesh, triSubdivision);
				EtceteraAndroid.hideProgressDialog ();
				triSubdivision.Clear ();
				cleartrihandles ();
				// rebuild works on Export.mesh1, so it is pointed at the plane's parent first;
				// instantrebuild uses the same pair of steps without subdividing.
				gameObject.GetComponent<Export> ().mesh1=plane.transform.parent.gameObject;
				StartCoroutine(gameObject.GetComponent<Export> ().rebuild ());
			}
		}
	}

	public virtual void instantrebuild () {
		// Unity's bool conversion makes this false for a missing or destroyed plane, so nothing
		// happens then.
		if (plane) {
			gameObject.GetComponent<Export> ().mesh1=plane.transform.parent.gameObject;
			StartCoroutine(gameObject.GetComponent<Export> ().rebuild ());
		}
	}

	/// <summary>
	/// An enumerable used as a coroutine: GetEnumerator holds the steps, and paintVertices gives it
	/// the fields it reads and sets.
	/// </summary>
	[System.Serializable]
	internal sealed class TextureLoader : Boo.Lang.GenericGenerator<WWW>
	{
		
		internal PaintVertices paintVertices;
		
		public TextureLoader(PaintVertices self_)
		{
			paintVertices = self_;
		}
		
		public override IEnumerator<WWW> GetEnumerator()
		{
			// Creates a 5-point dotted VectorLine for the selection outline, then waits on a local
			// file request before setting up the scene.
			paintVertices.selectionLine = new VectorLine("Selection", new Vector2[5], paintVertices.lineMaterialDot, 4.0f, LineType.Continuous);	
			string textureUrl = "file://" + Application.dataPath + "/Textures/TX_CH_Main_Juliet_Cloth_D_Cos21.png";
			WWW textureRequest = new WWW(textureUrl);
			yield return textureRequest;
			paintVertices.zDistance = 1;
			paintVertices.gameObject.GetComponent<Export>().Showmenu =true;
			// A stored NewScene of 0 skips scene loading, so startmesh[0] is never instantiated
			// here; the arrays at the end are set up either way.
			if (PlayerPrefs.GetInt("NewScene")!=0)
			{
				EtceteraAndroid.showProgressDialog("Loading", "Please Wait...");
				paintVertices.loadingText.active =true;
				paintVertices.loadingText.guiText.material.color=Color.red;
				paintVertices.loadingText.guiText.text ="Loading...";
				paintVertices.MaxSize = PlayerPrefs.GetInt("MaxTexSize");
				GameObject sceneInstance = (GameObject)Instantiate(paintVertices.startmesh[PlayerPrefs.GetInt("NewScene")], Vector3.zero, Quaternion.identity);
				
				sceneInstance.tag = "Parent";
				sceneInstance.transform.position= Vector3.zero;
				sceneInstance.transform.rotation= Quaternion.identity;	
				sceneInstance.name=sceneInstance.name.Replace("(Clone)", string.Empty);
				paintVertices.newbackgroundsize2 = (Texture2D) Instantiate(paintVertices.background);
				paintVertices.newbackgroundsize2.name=paintVertices.newbackgroundsize2.name.Replace("(Clone)", string.Empty);
				// Only the width is checked and the result is square. For example, with MaxSize
				// 2048 a 4096x2048 texture becomes 2048x2048, while 1024x4096 is left as is.
				if (paintVertices.newbackgroundsize2.width>paintVertices.MaxSize)
					TextureScale.Bilinear(paintVertices.newbackgroundsize2,paintVertices.MaxSize,paintVertices.MaxSize);
				// The first child becomes the editable plane, and Export is pointed at its parent,
				// the instantiated scene root.
				paintVertices.plane=sceneInstance.transform.GetChild(0).gameObject;
				paintVertices.gameObject.GetComponent<Export> ().mesh1=paintVertices.plane.transform.parent.gameObject;
				for (int childIndex = 0; childIndex < sceneInstance.transform.childCount; childIndex++)
				{
					GameObject childObject = sceneInstance.transform.GetChild(childIndex).gameObject;
					childObject.renderer.material = paintVertices.defaultMaterial2;
					// Each child gets its own instantiated copy of the texture, so painting one
					// child does not change the others.
					childObject.renderer.material.mainTexture = (Texture2D)Instantiate(paintVertices.newbackgroundsize2);
					childObject.AddComponent<MeshCollider>();
					childObject.AddComponent<statusholder>();
					// Wires each child's statusholder to this camera object and the shared UI
					// assets.
					childObject.GetComponent<statusholder>().cam = paintVertices.transform.gameObject;
					childObject.GetComponent<statusholder>().UndoButton = paintVertices.UndoButton;
					childObject.GetComponent<statusholder>().RedoButton = paintVertices.RedoButton;
					childObject.GetComponent<statusholder>().SaveIcon = paintVertices.saveicon;
					childObject.GetComponent<statusholder>().StatusGuiSkin = paintVertices.StatusGuiSkin;
					childObject.GetComponent<statusholder>().minus = paintVertices.minus;
					childObject.GetComponent<statusholder>().plus = paintVertices.plus;
					childObject.transform.localPosition = Vector3.zero;
				}
				paintVertices.loadingText.active =false;
				paintVertices.ResetGameObject(sceneInstance);
				EtceteraAndroid.hideProgressDialog();
			}
			paintVertices.MeshGrid = new Mesh[99, 500];
			paintVertices.texundo = new Texture2D[10];
			paintVertices.texcounter = new Texture2D[99, 12];
			paintVertices.comparename = paintVertices.brushSize.name;
		}
	}
	[System.Serializable]
	internal sealed class SubdivideRoutine : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		
		internal PaintVertices paintVertices;
		
		public SubdivideRoutine(PaintVertices self_)
		{
			paintVertices = self_;
		}
		
		/// <summary>
		/// Resets the plane's collider to its current mesh, then, in the window-build mode only,
		/// subdivides the mesh if it has at most 3000 vertices.
		/// </summary>
		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			Mesh targetMesh = paintVertices.plane.GetComponent<MeshFilter>().mesh;
			//reset
			DestroyImmediate(paintVertices.plane.collider);
			paintVertices.plane.AddComponent(typeof(MeshCollider));
			MeshCollider pMeshCollider = paintVertices.plane.GetComponent(typeof(MeshCollider)) as MeshCollider;
			// Clearing sharedMesh before reassigning it makes the collider take up the mesh's
			// current geometry.
			pMeshCollider.sharedMesh = null;
			pMeshCollider.sharedMesh=targetMesh;
			if (paintVertices.gameObject.GetComponent<Export>().doWindowBuild)
			{
				if (targetMesh.vertexCount > 3000)
				{
					paintVertices.loadingText.active = true;
					paintVertices.loadingText.guiText.text = "Limit 3000 Vertices";
					yield return new WaitForSeconds(2);
					paintVertices.loadingText.active = false;
					EtceteraAndroid.hideProgressDialog();
				}
				else
				{
					EtceteraAndroid.showProgressDialog("Increasing Vertices", "Please Wait...");
					paintVertices.loadingText.active = true;
					paintVertices.loadingText.guiText.text = "Increasing Vertices";
					// The two-second wait lets the message show before the blocking subdivision
					// runs.
					yield return new WaitForSeconds(2);
					paintVertices.loadingText.active = false;
					paintVertices.plane.GetComponent<statusholder>().backupmesh();
					MeshHelper.Subdivide4(targetMesh);
					// The "build" tag is set only after a successful subdivision; the over-limit
					// path leaves the tag unchanged.
					paintVertices.plane.tag="build";
					EtceteraAndroid.hideProgressDialog();
				}
			}
		}
	}
	/// <summary>
	/// Outlines triangle trinum, whose corner indices sit at triangles[3*trinum .. 3*trinum+2];
	/// trinum 5 reads indices 15, 16 and 17. It also prints the three corners' UVs, normals and
	/// positions.
	/// </summary>
	public virtual void drawtriangle(int trinum) {
		Mesh planeMesh = plane.transform.GetComponent<MeshFilter>().mesh;
		Vector3[] vertices = planeMesh.vertices;
		int[] triangles = planeMesh.triangles;
		Vector3[] normals = planeMesh.normals;
		Vector2[] uvs = planeMesh.uv;
		int v0id=3*trinum;//faceid
		// Six world-space points written as the pairs (0,1), (1,2) and (2,0), one pair per edge.
		Vector3[] listV = new Vector3[]{
			plane.transform.localToWorldMatrix.MultiplyPoint3x4(vertices[triangles[v0id + 0]])
			,plane.transform.localToWorldMatrix.MultiplyPoint3x4(vertices[triangles[v0id + 1]])
			,plane.transform.localToWorldMatrix.MultiplyPoint3x4(vertices[triangles[v0id + 1]])
			,plane.transform.localToWorldMatrix.MultiplyPoint3x4(vertices[triangles[v0id + 2]])
			,plane.transform.localToWorldMatrix.MultiplyPoint3x4(vertices[triangles[v0id + 2]])
			,plane.transform.localToWorldMatrix.MultiplyPoint3x4(vertices[triangles[v0id + 0]])
		};
		print ("UVs"+uvs[triangles[v0id + 0]]);
		print ("UVs1"+uvs[triangles[v0id + 1]]);
		print ("UVs2"+uvs[triangles[v0id + 2]]);
		print ("Normals"+normals[triangles[v0id + 0]]);
		print ("Normals1"+normals[triangles[v0id + 1]]);
		print ("Normals2"+normals[triangles[v0id + 2]]);
		print ("Vertices"+vertices[triangles[v0id + 0]]);
		print ("Vertices1"+vertices[triangles[v0id + 1]]);
		print ("Vertices2"+vertices[triangles[v0id + 2]]);
		// The object is named after the triangle number and tagged "triangle", which the lookup at
		// the end uses to fill handlestri.
		GameObject handle = new GameObject(trinum.ToString(), typeof(MeshRenderer), typeof(MeshFilter));
		
		

		Mesh outlinemesh = handle.GetComponent<MeshFilter>().mesh;
		handle.tag = "triangle";
		VectorLine line = new VectorLine("tri", listV, Color.white, lineMaterial, 2.0f);
		VectorManager.useDraw3D = true;
		// Vectrosity attaches the line to handle and draws it in 3D.
		VectorManager.ObjectSetup(handle, line,  Visibility.Dynamic, Brightness.None);
		handlestri=GameObject.FindGameObjectsWithTag ("triangle");
	}
	/// <summary>
	/// A drag of at most 1 pixel in width or height returns false, so it counts as a click, not a
	/// box. Otherwise the corners are ordered so start is the smaller value, side vectors are
	/// computed from Rays into the frustum field, the coordinates are reset to -1, and true is
	/// returned.
	/// </summary>
	public virtual bool EndDrag (Vector2 mousePosition, Vector3[] Frustum, Ray[] Rays) {
		if (Mathf.Abs(endX - startX) <= 1f || Mathf.Abs(endY - startY) <= 1f) {
			Frustum = null;
			Rays = null;
			return false;
		} else {
			if (endX < startX) {
				SwapPosition(ref endX,ref startX);
			}
			if (endY < startY) {
				SwapPosition(ref endY, ref startY);
			}
			Ray[] rays = new Ray[4];
			rays = Rays;
			frustum = GetFrustum(rays);
			Frustum=frustum;
			startX = startY = endX = endY = -1;
		}
		return true;
	}	
	/// <summary>
	/// The end corner starts radius pixels past the press. With radius 10, a press at (100, 200)
	/// sets the end to (110, 210), so a box exists even if Dragging is never called.
	/// </summary>
	public virtual void StartDrag(Vector2 mousePosition)
	{
		startX = mousePosition.x;
		startY = mousePosition.y;
		endX = mousePosition.x+radius;
		endY = mousePosition.y+radius;
	}
	public virtual void Dragging(Vector2 mousePosition) {
		endX = mousePosition.x;
		endY = mousePosition.y;
	}
	public virtual void SwapPosition(ref float x, ref float y) {
		float temp = x;
		x = y;
		y = temp;
	}
	/// <summary>
	/// Needs at least four rays, ordered around the box corners, and a main camera. An orthographic
	/// camera's rays are parallel, so each side vector is the cross of the offset between two ray
	/// origins with the view direction; a perspective camera's rays share one origin, so adjacent
	/// directions are crossed instead.
	/// </summary>
	public virtual Vector3[] GetFrustum(Ray[] r) {
		Vector3[] sideVectors = new Vector3[4];
		if (Camera.main.orthographic)
		{
			Vector3 relative = r[1].origin-r[0].origin;
			sideVectors[0] = Vector3.Cross(relative.normalized, r[0].direction).normalized;
			
			relative = r[3].origin-r[0].origin;
			sideVectors[1] = Vector3.Cross(relative.normalized, r[0].direction).normalized;
			
			relative = r[3].origin-r[2].origin;
			sideVectors[2] = Vector3.Cross(relative.normalized, r[2].direction).normalized;
			
			relative = r[1].origin-r[2].origin;
			sideVectors[3] = Vector3.Cross(relative.normalized, r[2].direction).normalized;
			return sideVectors;
		}else{
			// Left, Bottom, Right, Top
			sideVectors[0] = Vector3.Cross(r[1].direction, r[0].direction).normalized;
			sideVectors[1] = Vector3.Cross(r[2].direction, r[1].direction).normalized;
			sideVectors[2] = Vector3.Cross(r[3].direction, r[2].direction).normalized;
			sideVectors[3] = Vector3.Cross(r[0].direction, r[3].direction).normalized;
			return sideVectors;
		}
	}
	public virtual void GetRays(){
	}
	/// <summary>
	/// Must run from OnGUI, where GUI.DrawTexture is valid. The 1x1 semi-transparent texture is
	/// made lazily and stretched over the rect.
	/// </summary>
	public virtual void DrawSelectionBox() {
		if (selectionRect == null)
		{
			selectionRect = new Texture2D(1,1);
			
			// Set the pixel values
			selectionRect.SetPixel(0,0,new Color(0.3f, 0.3f, 0.5f,0.5f));
			
			// Apply the pixel changes
			selectionRect.Apply();
		}
		// The four branches all use the smaller x and y as the corner. For example, start (100,
		// 50) and end (40, 80) give Rect(40, 50, 60, 30).
		if (startX < endX) {
			if (startY < endY) {
				rect = new Rect(startX, startY, Mathf.Abs(endX - startX), Mathf.Abs(endY - startY));
				GUI.DrawTexture(rect, selectionRect);
			} else {
				rect = new Rect(startX, endY, Mathf.Abs(endX - startX), Mathf.Abs(endY - startY));
				GUI.DrawTexture(rect, selectionRect);
			}
		} else {
			if (startY < endY) {
				rect = new Rect(endX, startY, Mathf.Abs(endX - startX), Mathf.Abs(endY - startY));
				GUI.DrawTexture(rect, selectionRect);
			} else {
				rect = new Rect(endX, endY, Mathf.Abs(endX - startX), Mathf.Abs(endY - startY));
				GUI.DrawTexture(rect, selectionRect);
			}
		}
		// On release, the coordinates go to 0 and the texture is dropped, so the next draw
		// recreates it.
		if (Input.GetMouseButtonUp(0))
		{
			startX=startY=endX=endY=0;
			selectionRect = null;
		}
	}
	/// <summary>
	/// Averages the vertices listed in holdv, which create2 fills; an index listed twice counts
	/// twice. With holdv empty the divisor is 0 and each component comes out NaN.
	/// </summary>
	public virtual Vector3 SelectionCenterPoint (Vector3[] cvertices) {
		Vector3 totalVector = Vector3.zero;
		int i = 0;
			foreach (int ii in holdv)
			{
				totalVector += cvertices[ii];
				i++;
			}
			
			return totalVector / i;
	}
	
	/// <summary>
	/// Halves every existing UV, so (1, 0.6) becomes (0.5, 0.3). The mesh's uv array must be at
	/// least as long as its vertex array.
	/// </summary>
	public virtual void Unwrap (Mesh meshuv) {
		var verticesuv = meshuv.vertices;
		var normalsuv = meshuv.normals;
		var uvuv = meshuv.uv;
		var trisuv = meshuv.triangles;
		
		Vector2[] uvs = new Vector2[verticesuv.Length];
		print ("vertices"+verticesuv.Length);
		print ("uv"+uvuv.Length);
		if (plane.renderer.material.mainTexture){
			Texture2D renderTexture=((Texture2D)(plane.renderer.material.mainTexture));
		}
		for (int i=0; i<verticesuv.Length; i++)
		{
			uvs[i] = (uvuv[i])*0.5f;
		}
		
		
		// Assign the results to the mesh
		meshuv.uv = uvs;
	}
	public virtual void Main () {}
}
