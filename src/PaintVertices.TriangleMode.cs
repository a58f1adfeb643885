/*
 * Drags, moves, rotates and scales the selected vertices of the mesh under the pointer, one frame
 * per call. Trimode finds the object under the mouse ray, refreshes the vertex selection (holdv)
 * through the drag-selection helpers, then, while the left button is held, turns the frame's
 * pointer motion or single-touch swipe into plane-local changes to positions and UVs and writes
 * them back. Fields such as dragging, onetime, startpos1/endpos1 and lockedpos carry a drag across
 * frames, and releasing the button clears them. With sym the pointer X is mirrored, and holdvSym
 * moves with X negated.
 */
using UnityEngine;

public partial class PaintVertices : MonoBehaviour{

	public virtual void Trimode(bool sym)
	{	

		if (ignoringRaycast) return;

		Vector3 b = Vector3.zero;
		Vector3 b2 = Vector3.zero;
		int dragVert2 = 0;
		Vector3 curScreenPoint = Vector3.zero;
		Vector3 curScreenPoints = Vector3.zero;
		Vector3 curScreenPosition = Vector3.zero;
		Vector3 curScreenPositions = Vector3.zero;
		int selIndHit = 0;
		RaycastHit hit;
		RaycastHit hit2;

		// Painting mode is left early unless an add, remove or drag tool is active. In the later
		// painting path, such frames still select and hit-test but return at the doWindowPaint
		// check before editing.
		if (gameObject.GetComponent<Export>().doWindowPaint && !gameObject.GetComponent<Export>().toggleAddT && !gameObject.GetComponent<Export>().toggleRemT && !gameObject.GetComponent<Export>().toggleDrag) return;

		// plane follows whatever the pointer hits, so the arrays below come from the object under
		// the cursor. Without a hit, the previous plane stays.
		if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit)) if (hit.transform.gameObject!=plane) plane = hit.transform.gameObject;

		Mesh m = plane.transform.GetComponent<MeshFilter>().mesh;
		Vector3[] v = m.vertices;
		int[] t = m.triangles;
		Vector2[] uvs = m.uv;
		Vector3[] n = m.normals;
		
		cameradist = (transform.position - plane.transform.position).magnitude;
		// radiusWorld grows with distance to the plane and with radius squared, and is only handed
		// to create. For example, distance 10 with radius 0.5 gives 2.5.
		float radiusWorld = cameradist * radius * radius;
		float radiusWorld2 = radiusWorld * radiusWorld;
		
		float pullValue = cameradist * pull * radius;

		if (!gameObject.GetComponent<Export>().togglePosLock){
			if (lockedposlocator) Destroy(lockedposlocator.gameObject);
			lockedpos=Vector3.zero;
		}

		selIndHit = 0;

		Vector3 upVector = transform.TransformDirection(new Vector3(0.0f,0.0f,1.0f));
		Vector3 rightVector = transform.TransformDirection(new Vector3(1.0f,0.0f,0.0f));
		Vector3 leftVector = transform.TransformDirection(new Vector3(-1.0f,0.0f,0.0f));
		Vector3 downVector = transform.TransformDirection(new Vector3(0.0f,1.0f,0.0f));
		Vector3 upDownVector = transform.TransformDirection(new Vector3(0.0f,-1.0f,0.0f));
		Vector3 upRightVector = transform.TransformDirection(new Vector3(1.0f,1.0f,0.0f));
		Vector3 upLeftVector = transform.TransformDirection(new Vector3(-1.0f,1.0f,0.0f));
		Vector3 rightDownVector = transform.TransformDirection(new Vector3(1.0f,-1.0f,0.0f));
		Vector3 leftDownVector = transform.TransformDirection(new Vector3(-1.0f,-1.0f,0.0f));
		Vector3 normalVector = transform.TransformDirection(Vector3.forward);

		Matrix4x4 w2lTrans = plane.transform.worldToLocalMatrix;

		 // onetimeDrag is set once a move, scale or rotate swipe starts. It freezes the selection
		 // until the button is released and the loop below clears it.
		 if (!onetimeDrag ) if (gameObject.GetComponent<Export>().toggleDragV || gameObject.GetComponent<Export>().toggleDrag){
			DragSelectMesh2();
			DragSelection2.DragSelectionVert(plane,m);
			holdv = DragSelection2.Vertcount;
             UVEditorC.list = DragSelection2.Vertcount;
 
            if (!Input.GetMouseButtonUp(0) && holdv.Count > 0)StartCoroutine(VertSel());
        }

		// The body acts only while the button is up. The handle arrays are emptied on the first
		// pass, so later passes skip that part. After the loop, screenPointV and offsetV hold the
		// last vertex's screen depth and pointer offset.
		for (int i = 0; i < v.Length; i++) {
			if(!Input.GetMouseButton(0)){
				if (onetime)onetime = false;
				if (onetime2)onetime2 = false;

				if (handles.Length>0){
					foreach (GameObject go2 in handles) DestroyImmediate(go2.gameObject);
					handles=new GameObject[0];
				}
				if (handles2.Length>0){
					foreach (GameObject go2 in handles2) DestroyImmediate(go2.gameObject);
					handles2=new GameObject[0];
				}

				if (!gameObject.GetComponent<Export>().togglePosLock){
					if (lockedposlocator) Destroy(lockedposlocator.gameObject);
					lockedpos=Vector3.zero;
					lockedpos2=Vector3.zero;
				}

				if (onetimeDrag)onetimeDrag=false;

				Vector3 pointV = Camera.main.WorldToScreenPoint(uvs[i]);
				screenPointV = Camera.main.WorldToScreenPoint(v[i]);
				offsetV = v[i] - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPointV.z));
			}
		}

		// On Android a multi-touch frame returns here, before any mesh write or normal
		// recalculation.
		if (Application.platform == RuntimePlatform.Android && Input.touchCount > 1) return;

		if (Input.GetMouseButton(0)) {

			int u=0;
			// Every sibling under plane's parent backs up its mesh on each held frame, before this
			// frame's edit.
			for (;u<plane.transform.parent.gameObject.transform.childCount; u++)plane.transform.parent.gameObject.transform.GetChild(u).gameObject.GetComponent<statusholder>().backupmesh();

			if (!sym) curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPointV.z);
			// Mirrored pointer: on a 1080-pixel-wide screen, x 300 becomes 780. In sym mode
			// curScreenPosition stays zero, so endpos1 is not updated from it.
			if (sym) curScreenPoints = new Vector3(Screen.width-Input.mousePosition.x, Input.mousePosition.y, screenPointV.z);

			if (!sym) curScreenPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offsetV;
			if (sym) curScreenPositions = Camera.main.ScreenToWorldPoint(curScreenPoints) + offsetV;

			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

			if (Physics.Raycast(ray, out hit)){

				MeshFilter nMesh;
				nMesh = hit.collider.GetComponent<MeshFilter>(); 
				
				m = hit.transform.GetComponent<MeshFilter>().mesh;
				// b is the hit point in plane-local space, matching the space of m.vertices for
				// NearestVert.
				b = plane.transform.worldToLocalMatrix.MultiplyPoint3x4(hit.point);

				// Mirror across local X: (0.3, 1, 2) becomes (-0.3, 1, 2).
				if (sym) b2 = new Vector3(-b.x,b.y,b.z);

				if (gameObject.GetComponent<Export>().togglePosLock){
					if (!lockedposlocator){
						lockedposlocator = Instantiate(PPtransform) as Transform;
						lockedposlocator.renderer.material.color = Color.red;
						float colr;
						Color clr = lockedposlocator.renderer.material.color;
						clr.a = colr = 0.5f; 
						lockedposlocator.renderer.material.color = clr;
					}
					// Vector3.zero means "not locked yet". A lock point exactly at the local
					// origin is therefore recorded again each frame.
					if (!sym) { if (lockedpos!=Vector3.zero) {
						b = lockedpos;
						lockedposlocator.position = lockedpos;
					}} else if (lockedpos2 != Vector3.zero)  b2 = lockedpos2;
				}

				if ( !dragging ){
					if ( !handle ){
						handle = new GameObject("handle");
						handle.transform.localScale = Vector3.one;
					}
					if (!sym) dragVert = NearestVert(b,m.vertices);
					// A drag begins only when NearestVert returns a valid index (above -1) and
					// onetime is still false, so the scale counters reset once per press.
					if (!sym && dragVert > -1 && !onetime){
						num=0;
						SecondScale=0;
						ThirdScale=0;
						onetimeC=false;
						dragging = (!( dragVert == -1 ));
					} 
				}

				if ( !dragging2 ) {
					if (sym) dragVert2 = NearestVert(b2,m.vertices);
					if (sym && dragVert2 > -1 && !onetime2){
						// create is skipped once a mirrored lock point exists.
						if (lockedpos2 == Vector3.zero) create(m,dragVert2,radiusWorld,sym); 
						dragging2 = (!( dragVert2 == -1 ));
					}
				}

				if (gameObject.GetComponent<Export>().togglePosLock){
					if (!sym && lockedpos == Vector3.zero) lockedpos = b;
					if (sym && lockedpos2 == Vector3.zero) lockedpos2 = b2;
					}

			}
		
		if (gameObject.GetComponent<Export>().doWindowPaint)return;


			if (dragging) {
				// With nothing selected, SelectTri runs instead of editing. With a selection but
				// no axis chosen, SelectAxis runs.
				if (holdv.Count == 0)  StartCoroutine(SelectTri());
				if (holdv.Count > 0 && gameObject.GetComponent<Export>().noaxisselected)  StartCoroutine(SelectAxis());

				if (gameObject.GetComponent<Export>().togglePosLock) { }
				moveresults = Vector3.zero;

				// On the first held frame, start and end are the same point, so nothing moves
				// until the pointer does.
				if ( !onetime ) {
					if (curScreenPosition != Vector3.zero) {
						endpos1 = curScreenPosition;
						startpos1 = endpos1;
					}
					onetime = true;
				}
				if (curScreenPosition != Vector3.zero) endpos1 = curScreenPosition;


				Vector3 vecMove = Vector3.zero;
				Vector3 selcenter = SelectionCenterPoint(v);

				// Scale swipe: each Moved frame adds ±deltaTime per toggled axis. For example, at
				// deltaTime 0.02 an upward swipe gives 0.02.
				if (gameObject.GetComponent<Export>().toggleScaleT && Input.touchCount==1){
					touch  = Input.touches [0];
					if ( touch.phase == TouchPhase.Began) {
						vecMove = Vector3.zero;
						onetimeDrag = true;
					} else if ( touch.phase == TouchPhase.Stationary||touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended ) {
					} else if ( touch.phase == TouchPhase.Moved ) {
						if (handlestri!=null)cleartrihandles();
							if (touch.deltaPosition.y > 0){
								if (gameObject.GetComponent<Export>().toggleX) vecMove.x = vecMove.x + 1*Time.deltaTime;
								if (gameObject.GetComponent<Export>().toggleY) vecMove.y = vecMove.y + 1*Time.deltaTime;
								if (gameObject.GetComponent<Export>().toggleZ) vecMove.z = vecMove.z + 1*Time.deltaTime;
							}
							if (touch.deltaPosition.y < 0){
								if (gameObject.GetComponent<Export>().toggleX) vecMove.x = vecMove.x - 1*Time.deltaTime;
								if (gameObject.GetComponent<Export>().toggleY) vecMove.y = vecMove.y - 1*Time.deltaTime;
								if (gameObject.GetComponent<Export>().toggleZ) vecMove.z = vecMove.z - 1*Time.deltaTime;
							}
						}
				}
				Vector3 vecMove2;
				vecMove2 = Vector3.zero;
				if (gameObject.GetComponent<Export>().toggleRotateT && Input.touchCount==1){
					touch  = Input.touches [0];
					if ( touch.phase == TouchPhase.Began) {
						vecMove2 = Vector3.zero;
						onetimeDrag = true;
					} else if ( touch.phase == TouchPhase.Stationary ||touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended ) {
					} else if ( touch.phase == TouchPhase.Moved ) {
						if (handlestri!=null)cleartrihandles();
							if (touch.deltaPosition.y > 0){
								// A swipe turns the selection a quarter turn (90 degrees) a second.
								if (gameObject.GetComponent<Export>().toggleX) vecMove2.x = vecMove2.x + 90*Time.deltaTime;
								if (gameObject.GetComponent<Export>().toggleY) vecMove2.y = vecMove2.y + 90*Time.deltaTime;
								if (gameObject.GetComponent<Export>().toggleZ) vecMove2.z = vecMove2.z + 90*Time.deltaTime;
							}
							if (touch.deltaPosition.y < 0){
								if (gameObject.GetComponent<Export>().toggleX) vecMove2.x = vecMove2.x - 90*Time.deltaTime;
								if (gameObject.GetComponent<Export>().toggleY) vecMove2.y = vecMove2.y - 90*Time.deltaTime;
								if (gameObject.GetComponent<Export>().toggleZ) vecMove2.z = vecMove2.z - 90*Time.deltaTime;
							}
						}

				}

			 	Texture2D Vt2d = plane.transform.gameObject.renderer.material.mainTexture as Texture2D;
		
				for (int j=0; j<holdv.Count; j++) {
	
					int i = holdv[j];

					// moveresults is the world pointer delta turned into a plane-local direction.
					// MultiplyVector drops the plane's translation. The UVs shift even on axes
					// whose toggle is off.
					if (gameObject.GetComponent<Export>().toggleMoveT && startpos1 != endpos1){
						if (handlestri!=null)cleartrihandles();
						onetimeDrag=true;
						moveresults = plane.transform.worldToLocalMatrix.MultiplyVector(endpos1-startpos1);

						// UVs shift by the local move divided by texture size, with Z added
						// to both U and V; the plane needs a Texture2D main texture or this
						// throws.
						uvs[i].x = uvs[i].x + (moveresults.x+moveresults.z)/Vt2d.width;
						uvs[i].y = uvs[i].y + (moveresults.y+moveresults.z)/Vt2d.height;



						if (gameObject.GetComponent<Export>().toggleX) v[i].x = v[i].x + moveresults.x;
						if (gameObject.GetComponent<Export>().toggleY) v[i].y = v[i].y + moveresults.y;
						if (gameObject.GetComponent<Export>().toggleZ) v[i].z = v[i].z + moveresults.z;
						
					}
				
				// Rotation and scale both start from localPos2, the position after this frame's
				// move.
				Vector3 localPos2 = v[i];

				 	if (gameObject.GetComponent<Export>().toggleRotateT) {
						handle.transform.rotation = Quaternion.Euler(vecMove2);
						// This frame's turn is applied to each vertex position directly, so
						// rotation is about the local origin, not the selection centre.
						v[i] = handle.transform.rotation * localPos2;
					}

					// Scale pushes each vertex away from the selection centre in proportion to its
					// offset. A vertex 1 unit right of the centre, with vecMove.x at 0.02, moves
					// out by 0.02, a ×1.02 stretch along X.
					if (gameObject.GetComponent<Export>().toggleScaleT) v[i] +=  new Vector3(vecMove.x*( localPos2-selcenter).x, vecMove.y*( localPos2-selcenter).y, vecMove.z*( localPos2-selcenter).z);
				}

				// The mirrored pass sits inside the dragging block. It runs only while a
				// non-mirrored drag is active, and it applies the same local delta with X negated.
				if (dragging2) {
					for (int h=0; h<holdvSym.Count; h++) {
						int hh = holdvSym[h];
						if (startpos1 != endpos1) {
							moveresults = plane.transform.worldToLocalMatrix.MultiplyVector(endpos1-startpos1);
							v[hh]+=new Vector3(-moveresults.x,moveresults.y,moveresults.z);
						}
				}

			}


			// Resetting the start makes each frame's delta incremental. A pointer going from 5 to
			// 7 to 8 moves the vertices 2 and then 1.
			startpos1= endpos1;
			// AddLayer is started at most once a second, and only for meshes under 1000 vertices.
			// FixedTime holds the next allowed time.
			if (v.Length < 1000 && Time.time > FixedTime){
				StartCoroutine(AddLayer());
				FixedTime=Time.time + 1;
			}
			}

		// The edited copies are written back on every held frame. Mesh properties return copies,
		// so without this the edits are lost.
		m.uv= uvs;

		m.vertices=v;

		} else {
			// Releasing the button ends both drags and clears the first-frame flags, so the next
			// press picks a vertex again.
			dragging=false;
			dragging2=false;
			ViewPoint = Vector3.zero;
			once=false;
			onetime=false;
		}
		
		// Normals and bounds are rebuilt after every frame that gets this far, including button-up
		// frames.
		m.RecalculateNormals();
		m.RecalculateBounds();
	}
}
