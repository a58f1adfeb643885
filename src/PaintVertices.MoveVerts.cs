/*
 * Deforms meshes for sculpting. MoveVerts pushes vertices near a point along the falloff-weighted
 * mean normal of that region. CreateAmesh copies the vertices within a radius into a new
 * GameObject. MoveVerts2 picks a vertex under the mouse and drags a group of vertices with it. All
 * three use the same radius test on squared distance and pick a falloff curve from the fallOff
 * field, reading their toggles and sliders from an Export component on the same GameObject.
 * Position locking is shared state: lockedpos and lockedpos2 hold the first touched point, with
 * Vector3.zero meaning unset, and a red half-transparent locator marks it until the lock toggle is
 * switched off.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class PaintVertices : MonoBehaviour
{
    /// <summary>
    /// Moves every vertex within inRadius of position along one shared direction, scaled per vertex
    /// by the falloff curve and the Export sliders, then writes the array back and recalculates
    /// normals and bounds. With sym set, the x component is applied mirrored, and the locked
    /// positions are neither used nor recorded.
    /// </summary>
    public virtual  void MoveVerts( Mesh mesh,  Vector3 position,  float power,  float inRadius,  bool sym)
    {
        float tempfloat= gameObject.GetComponent<Export>().hSliderTime;
        int ctr = 0;
        Vector3[] verts = mesh.vertices;
        Vector2[] uvs = mesh.uv;
        Vector3[] normals = mesh.normals;
        // Radius is squared so each vertex can be tested on sqrMagnitude, taking a square root
        // only for vertices in range. With inRadius 2, rad is 4, and a vertex 1.5 away (2.25) is
        // inside; the test is inclusive at the edge.
        float rad = inRadius * inRadius;
        float tempfloat1 = gameObject.GetComponent<Export>().hSliderMoveStr;
        // While the lock is on, a stored lock point replaces the incoming position, so repeated
        // strokes keep acting on the first spot touched.
        if (gameObject.GetComponent<Export>().togglePosLock)
        {
            if (!lockedposlocator)
            {
                // The locator is created once and reused until the lock is turned off, which
                // destroys it.
                lockedposlocator = (Transform)Instantiate(PPtransform);
                lockedposlocator.renderer.material.color = Color.red;
                float alpha = 0.5f;
                Color color = lockedposlocator.renderer.material.color;
                color.a = alpha;
                lockedposlocator.renderer.material.color = color;
            }
            if (!sym)
            {
                // Zero means "not yet recorded", so a lock point exactly at the origin can't be
                // stored or used.
                if (lockedpos != Vector3.zero)
                {
                    position = lockedpos;
                    lockedposlocator.position = lockedpos;
                }
                else
                {
                    // When only lockedpos2 is set, it moves position but the locator is left where
                    // it is.
                    if (lockedpos2 != Vector3.zero)
                    {
                        position = lockedpos2;
                    }
                }
            }
        }
        if (!gameObject.GetComponent<Export>().togglePosLock)
        {
            if (lockedposlocator)
            {
                Destroy(lockedposlocator.gameObject);
            }
            // Clearing both points means the next touch with the lock on records fresh ones.
            lockedpos = Vector3.zero;
            lockedpos2 = Vector3.zero;
        }
        // First pass: a falloff-weighted sum of the normals of in-range vertices, normalized to
        // one direction shared by every vertex moved below. If nothing is in range, or the normals
        // cancel, the result is zero and no vertex moves.
        Vector3 weightCenter = Vector3.zero;
        for (int i = 0; i < verts.Length; ++i)
        {
            float tempsqrmagnitude = (verts[i] - position).sqrMagnitude;
            float sqrdist = tempsqrmagnitude;
            if (!(sqrdist <= rad))
            {
                continue;
            }
            float dist = Mathf.Sqrt(sqrdist);
            // This pass always uses linear falloff, whatever curve is chosen, so vertices near the
            // centre dominate the direction.
            float coeff = LinearFalloff(dist, inRadius);
            weightCenter += (coeff * normals[i]);
        }
        weightCenter = weightCenter.normalized;
        for (int i = 0; i < verts.Length; ++i)
        {
            float tempsqrmagnitude1 = (verts[i] - position).sqrMagnitude;
            float sqrdist1 = tempsqrmagnitude1;
            if (!(sqrdist1 <= rad))
            {
                continue;
            }
            float dist1 = Mathf.Sqrt(sqrdist1);
            // The chosen curve sets how strongly each vertex moves: Gauss and Needle have their
            // own curves, and any other value falls back to linear.
            FallOff tempfallOff = fallOff;
            float coeffd;
            if (tempfallOff == FallOff.Gauss)
            {
                coeffd = GaussFalloff(dist1, inRadius);
            }
            else
            {
                if (tempfallOff == FallOff.Needle)
                {
                    coeffd = NeedleFalloff(dist1, inRadius);
                }
                else
                {
                    coeffd = LinearFalloff(dist1, inRadius);
                }
            }
            // Touch input is sampled once per in-range vertex, so these branches run as many times
            // per call as there are vertices inside the radius.
            if (Input.touchCount < 1)
            {
                MoveVertVelocity.x = Mathf.SmoothDamp(MoveVertVelocity.x, 0, ref xVelocity, (Time.deltaTime * 5));
                MoveVertVelocity.y = Mathf.SmoothDamp(MoveVertVelocity.y, 0, ref yVelocity, (Time.deltaTime * 5));
                MoveVertVelocity.z = Mathf.SmoothDamp(MoveVertVelocity.z, 0, ref zVelocity, (Time.deltaTime * 5));
            }
            if (Input.touchCount == 1)
            {
                touch = Input.touches[0];
                if (touch.phase == TouchPhase.Began)
                {
                    MoveVertVelocity.x = 0;
                    MoveVertVelocity.y = 0;
                    MoveVertVelocity.z = 0;
                }
                else
                {
                    if (touch.phase == TouchPhase.Stationary)
                    {
                        MoveVertVelocity.x = 0;
                        MoveVertVelocity.y = 0;
                        MoveVertVelocity.z = 0;
                    }
                    else
                    {
                        if (touch.phase == TouchPhase.Moved)
                        {
                            // On the first moving touch with the lock on, the current position
                            // becomes lockedpos; a later one fills lockedpos2, and after that both
                            // stay fixed.
                            if (gameObject.GetComponent<Export>().togglePosLock && !sym)
                            {
                                if (lockedpos == Vector3.zero)
                                {
                                    lockedpos = position;
                                }
                                else
                                {
                                    if (lockedpos2 == Vector3.zero)
                                    {
                                        lockedpos2 = position;
                                    }
                                }
                            }
                            MoveVertVelocity.x = (touch.deltaPosition.x / tempfloat1);
                            MoveVertVelocity.y = (touch.deltaPosition.y / tempfloat1);
                            MoveVertVelocity.z = ((touch.deltaPosition.x / tempfloat1) + (touch.deltaPosition.y / tempfloat1));
                            // With no axis chosen, the SelectAxis coroutine is started, and it can
                            // be started again for each vertex in the same call.
                            if (gameObject.GetComponent<Export>().noaxisselected)
                            {
                                StartCoroutine(SelectAxis());
                            }
                        }
                    }
                }
            }
            if (gameObject.GetComponent<Export>().toggleFine)
            {
                if (gameObject.GetComponent<Export>().toggleX)
                {
                    MoveVertVelocity.x = power;
                }
                if (gameObject.GetComponent<Export>().toggleY)
                {
                    MoveVertVelocity.y = power;
                }
                if (gameObject.GetComponent<Export>().toggleZ)
                {
                    MoveVertVelocity.z = power;
                }
                if (gameObject.GetComponent<Export>().noaxisselected)
                {
                    StartCoroutine(SelectAxis());
                }
            }
            if (Input.GetKeyDown(KeyCode.M))
            {
                MoveVertVelocity.y = (MoveVertVelocity.y - 1);
            }
            // Sets the step for this vertex: the shared direction times the falloff coefficient,
            // the move slider and power, divided by the time slider. For example, coeffd 0.5,
            // hSliderMove 2, power 1 and hSliderTime 4 give a step of 0.25 units along
            // weightCenter. A zero time slider yields infinite or NaN components.
            MoveVertVelocity = weightCenter * coeffd * gameObject.GetComponent<Export>().hSliderMove * power / tempfloat;
            // monitor ends up holding the coefficient of the last vertex moved.
            monitor = coeffd;
            // Axes left unticked in Export are zeroed, so movement is confined to the chosen axes.
            if (!gameObject.GetComponent<Export>().toggleX)
            {
                MoveVertVelocity.x = 0;
            }
            if (!gameObject.GetComponent<Export>().toggleY)
            {
                MoveVertVelocity.y = 0;
            }
            if (!gameObject.GetComponent<Export>().toggleZ)
            {
                MoveVertVelocity.z = 0;
            }
            if (!sym)
            {
                verts[i].x = (verts[i].x + MoveVertVelocity.x);
                verts[i].y = (verts[i].y + MoveVertVelocity.y);
                verts[i].z = (verts[i].z + MoveVertVelocity.z);
            }
            else
            {
                // The mirrored side subtracts the x step, giving a matching push on the other half
                // of a model symmetric about x = 0.
                verts[i].x = (verts[i].x - MoveVertVelocity.x);
                verts[i].y = (verts[i].y + MoveVertVelocity.y);
                verts[i].z = (verts[i].z + MoveVertVelocity.z);
            }
        }
        print(("counts in radius:" + ctr));
        print(("verts:" + verts.Length));
        // The edited array takes effect only when assigned back; normals and bounds are then
        // rebuilt so lighting and culling follow the new shape.
        mesh.vertices = verts;
        mesh.RecalculateNormals();
        mesh.RecalculateBounds();
    }

    /// <summary>
    /// Displaces vertices in range like MoveVerts, then copies the first ctr vertices, uvs and
    /// indices into a new GameObject named "test": the in-range vertices and uvs, in order, with
    /// every three of them making one triangle.
    /// </summary>
    public virtual  void CreateAmesh( Mesh mesh,  Vector3 position,  float power,  float inRadius)
    {
        int ctr = 0;
        Vector3[] verts = mesh.vertices;
        Vector3[] normals = mesh.normals;
        Vector2[] uvs = mesh.uv;
        int[] tris = mesh.triangles;
        float rad = inRadius * inRadius;
        Vector3 weightCenter = Vector3.zero;
        // Same falloff-weighted mean normal as in MoveVerts, always with linear falloff.
        for (int i = 0; i < verts.Length; ++i)
        {
            float tempsqrmagnitude = (verts[i] - position).sqrMagnitude;
            float sqrdist = tempsqrmagnitude;
            if (!(sqrdist <= rad))
            {
                continue;
            }
            float dist = Mathf.Sqrt(sqrdist);
            float coeff = LinearFalloff(dist, inRadius);
            weightCenter += (coeff * normals[i]);
        }
        weightCenter = weightCenter.normalized;
        for (int i = 0; i < verts.Length; ++i)
        {
            float tempsqrmagnitude1 = (verts[i] - position).sqrMagnitude;
            float sqrdist1 = tempsqrmagnitude1;
            if (!(sqrdist1 <= rad))
            {
                continue;
            }
            float dist1 = Mathf.Sqrt(sqrdist1);
            FallOff tempfallOff = fallOff;
            float coeffd;
            if (tempfallOff == FallOff.Gauss)
            {
                coeffd = GaussFalloff(dist1, inRadius);
            }
            else
            {
                if (tempfallOff == FallOff.Needle)
                {
                    coeffd = NeedleFalloff(dist1, inRadius);
                }
                else
                {
                    coeffd = LinearFalloff(dist1, inRadius);
                }
            }
            // Fine mode adds a fixed offset from xstrength, ystrength and zstrength; pull/push
            // adds the normal-direction step. Both can apply to the same vertex.
            if (gameObject.GetComponent<Export>().toggleFine)
            {
                verts[i] += new Vector3(xstrength, ystrength, zstrength);
            }
            if (gameObject.GetComponent<Export>().togglePullPush)
            {
                verts[i] += weightCenter * coeffd * power;
            }
            // ctr counts the in-range vertices and sizes the new arrays below.
            ++ctr;
        }
        print(("counts " + ctr));
        Vector3[] newvert = new Vector3[ctr];
        Vector2[] newuv = new Vector2[ctr];
        int[] newtris = new int[ctr];
        print(("newvert" + newvert.Length));
        print(("newuv" + newuv.Length));
        print(("newtris" + newtris.Length));
        int n = newtris.Length;
        float num = n;
        // Dividing by three until the value is 1 or no longer positive lets the method continue
        // only when the count is a power of three. A count of 9 goes 9, 3, 1 and continues. A
        // count of 6 goes 6, 2, 0.67 and so on down to zero, and the method then returns. A count
        // of 0 skips the loop and returns. Each step prints num.
        for (; (num != 1) && (num > 0); print(("num " + num)))
        {
            num /= 3;
        }
        if (!(num == 1))
        {
            return;
        }
        // Second pass: the same range test and displacement are applied again, and the vertices
        // are copied. Range is re-tested against the positions the first pass already moved.
        ctr = 0;
        for (int i = 0; i < verts.Length; ++i)
        {
            float tempsqrmagnitude2 = (verts[i] - position).sqrMagnitude;
            float sqrdist2 = tempsqrmagnitude2;
            if (!(sqrdist2 <= rad))
            {
                continue;
            }
            float dist2 = Mathf.Sqrt(sqrdist2);
            FallOff tempfallOff1 = fallOff;
            float coeffd;
            if (tempfallOff1 == FallOff.Gauss)
            {
                coeffd = GaussFalloff(dist2, inRadius);
            }
            else
            {
                if (tempfallOff1 == FallOff.Needle)
                {
                    coeffd = NeedleFalloff(dist2, inRadius);
                }
                else
                {
                    coeffd = LinearFalloff(dist2, inRadius);
                }
            }
            if (gameObject.GetComponent<Export>().toggleFine)
            {
                verts[i] += new Vector3(xstrength, ystrength, zstrength);
            }
            if (gameObject.GetComponent<Export>().togglePullPush)
            {
                verts[i] += weightCenter * coeffd * power;
            }
            newvert[ctr] = verts[i];
            newuv[ctr] = uvs[i];
            // Triangle indices are just 0, 1, 2, ... in copy order, so the vertices are joined in
            // consecutive triples.
            newtris[ctr] = ctr;
            ++ctr;
        }
        print(("counts in radius:" + ctr));
        print(("verts:" + verts.Length));
        // The new object gets its own renderer and filter; the source mesh's vertex array isn't
        // assigned back here, so only the copies carry the displacement.
        GameObject test = new GameObject("test", new System.Type[] {typeof(MeshRenderer), typeof(MeshFilter)});
        Mesh nextmesh = test.GetComponent<MeshFilter>().mesh;
        // Vertices are assigned before triangles because Unity checks triangle indices against the
        // current vertex count.
        nextmesh.vertices = newvert;
        nextmesh.uv = newuv;
        nextmesh.triangles = newtris;
        nextmesh.RecalculateNormals();
        nextmesh.Optimize();
    }

    /// <summary>
    /// Drag step, meant to run each frame. It picks the mesh under the mouse and, while the button
    /// is held, moves the vertices listed in holdv (and holdvSym for the mirrored side) by how far
    /// the drag point moved since the last call. Returns at once while ignoringRaycast is set.
    /// </summary>
    public virtual  void MoveVerts2( bool sym)
    {
        if (ignoringRaycast)
        {
            return;
        }
        Vector3 pos = default(Vector3);
        Vector3 pos2 = default(Vector3);
        int ctr = 0;
        RaycastHit ray1;
        RaycastHit hit;
        // plane switches to whatever the mouse ray hits; on a miss the previous plane is kept, so
        // plane must already be set the first time.
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ray1, float.PositiveInfinity) && ray1.transform.gameObject != plane)
        {
            plane = ray1.transform.gameObject;
        }
        Mesh mesh = plane.transform.GetComponent<MeshFilter>().mesh;
        Vector3[] verts = mesh.vertices;
        int[] triangles = mesh.triangles;
        Vector2[] uvs = mesh.uv;
        Vector3[] normals = mesh.normals;
        cameradist = (transform.position - plane.transform.position).magnitude;
        // The brush radius grows with camera distance. For example, cameradist 10 and radius 0.5
        // give rad 2.5 and sqrRad 6.25.
        float rad = cameradist * radius * radius;
        float sqrRad = rad * rad;
        float holdrad = cameradist * pull * radius;
        // Only lockedpos is cleared here; lockedpos2 is cleared in the vertex loop once the button
        // is up.
        if (!gameObject.GetComponent<Export>().togglePosLock)
        {
            if (lockedposlocator)
            {
                Destroy(lockedposlocator.gameObject);
            }
            lockedpos = Vector3.zero;
        }
        if (markSubdivision == null)
        {
            markSubdivision = new List<int>();
            FixedDivideTime = Time.time;
        }
        // At most once every two seconds, the start index of each triangle larger than the plane's
        // maxTriangleSize is added to markSubdivision. The list isn't cleared here, so a triangle
        // that stays too big is added again on each scan.
        if (Time.time > FixedDivideTime)
        {
            for (int i = 0; i < triangles.Length - 2; i += 3)
            {
                if (triangleSize(verts[triangles[i]], verts[triangles[i + 1]], verts[triangles[i + 2]]) > plane.GetComponent<statusholder>().maxTriangleSize)
                {
                    markSubdivision.Add(i);
                }
            }
            FixedDivideTime = Time.time + 2;
        }
        ctr = 0;
        Vector3 worfw = transform.TransformDirection(new Vector3(0, 0, 1));
        Vector3 worldright = transform.TransformDirection(new Vector3(1, 0, 0));
        Vector3 worldleft = transform.TransformDirection(new Vector3(-1, 0, 0));
        Vector3 worldTop = transform.TransformDirection(new Vector3(0, 1, 0));
        Vector3 worldDown = transform.TransformDirection(new Vector3(0, -1, 0));
        Vector3 worldRightTop = transform.TransformDirection(new Vector3(1, 1, 0));
        Vector3 worldLeftTop = transform.TransformDirection(new Vector3(-1, 1, 0));
        Vector3 worldRightDown = transform.TransformDirection(new Vector3(1, -1, 0));
        Vector3 worldLeftDown = transform.TransformDirection(new Vector3(-1, -1, 0));
        Vector3 mouseDirection = transform.TransformDirection(Vector3.forward);
        Matrix4x4 inverseMatrix = plane.transform.worldToLocalMatrix;
        // Runs once per vertex but acts only while the button is up. It resets the drag flags,
        // clears both handle arrays (only the first pass finds anything to destroy), and drops the
        // lock when it is off. screenPointV and offsetV are recomputed for each vertex, so after
        // the loop they come from the last vertex.
        for (int i = 0; i < verts.Length; ++i)
        {
            if (!Input.GetMouseButton(0))
            {
                if (onetime)
                {
                    onetime = false;
                }
                if (onetime2)
                {
                    onetime2 = false;
                }
                if (handles.Length > 0)
                {
                    GameObject[] arrayC = handles;
                    foreach (GameObject item in arrayC)
                    {
                        DestroyImmediate(item.gameObject);
                    }
                    handles = new GameObject[0];
                }
                if (handles2.Length > 0)
                {
                    GameObject[] arrayC1 = handles2;
                    foreach (GameObject item1 in arrayC1)
                    {
                        DestroyImmediate(item1.gameObject);
                    }
                    handles2 = new GameObject[0];
                }
                if (!gameObject.GetComponent<Export>().togglePosLock)
                {
                    if (lockedposlocator)
                    {
                        Destroy(lockedposlocator.gameObject);
                    }
                    lockedpos = Vector3.zero;
                    lockedpos2 = Vector3.zero;
                }
                if (onetimeDrag)
                {
                    onetimeDrag = false;
                }
                screenPointV = Camera.main.WorldToScreenPoint(verts[i]);
                offsetV = verts[i] - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPointV.z));
            }
        }
        // On Android with two or more touches, the method returns before the write-back at the
        // end, so the mesh is left untouched this frame.
        if (Application.platform == RuntimePlatform.Android && Input.touchCount > 1)
        {
            return;
        }
        if (Input.GetMouseButton(0))
        {
            // While the button is held, every sibling under plane's parent backs up its mesh each
            // call, so plane needs a parent whose children all carry statusholder.
            for (int j = 0; j < plane.transform.parent.gameObject.transform.childCount; ++j)
            {
                plane.transform.parent.gameObject.transform.GetChild(j).gameObject.GetComponent<statusholder>().backupmesh();
            }
            Vector3 mouseScreenPoint = default(Vector3);
            if (!sym)
            {
                mouseScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPointV.z);
            }
            Vector3 mirroredScreenPoint = default(Vector3);
            if (sym)
            {
                // The mirrored point reflects the mouse across the screen's vertical centre: with
                // width 1920 and mouse x 400 it uses x 1520.
                mirroredScreenPoint = new Vector3(Screen.width - Input.mousePosition.x, Input.mousePosition.y, screenPointV.z);
            }
            Vector3 nextVertPoint = default(Vector3);
            if (!sym)
            {
                // The drag target is the mouse projected at the stored screen depth plus the
                // stored offset. Only one of the two targets is filled; the other stays zero.
                nextVertPoint = Camera.main.ScreenToWorldPoint(mouseScreenPoint) + offsetV;
            }
            Vector3 nextVertPoint2 = default(Vector3);
            if (sym)
            {
                nextVertPoint2 = Camera.main.ScreenToWorldPoint(mirroredScreenPoint) + offsetV;
            }
            Ray dar = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(dar, out hit, float.PositiveInfinity))
            {
                MeshFilter mf = hit.collider.GetComponent<MeshFilter>();
                mesh = hit.transform.GetComponent<MeshFilter>().mesh;
                Vector2 uv = hit.textureCoord;
                // The hit point is converted into plane's local space so it can be compared
                // directly with mesh vertex positions.
                pos = plane.transform.worldToLocalMatrix.MultiplyPoint3x4(hit.point);
                if (sym)
                {
                    pos2 = new Vector3(-pos.x, pos.y, pos.z);
                }
                if (gameObject.GetComponent<Export>().togglePosLock)
                {
                    if (!lockedposlocator)
                    {
                        lockedposlocator = (Transform)Instantiate(PPtransform);
                        lockedposlocator.renderer.material.color = Color.red;
                        float alpha = 0.5f;
                        Color color = lockedposlocator.renderer.material.color;
                        color.a = alpha;
                        lockedposlocator.renderer.material.color = color;
                    }
                    // As in MoveVerts, a recorded lock point overrides the hit point. Here a
                    // recorded lockedpos2 replaces pos2, the mirrored point, instead.
                    if (!sym)
                    {
                        if (lockedpos != Vector3.zero)
                        {
                            pos = lockedpos;
                            lockedposlocator.position = lockedpos;
                        }
                        else
                        {
                            if (lockedpos2 != Vector3.zero)
                            {
                                pos2 = lockedpos2;
                            }
                        }
                    }
                }
                if (!dragging)
                {
                    if (!handle)
                    {
                        handle = new GameObject("handle");
                        handle.transform.localScale = Vector3.one;
                    }
                    if (!sym)
                    {
                        // NearestVert returns -1 when no vertex is found, and the checks below use
                        // that to avoid starting a drag.
                        dragVert = NearestVert(pos, mesh.vertices);
                    }
                    if (!sym && dragVert > -1 && !onetime)
                    {
                        num = 0;
                        ThirdScale = 0;
                        onetimeC = false;
                        print(("UVs" + uvs[0]));
                        print(("Normals" + normals[0]));
                        print(("Vertices" + verts[0]));
                        // create is called only while no lock point is recorded, so with a lock in
                        // place the vertex group set up by an earlier drag is kept.
                        if (lockedpos == Vector3.zero)
                        {
                            create(mesh, dragVert, rad, sym);
                        }
                        dragging = dragVert != -1;
                    }
                }
                if (!dragging2)
                {
                    if (sym)
                    {
                        // ctr is reused here to hold the index of the mirrored vertex.
                        ctr = NearestVert(pos2, mesh.vertices);
                    }
                    if (sym && ctr > -1 && !onetime2)
                    {
                        if (lockedpos2 == Vector3.zero)
                        {
                            create(mesh, ctr, rad, sym);
                        }
                        dragging2 = ctr != -1;
                    }
                }
                // The first press with the lock on stores the current point, which the override
                // above then uses on later frames.
                if (gameObject.GetComponent<Export>().togglePosLock)
                {
                    if (!sym && lockedpos == Vector3.zero)
                    {
                        lockedpos = pos;
                    }
                    if (sym && lockedpos2 == Vector3.zero)
                    {
                        lockedpos2 = pos2;
                    }
                }
            }
            if (dragging)
            {
                moveresults = Vector3.zero;
                // On the first frame of a drag, start and end are set to the same point, so the
                // first delta is zero and the group doesn't jump.
                if (!onetime)
                {
                    if (nextVertPoint != Vector3.zero)
                    {
                        endpos1 = nextVertPoint;
                        startpos1 = endpos1;
                    }
                    onetime = true;
                }
                // A zero target (as in sym mode, where nextVertPoint is never set) leaves endpos1
                // unchanged, giving a zero delta.
                if (nextVertPoint != Vector3.zero)
                {
                    endpos1 = nextVertPoint;
                }
                Vector2 uvresult = Vector2.zero;
                // Sums the uvs of vertices within sqrRad of pos and normalizes the sum; the result
                // is only printed.
                for (int n = 0; n < verts.Length; ++n)
                {
                    float tempsqrmagnitude = (verts[n] - pos).sqrMagnitude;
                    float sqrdist = tempsqrmagnitude;
                    if (!(sqrdist <= sqrRad))
                    {
                        continue;
                    }
                    float dist2 = Mathf.Sqrt(sqrdist);
                    float coeffd = LinearFalloff(dist2, rad);
                    uvresult += uvs[n];
                }
                uvresult = uvresult.normalized;
                print(("avguv " + uvresult));
                // The cast needs the main texture to be a Texture2D, whose size scales the uv
                // shift below.
                Texture2D mytex = (Texture2D)plane.transform.gameObject.renderer.material.mainTexture;
                foreach (int cttr in holdv)
                {
                    if (startpos1 != endpos1)
                    {
                        onetimeDrag = true;
                        moveresults = endpos1 - startpos1;
                        // UVs shift by the drag delta in texels, with z taken off both axes. For
                        // example, a delta of (0.5, 0, 0.1) on a 512-wide texture adds 0.4 / 512
                        // to u.
                        uvs[cttr].x = uvs[cttr].x + (moveresults.x - moveresults.z) / mytex.width;
                        uvs[cttr].y = uvs[cttr].y + (moveresults.y - moveresults.z) / mytex.height;
                        verts[cttr] = verts[cttr] + moveresults;
                    }
                }
                // Mirrored vertices move only inside the primary drag branch, with x negated.
                // Without an active primary drag, holdvSym isn't moved.
                if (dragging2)
                {
                    foreach (int cttr in holdvSym)
                    {
                        if (startpos1 != endpos1)
                        {
                            moveresults = endpos1 - startpos1;
                            verts[cttr] = verts[cttr] + new Vector3(-moveresults.x, moveresults.y, moveresults.z);
                        }
                    }
                }
                // Moving start up to end makes each call apply only the movement since the last
                // frame.
                startpos1 = endpos1;
                // While the mesh has fewer than 1000 vertices, AddLayer is started at most once
                // per second of dragging.
                if (verts.Length < 1000 && Time.time > FixedTime)
                {
                    StartCoroutine(AddLayer());
                    FixedTime = Time.time + 1;
                }
            }
        }
        else
        {
            // Releasing the button ends both drags, so the next press picks a new nearest vertex.
            dragging = false;
            dragging2 = false;
            ViewPoint = Vector3.zero;
            once = false;
            onetime = false;
        }
        // The arrays are written back on every call that gets this far, even when nothing moved,
        // and normals and bounds are rebuilt.
        mesh.vertices = verts;
        mesh.uv = uvs;
        mesh.RecalculateNormals();
        mesh.RecalculateBounds();
    }
}
