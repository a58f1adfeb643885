/*
 * Edits the vertices and UVs of whatever mesh is under the pointer, and separately drags a whole
 * object, from mouse or single-touch input. TrimodenoRay copies the mesh into local arrays and
 * finds the vertex nearest the hit point. It lets coroutines pick the selection, then moves,
 * rotates or scales the selected vertices (holdv, and holdvSym for the mirrored side) and writes
 * the arrays back at the end. A drag spans many calls, tied together by fields: dragging,
 * dragging2, onetime, onetimeDrag, startpos1/endpos1, lockedpos/lockedpos2, and the
 * screenPointV/offsetV pair that is set while the button is up and read once it is pressed.
 * MoveObj uses the same pointer-offset idea to carry the plane's parent by parenting it under
 * handleparent for the length of the drag.
 */
using System.Collections.Generic;
using UnityEngine;
public partial class PaintVertices : MonoBehaviour
{
    /// <summary>
    /// One call handles one step of input. With sym true it works on the mirrored side (localpos2,
    /// dragVert2, dragging2) and skips the pointer-to-world step, so mousePointVert stays zero and
    /// endpos1 is not updated in that call.
    /// </summary>
    public virtual void TrimodenoRay(bool sym)
    {
        Vector3 mousepos = default(Vector3);
        Vector3 mousePointVert = default(Vector3);
        int dragVert2 = default(int);
        // Leaves before the mesh is read, so nothing is written back.
        if (ignoringRaycast)
        {
            return;
        }
        Vector3 localpos = default(Vector3);
        Vector3 localpos2 = default(Vector3);
        RaycastHit hit = default(RaycastHit);
        // In paint-window mode the method goes on only when add, remove or drag is toggled.
        if (this.gameObject.GetComponent<Export>().doWindowPaint && !this.gameObject.GetComponent<Export>().toggleAddT && !this.gameObject.GetComponent<Export>().toggleRemT && !this.gameObject.GetComponent<Export>().toggleDrag)
        {
            return;
        }
        // The first raycast retargets plane to whatever collider is under the pointer. When
        // nothing is hit the previous plane is kept, so plane must already be set before the first
        // call.
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, float.PositiveInfinity) && hit.transform.gameObject != this.plane)
        {
            this.plane = hit.transform.gameObject;
        }
        // The vertices, triangles and uv properties return copies, so edits to verts and uvs only
        // take effect through the assignments at the end of the method.
        Mesh mesh = this.plane.transform.GetComponent<MeshFilter>().mesh;
        Vector3[] verts = mesh.vertices;
        int[] tris = mesh.triangles;
        Vector2[] uvs = mesh.uv;
        this.cameradist = (this.transform.position - this.plane.transform.position).magnitude;
        // vrad grows with the camera distance and the square of radius: cameradist 10 and radius
        // 0.2 give 10 * 0.2 * 0.2 = 0.4. It is only passed on to create.
        float vrad = this.cameradist * this.radius * radius;
        if (!this.gameObject.GetComponent<Export>().togglePosLock)
        {
            if (this.lockedposlocator)
            {
                Destroy(this.lockedposlocator.gameObject);
            }
            this.lockedpos = Vector3.zero;
        }
        // The first call sets FixedDivideTime to the current time, so the size scan below waits
        // for a later frame.
        if (this.markSubdivision == null)
        {
            this.markSubdivision = new List<int>();
            this.FixedDivideTime = Time.time;
        }
        else
        {
            this.markSubdivision.Clear();
        }
        int i4;
        // Oversized triangles are recorded by the index of their first corner (0, 3, 6, ...), at
        // most once every two seconds. Because the list is cleared on each call, it only holds
        // entries on the call that ran the scan. Example: four triangles where only the second
        // exceeds maxTriangleSize give [3].
        if (Time.time > this.FixedDivideTime)
        {
            i4 = 0;
            // Stopping at Length - 2 keeps i4 + 2 inside the array.
            while (i4 < tris.Length - 2)
            {
                if (this.triangleSize(verts[tris[i4]], verts[tris[i4 + 1]], verts[tris[i4 + 2]]) > this.plane.GetComponent<statusholder>().maxTriangleSize)
                {
                    this.markSubdivision.Add(i4);
                }
                i4 += 3;
            }
            this.FixedDivideTime = Time.time + 2;
        }
        // Drag selection only runs while onetimeDrag is false. Move, scale and rotate set it true,
        // and it goes back to false only when the button is released, so the selection stays fixed
        // while it is being transformed.
        if (!this.onetimeDrag)
        {
            if (this.gameObject.GetComponent<Export>().toggleDragV || this.gameObject.GetComponent<Export>().toggleDrag)
            {
                this.DragSelectMesh2();
                DragSelection2.DragSelectionVert(this.plane, mesh);
                this.holdv = DragSelection2.Vertcount;
                UVEditorC.list = DragSelection2.Vertcount;
                // VertSel starts only when the button was not released this frame and something is
                // selected.
                if (!Input.GetMouseButtonUp(0) && this.holdv.Count > 0)
                {
                    this.StartCoroutine(this.VertSel());
                }
            }
        }
        // The body acts only while the button is up. Its resets repeat for each vertex, but only
        // the first pass changes anything. screenPointV and offsetV end up taken from the last
        // vertex in the array. A mesh with no vertices skips all these resets.
        for (int i2 = 0; i2 < verts.Length; i2 ++)
        {
            if (!Input.GetMouseButton(0))
            {
                if (this.onetime)
                {
                    this.onetime = false;
                }
                if (this.onetime2)
                {
                    this.onetime2 = false;
                }
                if (this.handles.Length > 0)
                {
                    foreach (GameObject c in this.handles)
                    {
                        DestroyImmediate(c.gameObject);
                    }
                    this.handles = (new GameObject[0]);
                }
                if (this.handles2.Length > 0)
                {
                    foreach (GameObject g in this.handles2)
                    {
                        DestroyImmediate(g.gameObject);
                    }
                    this.handles2 = (new GameObject[0]);
                }
                if (!this.gameObject.GetComponent<Export>().togglePosLock)
                {
                    if (this.lockedposlocator)
                    {
                        Destroy(this.lockedposlocator.gameObject);
                    }
                    this.lockedpos = Vector3.zero;
                    this.lockedpos2 = Vector3.zero;
                }
                if (this.onetimeDrag)
                {
                    this.onetimeDrag = false;
                }
                // screenPointV.z is the depth later used to turn the pointer into a world point.
                // offsetV holds the gap between vertex and pointer, so a press does not jump: with
                // the vertex at (1,0,0) and the pointer mapping to (0.8,0,0), offsetV is (0.2,0,0)
                // and mousePointVert starts at the vertex.
                this.screenPointV = Camera.main.WorldToScreenPoint(verts[i2]);
                this.offsetV = verts[i2] - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, this.screenPointV.z));
            }
        }
        // A multi-touch gesture on Android leaves before write-back; no vertex has been changed
        // yet at this point.
        if (Application.platform == RuntimePlatform.Android && Input.touchCount > 1)
        {
            return;
        }
        if (Input.GetMouseButton(0))
        {
            // While pressed, every child of the plane's parent backs up its mesh on every call,
            // before any edit below.
            for (int i3 = 0; i3 < this.plane.transform.parent.gameObject.transform.childCount; i3 ++)
            {
                this.plane.transform.parent.gameObject.transform.GetChild(i3).gameObject.GetComponent<statusholder>().backupmesh();
            }
            if (!sym)
            {
                mousepos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, this.screenPointV.z);
            }
            if (!sym)
            {
                mousePointVert = Camera.main.ScreenToWorldPoint(mousepos) + this.offsetV;
            }
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // The mesh is switched to that of the object actually hit. localpos is the hit point
            // in the plane's local space.
            if (Physics.Raycast(ray, out hit, float.PositiveInfinity))
            {
                mesh = hit.transform.GetComponent<MeshFilter>().mesh;
                localpos = this.plane.transform.worldToLocalMatrix.MultiplyPoint3x4(hit.point);
                if (sym)
                {
                    // The mirror flips local x, so symmetry is across the plane's local YZ plane:
                    // (0.3, 1, 2) becomes (-0.3, 1, 2).
                    localpos2 = new Vector3(-(localpos.x), localpos.y, localpos.z);
                }
                // Vector3.zero stands for "not locked yet" in lockedpos and lockedpos2. The first
                // pressed call under lock fills them further down in this branch.
                if (this.gameObject.GetComponent<Export>().togglePosLock)
                {
                    if (!this.lockedposlocator)
                    {
                        // The lock marker is an instance of PPtransform, tinted red at half alpha.
                        this.lockedposlocator = ((Transform)UnityEngine.Object.Instantiate(this.PPtransform));
                        this.lockedposlocator.renderer.material.color = Color.red;
                        float alpha = 0.5f;
                        Color newColor = this.lockedposlocator.renderer.material.color;
                        newColor.a = alpha;
                        this.lockedposlocator.renderer.material.color = newColor;
                    }
                    if (!sym)
                    {
                        // Once a lock is stored, the nearest-vertex search uses the locked point
                        // instead of the hit point.
                        if (this.lockedpos != Vector3.zero)
                        {
                            localpos = this.lockedpos;
                            this.lockedposlocator.position = this.lockedpos;
                        }
                        else
                        {
                            if (this.lockedpos2 != Vector3.zero)
                            {
                                localpos2 = this.lockedpos2;
                            }
                        }
                    }
                }
                // The nearest-vertex search runs only until a drag starts. After that dragVert
                // stays fixed until release clears dragging.
                if (!this.dragging)
                {
                    if (!this.handle)
                    {
                        this.handle = new GameObject("handle");
                        this.handle.transform.localScale = Vector3.one;
                    }
                    if (!sym)
                    {
                        this.dragVert = this.NearestVert(localpos, mesh.vertices);
                    }
                    // NearestVert returns -1 when no vertex qualifies. The onetime guard stops a
                    // drag from restarting within the same press, and the per-drag counters are
                    // reset here.
                    if (!sym && this.dragVert > -1 && !this.onetime)
                    {
                        this.num = 0f;
                        i4 = 0;
                        this.ThirdScale = 0f;
                        this.onetimeC = false;
                        this.dragging = this.dragVert != -1;
                    }
                }
                if (!this.dragging2)
                {
                    if (sym)
                    {
                        dragVert2 = this.NearestVert(localpos2, mesh.vertices);
                    }
                    if (sym && dragVert2 > -1 && !this.onetime2)
                    {
                        // create runs only while no mirrored lock point is stored.
                        if (this.lockedpos2 == Vector3.zero)
                        {
                            this.create(mesh, dragVert2, vrad, sym);
                        }
                        this.dragging2 = dragVert2 != -1;
                    }
                }
                if (this.gameObject.GetComponent<Export>().togglePosLock)
                {
                    if (!sym && this.lockedpos == Vector3.zero)
                    {
                        this.lockedpos = localpos;
                    }
                    if (sym && this.lockedpos2 == Vector3.zero)
                    {
                        this.lockedpos2 = localpos2;
                    }
                }
            }
            // In paint-window mode the call ends after selection and backups, before any edit, and
            // the mesh is not written back.
            if (this.gameObject.GetComponent<Export>().doWindowPaint)
            {
                return;
            }
            if (this.dragging)
            {
                // An empty selection hands over to SelectTri. A non-empty one with no axis chosen
                // hands over to SelectAxis.
                if (this.holdv.Count == 0)
                {
                    this.StartCoroutine(this.SelectTri());
                }
                if (this.holdv.Count > 0 && this.gameObject.GetComponent<Export>().noaxisselected)
                {
                    this.StartCoroutine(this.SelectAxis());
                }
                this.moveresults = Vector3.zero;
                // On the first call of a drag, startpos1 equals endpos1, so the first delta is
                // zero. A zero mousePointVert, as in sym calls, leaves endpos1 untouched.
                if (!this.onetime)
                {
                    if (mousePointVert != Vector3.zero)
                    {
                        this.endpos1 = mousePointVert;
                        this.startpos1 = this.endpos1;
                    }
                    this.onetime = true;
                }
                if (mousePointVert != Vector3.zero)
                {
                    this.endpos1 = mousePointVert;
                }
                Vector3 translationVector = default(Vector3);
                // The centre comes from the vertices as they were before this call's edits.
                Vector3 center_point = this.SelectionCenterPoint(verts);
                // Scaling reads only a single touch, so mouse input leaves translationVector at
                // zero. A Began touch also sets onetimeDrag, freezing the selection.
                if (this.gameObject.GetComponent<Export>().toggleScaleT && Input.touchCount == 1)
                {
                    this.touch = Input.touches[0];
                    if (this.touch.phase == TouchPhase.Began)
                    {
                        translationVector = Vector3.zero;
                        this.onetimeDrag = true;
                    }
                    else
                    {
                        if (this.touch.phase != TouchPhase.Ended)
                        {
                            if (this.touch.phase == TouchPhase.Moved)
                            {
                                if (this.handlestri != null)
                                {
                                    this.cleartrihandles();
                                }
                                // Only the sign of the vertical swipe matters, not its length. At
                                // 60 frames a second, each moved frame adds about 0.0167 on every
                                // toggled axis. A stationary touch adds nothing.
                                if (this.touch.deltaPosition.y > 0)
                                {
                                    if (this.gameObject.GetComponent<Export>().toggleX)
                                    {
                                        translationVector.x += 1 * Time.deltaTime;
                                    }
                                    if (this.gameObject.GetComponent<Export>().toggleY)
                                    {
                                        translationVector.y += 1 * Time.deltaTime;
                                    }
                                    if (this.gameObject.GetComponent<Export>().toggleZ)
                                    {
                                        translationVector.z += 1 * Time.deltaTime;
                                    }
                                }
                                if (this.touch.deltaPosition.y < 0)
                                {
                                    if (this.gameObject.GetComponent<Export>().toggleX)
                                    {
                                        translationVector.x -= 1 * Time.deltaTime;
                                    }
                                    if (this.gameObject.GetComponent<Export>().toggleY)
                                    {
                                        translationVector.y -= 1 * Time.deltaTime;
                                    }
                                    if (this.gameObject.GetComponent<Export>().toggleZ)
                                    {
                                        translationVector.z -= 1 * Time.deltaTime;
                                    }
                                }
                            }
                        }
                    }
                }
                Vector3 rotationVector = default(Vector3);
                rotationVector = Vector3.zero;
                // Rotation follows the same touch rules as scaling, at 90 degrees a second per
                // toggled axis.
                if (this.gameObject.GetComponent<Export>().toggleRotateT && Input.touchCount == 1)
                {
                    this.touch = Input.touches[0];
                    if (this.touch.phase == TouchPhase.Began)
                    {
                        rotationVector = Vector3.zero;
                        this.onetimeDrag = true;
                    }
                    else
                    {
                        if (this.touch.phase != TouchPhase.Ended)
                        {
                            if (this.touch.phase == TouchPhase.Moved)
                            {
                                if (this.handlestri != null)
                                {
                                    this.cleartrihandles();
                                }
                                if (this.touch.deltaPosition.y > 0)
                                {
                                    if (this.gameObject.GetComponent<Export>().toggleX)
                                    {
                                        // A swipe turns the selection a quarter turn (90
                                        // degrees) a second.
                                        rotationVector.x += 90 * Time.deltaTime;
                                    }
                                    if (this.gameObject.GetComponent<Export>().toggleY)
                                    {
                                        rotationVector.y += 90 * Time.deltaTime;
                                    }
                                    if (this.gameObject.GetComponent<Export>().toggleZ)
                                    {
                                        rotationVector.z += 90 * Time.deltaTime;
                                    }
                                }
                                if (this.touch.deltaPosition.y < 0)
                                {
                                    if (this.gameObject.GetComponent<Export>().toggleX)
                                    {
                                        rotationVector.x -= 90 * Time.deltaTime;
                                    }
                                    if (this.gameObject.GetComponent<Export>().toggleY)
                                    {
                                        rotationVector.y -= 90 * Time.deltaTime;
                                    }
                                    if (this.gameObject.GetComponent<Export>().toggleZ)
                                    {
                                        rotationVector.z -= 90 * Time.deltaTime;
                                    }
                                }
                            }
                        }
                    }
                }
                // The texture's pixel size scales the UV shift below.
                Texture2D uvmap = ((Texture2D)this.plane.transform.gameObject.renderer.material.mainTexture);
                foreach (int j in this.holdv)
                {
                    // Moving applies only when the pointer moved since the last call.
                    if (this.gameObject.GetComponent<Export>().toggleMoveT && this.startpos1 != this.endpos1)
                    {
                        if (this.handlestri != null)
                        {
                            this.cleartrihandles();
                        }
                        this.onetimeDrag = true;
                        // moveresults is the pointer's motion since the last frame, in the plane's
                        // own axes. It is recomputed for each selected vertex but stays the same within one
                        // frame.
                        this.moveresults = this.plane.transform.worldToLocalMatrix.MultiplyVector(this.endpos1 - this.startpos1);
                        // UVs shift by the local move divided by the texture size, with z added to
                        // both. Example: moveresults (2,0,1) on a 256 by 256 texture gives u +=
                        // 3/256 and v += 1/256.
                        uvs[j].x += (moveresults.x + moveresults.z) / (uvmap.width);
                        uvs[j].y += (moveresults.y + moveresults.z) / (uvmap.height);
                        if (this.gameObject.GetComponent<Export>().toggleX)
                        {
                            verts[j].x += moveresults.x;
                        }
                        if (this.gameObject.GetComponent<Export>().toggleY)
                        {
                            verts[j].y += moveresults.y;
                        }
                        if (this.gameObject.GetComponent<Export>().toggleZ)
                        {
                            verts[j].z += moveresults.z;
                        }
                    }
                    // tempvert holds the position after the move but before rotation. The scale
                    // step reads it, so its offset from the centre ignores this frame's rotation.
                    Vector3 tempvert = verts[j];
                    if (this.gameObject.GetComponent<Export>().toggleRotateT)
                    {
                        // Each vertex is turned by this frame's rotation, around the local origin,
                        // not around the selection centre.
                        this.handle.transform.rotation = Quaternion.Euler(rotationVector);
                        verts[j] = this.handle.transform.rotation * tempvert;
                    }
                    if (this.gameObject.GetComponent<Export>().toggleScaleT)
                    {
                        // Each toggled axis pushes the vertex away from the centre (positive
                        // value) or toward it (negative), in proportion to its distance. Example:
                        // translationVector.x 0.0167 with the vertex 2 units right of centre moves
                        // it about 0.033 further right.
                        verts[j] = verts[j] + new Vector3(translationVector.x * (tempvert - center_point).x, translationVector.y * (tempvert - center_point).y, translationVector.z * (tempvert - center_point).z);
                    }
                }
                // Mirrored vertices get the same local move with x negated. dragging2 is set only
                // by sym calls and dragging only by non-sym calls, so this runs once both kinds of
                // call have started a drag in this press.
                if (this.dragging2)
                {
                    foreach (int j2 in this.holdvSym)
                    {
                        if (this.startpos1 != this.endpos1)
                        {
                            this.moveresults = this.plane.transform.worldToLocalMatrix.MultiplyVector(this.endpos1 - this.startpos1);
                            verts[j2] = verts[j2] + new Vector3(-moveresults.x, moveresults.y, moveresults.z);
                        }
                    }
                }
                // Consuming the delta makes the next call measure only new pointer motion.
                this.startpos1 = this.endpos1;
                // AddLayer starts at most once a second, and only while the mesh has fewer than
                // 1000 vertices.
                if (verts.Length < 1000 && !(Time.time <= FixedTime))
                {
                    this.StartCoroutine(this.AddLayer());
                    FixedTime = Time.time + 1;
                }
            }
        }
        else
        {
            // Release clears the drag flags, so the next press searches for a vertex again.
            this.dragging = false;
            this.dragging2 = false;
            this.ViewPoint = Vector3.zero;
            this.once = false;
            this.onetime = false;
        }
        // Writing the arrays back applies this call's edits. Normals and bounds are recalculated
        // so shading and culling follow the new shape.
        mesh.uv = uvs;
        mesh.vertices = verts;
        mesh.RecalculateNormals();
        mesh.RecalculateBounds();
    }
    /// <summary>
    /// Drags the plane's parent object with the pointer. sym is not read.
    /// </summary>
    public virtual void MoveObj(bool sym)
    {
        if (ignoringRaycast)
        {
            return;
        }
        Vector3 localpos = default(Vector3);
        RaycastHit hit = default(RaycastHit);
        // Retargets plane the same way as TrimodenoRay.
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, float.PositiveInfinity) && hit.transform.gameObject != this.plane)
        {
            this.plane = hit.transform.gameObject;
        }
        Mesh mesh = this.plane.transform.GetComponent<MeshFilter>().mesh;
        this.cameradist = (this.transform.position - this.plane.transform.position).magnitude;
        // While the button is up, offsetV is the parent's position minus the pointer's world point
        // at the parent's screen depth. On press, mousePointVert therefore equals the parent's
        // position and the object does not jump.
        if (!Input.GetMouseButton(0))
        {
            if (this.onetime)
            {
                this.onetime = false;
            }
            if (this.handles.Length > 0)
            {
                foreach (GameObject c2 in this.handles)
                {
                    DestroyImmediate(c2.gameObject);
                }
                this.handles = (new GameObject[0]);
            }
            this.screenPointV = Camera.main.WorldToScreenPoint(this.plane.transform.parent.transform.position);
            this.offsetV = this.plane.transform.parent.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, this.screenPointV.z));
        }
        if (Application.platform == RuntimePlatform.Android && Input.touchCount > 1)
        {
            return;
        }
        if (Input.GetMouseButton(0))
        {
            Vector3 mousepos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, this.screenPointV.z);
            Vector3 mousePointVert = Camera.main.ScreenToWorldPoint(mousepos) + this.offsetV;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // The nearest vertex serves only as a grab test: the drag starts when NearestVert
            // finds any vertex of the hit mesh.
            if (Physics.Raycast(ray, out hit, float.PositiveInfinity))
            {
                mesh = hit.transform.GetComponent<MeshFilter>().mesh;
                localpos = this.plane.transform.worldToLocalMatrix.MultiplyPoint3x4(hit.point);
                this.startpos = localpos;
                if (!this.dragging)
                {
                    this.dragVert = this.NearestVert(localpos, mesh.vertices);
                    if (this.dragVert > -1 && !this.onetime)
                    {
                        this.dragging = this.dragVert != -1;
                    }
                }
            }
            // handleparent is moved before the object is parented under it. Re-parenting keeps
            // world position, so the object stays put on the first frame and follows handleparent
            // on later ones.
            if (this.dragging)
            {
                this.handleparent.transform.position = mousePointVert;
                this.plane.transform.parent.gameObject.transform.parent = this.handleparent.transform;
            }
        }
        else
        {
            this.dragging = false;
            this.dragging2 = false;
            this.ViewPoint = Vector3.zero;
            this.once = false;
            // Release moves the object to the scene root at its current world position. A parent
            // it had before the drag is not restored.
            this.plane.transform.parent.gameObject.transform.parent = null;
        }
    }
}
