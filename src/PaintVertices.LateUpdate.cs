/*
 * Per-frame input handling for a mesh editor: LateUpdate reads mode flags from the Export
 * component on this object and, for each enabled mode, raycasts from the mouse to pick an object
 * and act on it (combine, clone, smooth, detach, delete, rebuild, scale, vertex grab, move,
 * slice). The picked object is kept in the shared field plane, which later branches and MoveSlice
 * reuse, while current and cloner hold the first pick of two-step modes across frames. Combine,
 * clone, smooth, detach, delete and rebuild clear their own toggle once they act, so each fires on
 * one click. Several branches return early when ignoringRaycast is set, which skips everything
 * below them, including undo/redo and the spray texture sync.
 */
using UnityEngine;

public partial class PaintVertices : MonoBehaviour	{
	
	/// <summary>
	/// Drags a cutter object for the split mode: while the button is up it records the picked
	/// object's screen depth and grab offset, and while the button is held it creates the cutter
	/// once and moves it through handleparent.
	/// </summary>
	public virtual void MoveSlice (bool sym)	{
		
			if (ignoringRaycast) return;
		
		RaycastHit hit = new RaycastHit();
		
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity)) {
			if(hit.transform.gameObject != plane)
            	plane = hit.transform.gameObject;
		}

        // If the raycast misses, plane keeps its earlier pick, so the distance is measured to the
        // last object hit.
        cameradist = (transform.position - plane.transform.position).magnitude;

        if(!Input.GetMouseButton(0))
		{
            if(cutter) Destroy(cutter.gameObject);
		    screenPointV = Camera.main.WorldToScreenPoint(plane.transform.position);
		    // The offset keeps the drag relative to the grab point: with the plane at (0,0,5) and
		    // the mouse's world point at (1,0,5), offsetV is (-1,0,0); dragging the mouse to
		    // (3,0,5) gives curPos (2,0,5).
		    offsetV = plane.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPointV.z));
		}
		
		if(Input.GetMouseButton(0))
		{
			Vector3 holder1 = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPointV.z);
		    Vector3 curPos = Camera.main.ScreenToWorldPoint(holder1) + offsetV;
			
			if(!cutter)
				{
				cutter = Instantiate(cuttool, transform.position, transform.rotation) as GameObject;
				cutter.transform.position = PPtransform.position;
				// Stretches the cutter along z so it spans the mesh: a local z scale of 1 with
				// bounds z 2 and y 3 gives 6.
				float endmesh = cutter.transform.localScale.z + (plane.GetComponent<MeshFilter>().mesh.bounds.size.z + plane.GetComponent<MeshFilter>().mesh.bounds.size.y);
				Vector3 holderV = cutter.transform.localScale;
				holderV.z = endmesh;
				cutter.transform.localScale = holderV;
				}
			
            if(cutter) {
					handleparent.transform.position = curPos;
					// The cutter is parented to handleparent on every held frame, so moving the
					// handle carries the cutter with it.
					cutter.transform.parent = handleparent.transform;
			}
			
		}
	}
	
	public virtual void LateUpdate () {
		
		// Reference value for the collider checks in the scale branches below.
		bool bo = true;
		
        if(!GetComponent<Export>().toggleTexturepaint) 	
        	if(Input.GetKeyDown("escape")) 
        		exitwindow = !exitwindow;		

		if(RotateVelocity.x != 0 || RotateVelocity.y != 0 || RotateVelocity.z != 0)	
		RotateObject(RotateSlowdown);
		if(MoveVelocity.x != 0 || MoveVelocity.y != 0 || MoveVelocity.z != 0)
		MoveObject(RotateSlowdown);
		
		
		
		// Turning the position lock off removes its locator and resets both locked positions to
		// zero.
		if(!GetComponent<Export>().togglePosLock) {
			if(lockedposlocator) Destroy(lockedposlocator.gameObject);
			lockedpos = Vector3.zero;
			lockedpos2 = Vector3.zero;
		}
		
		
		// Turning a two-step mode off drops its pending first pick, so re-enabling it starts again
		// from the first step.
		if(!GetComponent<Export>().toggleCreateCombine) {
			if(current) current = null;
		}
		
		if(!GetComponent<Export>().toggleClone) {
			if(cloner) cloner = null;
		}
		
		
		
        if(GetComponent<Export>().toggleCreateCombine && !GetComponent<Export>().doWindowFile) {
		if(ignoringRaycast) return;
		RaycastHit hit = new RaycastHit();
		Ray ray =  Camera.main.ScreenPointToRay(Input.mousePosition);
		
		// Combine is two-step: the first held click stores the hit object's parent in current, and
		// a later click attaches another object to it.
		if(!current) {
			GetComponent<Export>().Fixedtime = Time.time;
			GetComponent<Export>().Note("Select Parent");
			}
		
		if(Input.GetMouseButton(0)) {
	        if(!current) {
				if (Physics.Raycast(ray, out hit, Mathf.Infinity)) {	
						current = hit.transform.gameObject.transform.parent.gameObject;
						current.transform.position = hit.transform.gameObject.transform.parent.gameObject.transform.position;
						current.transform.rotation = hit.transform.gameObject.transform.parent.gameObject.transform.rotation;
			}}}
		
		if(current) {
			GetComponent<Export>().Fixedtime = Time.time;
			GetComponent<Export>().Note("Select Child");
			}
		
		if(current && Input.GetMouseButton(0)) {
				// The parent comparison stops the click that just set current from combining
				// current with its own child in the same frame.
				if (Physics.Raycast(ray, out hit, Mathf.Infinity) && current != hit.transform.gameObject.transform.parent.gameObject) {		
						hit.transform.gameObject.transform.parent = current.transform;
						var meshname = hit.transform.gameObject.name;
						GetComponent<Export>().Fixedtime = Time.time;
						GetComponent<Export>().Note("Combined Parent- "+current.name + " Child- " + meshname);
						// The hit object's parent is now current, so current is the object renamed
						// "Combined"; the note above still shows its earlier name.
						hit.transform.gameObject.transform.parent.name = "Combined";
						current = null;
						GetComponent<Export>().toggleCreateCombine = false;
			}}}
		
		
		
		
        if(GetComponent<Export>().toggleClone && !GetComponent<Export>().doWindowFile) {
		if(ignoringRaycast) return;
		RaycastHit hit = new RaycastHit();
		Ray ray =  Camera.main.ScreenPointToRay(Input.mousePosition);
		
		if(!cloner) {
			GetComponent<Export>().Fixedtime = Time.time;
			GetComponent<Export>().Note("Select Object to Clone");
			}
		
		// The object is picked on button release and inserted on a later button press, so the
		// selecting click cannot also place a copy.
		if(Input.GetMouseButtonUp(0)) {
	        if(!cloner) {
				if (Physics.Raycast(ray, out hit, Mathf.Infinity)) {
						cloner = hit.transform.gameObject.transform.parent.gameObject;
						cloner.transform.position = hit.transform.gameObject.transform.parent.gameObject.transform.position;
						cloner.transform.rotation = hit.transform.gameObject.transform.parent.gameObject.transform.rotation;
			}}}
		
		
		if(cloner) {
			GetComponent<Export>().Fixedtime = Time.time;
			GetComponent<Export>().Note("Point to Insert");
			}


		if(cloner && Input.GetMouseButtonDown(0)) {
						// The copy takes the PPtransform position and this object's rotation, not
						// the rotation of the source.
						Instantiate(cloner, PPtransform.position, transform.rotation);
						GetComponent<Export>().Fixedtime = Time.time;
						GetComponent<Export>().Note("Cloned");
						current = null;
						// cloner itself is left set here and is cleared on the next frame by the
						// toggleClone check above.
						GetComponent<Export>().toggleClone = false;
			}}
		
		
		if(GetComponent<Export>().toggleSmooth && !GetComponent<Export>().doWindowFile) {
		if(ignoringRaycast) return;
		RaycastHit hit = new RaycastHit();
		Ray ray =  Camera.main.ScreenPointToRay(Input.mousePosition);
		
	        if(Input.GetMouseButton(0)) {
				if (Physics.Raycast(ray, out hit, Mathf.Infinity)) {
						GetComponent<Export>().Fixedtime = Time.time;
						GetComponent<Export>().Note("Smoothing Object ..Please Wait");
						// backupmesh runs before smooth, in that order, on the statusholder of the
						// object hit.
						hit.transform.gameObject.GetComponent<statusholder>().backupmesh();
						hit.transform.gameObject.GetComponent<statusholder>().smooth();
						GetComponent<Export>().toggleSmooth = false;
			}}}

		
		if(GetComponent<Export>().toggleDetach && !GetComponent<Export>().doWindowFile) {
		if(ignoringRaycast) return;
		RaycastHit hit = new RaycastHit();
		Ray ray =  Camera.main.ScreenPointToRay(Input.mousePosition);
		
		if(Input.GetMouseButton(0)) {
				if (Physics.Raycast(ray, out hit, Mathf.Infinity)) {
						if(hit.transform.gameObject.transform.parent.transform.childCount < 1) return;
						// The hit object moves under a new "Parent"-tagged object placed at its
						// old parent's pose; being its only child, it supplies the new name.
						GameObject govar = new GameObject("New");
						govar.transform.position = hit.transform.gameObject.transform.parent.transform.position;
						govar.transform.rotation = hit.transform.gameObject.transform.parent.transform.rotation;
						govar.tag = "Parent";
						hit.transform.gameObject.transform.parent = govar.transform;
						govar.name = govar.transform.GetChild(0).gameObject.name;
						GetComponent<Export>().Note("Detached" + govar.transform.GetChild(0).gameObject.name);
						GetComponent<Export>().toggleDetach = false;
			}}}

		
		// Delete only records the pick and opens deletewindow, and unlike the modes above it is
		// not held off while the file window is open.
		if(GetComponent<Export>().toggleDelete ){
		if(ignoringRaycast) return;
		RaycastHit hit = new RaycastHit();
		Ray ray =  Camera.main.ScreenPointToRay(Input.mousePosition);
		
		if(Input.GetMouseButton(0)) {
				if (Physics.Raycast(ray, out hit, Mathf.Infinity)) {
					plane = hit.transform.gameObject;
					deletewindow = true;
					GetComponent<Export>().toggleDelete = false;
			}}}
		
		
		if(GetComponent<Export>().toggleCreateRebuild) {
		RaycastHit hit = new RaycastHit();
		Ray ray =  Camera.main.ScreenPointToRay(Input.mousePosition);		
		
		if(Input.GetMouseButton(0)) {
				if (Physics.Raycast(ray, out hit, Mathf.Infinity)) {
					plane = hit.transform.gameObject;
					// Export.mesh1 is set to the hit object's parent before the rebuild coroutine
					// starts.
					GetComponent<Export>().mesh1 = hit.transform.parent.gameObject;
					GetComponent<Export>().Fixedtime = Time.time;
					GetComponent<Export>().Note("Rebuilding Object..Please Wait");
					StartCoroutine(GetComponent<Export>().rebuild());
					GetComponent<Export>().toggleCreateRebuild = false;
			}}}
		

		// While scaling, every MeshCollider under plane's parent is disabled and newScaleObject
		// runs each frame; when scaling ends, the branch below turns them back on.
		if(GetComponent<Export>().toggleScale) {
			// Between this check and the one in the next branch, a null plane always ends
			// LateUpdate here, so nothing below runs until something has been picked.
			if(!plane) return;
			GameObject parentgo = plane.transform.parent.gameObject;
			for (int i = 0; i< parentgo.transform.childCount; i++)
      		if(parentgo.transform.GetChild(i).gameObject.GetComponent<MeshCollider>().enabled == bo) {
      			EtceteraAndroid.showProgressDialog("Optimizing","Please Wait...");
      			parentgo.transform.GetChild(i).gameObject.GetComponent<MeshCollider>().enabled = false;
      			EtceteraAndroid.hideProgressDialog();
      		}
      		newScaleObject();
		}
		
		
		if(!GetComponent<Export>().toggleScale) {
			if(!plane) return;
			GameObject parentgo = plane.transform.parent.gameObject;
			for (int i = 0; i< parentgo.transform.childCount; i++)
      		if(parentgo.transform.GetChild(i).gameObject.GetComponent<MeshCollider>().enabled != bo) {
      			EtceteraAndroid.showProgressDialog("Applying Collider","Please Wait...");
      			parentgo.transform.GetChild(i).gameObject.GetComponent<MeshCollider>().enabled = true;
      			EtceteraAndroid.hideProgressDialog();
      		}	
		}


		// Vertex drag velocity is applied to the held mesh at the main position and, with symmetry
		// on, again at the mirrored position.
		if(MoveVertVelocity.x != 0 || MoveVertVelocity.y != 0 || MoveVertVelocity.z != 0) {
			if(holdmesh) MoveVerts(holdmesh, holmeshpos, holdmeshpower, holdmeshradius, false);
			if(GetComponent<Export>().toggleSymmetry) MoveVerts(holdmesh, holmeshpos2, holdmeshpower, holdmeshradius, true);
		}

		if(GetComponent<Export>().toggleVertGrab) {
			if(ignoringRaycast) return;
		
			if(plane) {
			
			// On Android vertices are dragged only with exactly one touch, while other platforms
			// drag every frame; with symmetry on, the mirrored side is dragged too.
			if 		(Application.platform == RuntimePlatform.Android) {			
						if(Input.touchCount == 1) {			
							MoveVerts2(false);
							if(GetComponent<Export>().toggleSymmetry) MoveVerts2(true);
						}

						} else {
						MoveVerts2(false);
						if(GetComponent<Export>().toggleSymmetry) MoveVerts2(true);
								
					}		autosubdivide();
			}
		}


		if(GetComponent<Export>().toggleMove) {
			if(ignoringRaycast) return;
			// Move and split both force symmetry off each frame they are active.
			GetComponent<Export>().toggleSymmetry = false;
			
			if(plane) {
			
			if 		(Application.platform == RuntimePlatform.Android) {			
						if(Input.touchCount == 1) 			
							MoveObj(false);
						} else
							MoveObj(false);
						autosubdivide();
			}		
		}


		if(GetComponent<Export>().toggleSplit) {
			GetComponent<Export>().toggleSymmetry = false;
			if(plane) {
			if 		(Application.platform == RuntimePlatform.Android) {			
						if(Input.touchCount == 1) {			
							MoveSlice(false);
						}} else
							MoveSlice(false);
						autosubdivide();
			}}

		if(!GetComponent<Export>().toggleVertGrab) 
				{ 
				// Leaving vertex grab destroys its handles at once and leaves an empty array.
				foreach (GameObject go in handles) UnityEngine.Object.DestroyImmediate(go.gameObject);
				handles = new GameObject[0];		
			} 
		
		
		if(GetComponent<Export>().doWindowTriangles || GetComponent<Export>().doWindowPaint) {
		// Symmetry stays available in the paint window but is forced off in the triangle window.
		if(!GetComponent<Export>().doWindowPaint) GetComponent<Export>().toggleSymmetry = false;
			if(plane) {
				if(!GetComponent<Export>().doUV)DeformMeshTri();
				// Meshes of 500 or more vertices go through Trimode; smaller ones get AddLayer at
				// most once every 10 seconds, timed by FixedTime, a field separate from
				// Export.Fixedtime.
				if(!GetComponent<Export>().doUV && plane.transform.GetComponent<MeshFilter>().mesh.vertexCount >= 500) Trimode(false);
				if(plane.transform.GetComponent<MeshFilter>().mesh.vertexCount < 500 && Time.time > FixedTime) {
					StartCoroutine(AddLayer());
					FixedTime = Time.time + 10f;
				}}
		}
		
        // With both windows closed, the triangle handles, the UV list, the triangle counts and the
        // extruded flag on plane are all reset.
        if(!GetComponent<Export>().doWindowTriangles && !GetComponent<Export>().doWindowPaint) {
					if(handlestri != null) cleartrihandles();
					if(plane) {
						UVEditorC.list.Clear();	
						plane.GetComponent<statusholder>().tricount.Clear();
						plane.GetComponent<statusholder>().extruded = false;
		}}



       // "v" steps texture and mesh history back one slot each, independently, and stops at index
       // 0.
       if (Input.GetKeyDown("v")) {
       	   if(0 < texundocount) {
       	   	 --texundocount;
         		plane.renderer.material.mainTexture = texundo[texundocount];
           }
       	   if(0 < meshcount) {
       	   	 --meshcount;
         		plane.GetComponent<MeshFilter>().mesh = MeshList[meshcount];
       	   }}
       	   
       	    
       if (Input.GetKeyDown("b")) {
       	   // "b" moves forward only into a slot that exists and is non-null: with texundocount 3
       	   // and texundo[4] null, the count stays 3.
       	   if(texundocount + 1 < texundo.Length && texundo[texundocount+1]!=null) {
       	   	 ++texundocount;
         		plane.renderer.material.mainTexture = texundo[texundocount];
           }
       	   if(meshcount + 1 < MeshList.Length && MeshList[meshcount+1]!=null) {
       	   	 ++meshcount;
         		plane.GetComponent<MeshFilter>().mesh = MeshList[meshcount];
       	   }}
       	   
       	   
       	  
	   // Mirrors Export state into local fields that other methods read.
	   texturepaint = GetComponent<Export>().texturepaint;   	   
       symmetry = GetComponent<Export>().toggleSymmetry; 
       // Only toggleObj2 sets ignoringRaycast here; nothing in this method clears it.
       if(GetComponent<Export>().toggleObj2) 
       	ignoringRaycast = true;
       
       	if(!spraytest) return;
       	// The spray preview follows Export.stexture, recaching spraytexture only when the texture
       	// changes, and is destroyed once texture mode is off.
       	if (spraytest.renderer.material.mainTexture != GetComponent<Export>().stexture) {
						spraytest.renderer.material.mainTexture = GetComponent<Export>().stexture;
						spraytexture = (Texture2D)spraytest.renderer.material.mainTexture;
					}						
       if(!GetComponent<Export>().toggleTexture) Destroy(spraytest);
		}
}
