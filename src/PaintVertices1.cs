/// <summary>
/// Runs on the camera object as the main controller of an interactive mesh sculpting and texture
/// painting tool. Update keeps a brush marker under the pointer, raycasts from it to choose the
/// object being edited, and then, depending on flags read from the Export component on the same
/// object, deforms the mesh, drags vertices, moves or rotates the object, or blends brush pixels
/// into its texture. LateUpdate keeps velocity-driven moves coasting after the finger lifts, and it
/// also handles scaling, grabbing vertices through per-vertex handle objects, the V and B undo/redo
/// keys and the spray board. Shared fields carry state from one frame and method to the next: hit,
/// plane, the velocities and the hold* values. With symmetry on, the brush is mirrored across world
/// x = 0 and each edit is repeated on the mirrored side.
/// </summary>
[System.Serializable]
public class PaintVertices1 : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Overwritten every Update from Export.hSliderValue. It sizes the sculpt brush as camera
    /// distance times radius squared, and it scales brush textures for painting, where a radius of
    /// 0.5 halves a 64-pixel brush to 32.
    /// </summary>
    public float radius = 0.1f;

    /// <summary>
    /// Copied each Update from Export.hSliderPull. The deform strength per second is camera
    /// distance times pull times radius, and Update multiplies that by Time.deltaTime before
    /// passing it on.
    /// </summary>
    public float pull;

    public UnityEngine.GameObject loadingText;

    /// <summary>
    /// Depth offset for the brush marker, which sits this far in front of the plane's screen depth.
    /// A forward or pointer ray hit sets it to 1, a complete miss sets it to 0, and the scroll
    /// wheel adds to it in RotateObject and ScaleObject.
    /// </summary>
    public float zDistance;

    public UnityEngine.GUIText mpos;

    public Joystick moveJoystick;

    /// <summary>
    /// In fine mode, Update only lets a deform through when this button's tapCount is exactly 1.
    /// </summary>
    public Joystick ApplyButton;

    /// <summary>
    /// MeshFilter that was last edited by a brush stroke; ApplyMeshCollider rebuilds the collider
    /// of this one.
    /// </summary>
    private UnityEngine.MeshFilter unappliedMesh;

    private UnityEngine.Vector3[] meshVertices;

    private UnityEngine.Mesh msh;

    private float progressSpeed = 1f;

    /// <summary>
    /// Chooses the curve for the main deform pass: Gauss, Needle, or Linear for any other value.
    /// The first pass that averages the normals always uses the linear curve.
    /// </summary>
    public FallOff fallOff = FallOff.Gauss;

    /// <summary>
    /// Together with ystrength and zstrength, forms a constant offset added to every vertex inside
    /// the brush while Export.toggleFine is on, on top of the pull along the normal.
    /// </summary>
    public float xstrength;

    public float ystrength;

    public float zstrength;

    public UnityEngine.Texture2D UndoButton;

    public UnityEngine.Texture2D RedoButton;

    public UnityEngine.Texture2D saveicon;

    public UnityEngine.GUISkin CustomSkin;

    /// <summary>
    /// Per-frame Euler rotation in degrees. LateUpdate calls RotateObject whenever any component is
    /// non-zero, so after a touch ends the value is damped toward zero while the object keeps
    /// turning.
    /// </summary>
    public UnityEngine.Vector3 RotateVelocity;

    /// <summary>
    /// Per-frame translation applied by MoveObject; like RotateVelocity, it keeps moving
    /// RotateSlowdown from LateUpdate until every component reaches zero.
    /// </summary>
    public UnityEngine.Vector3 MoveVelocity;

    /// <summary>
    /// Drag vector for MoveVerts. It is also sorted into -1, 0 or 1 per axis for x/y/zdirection in
    /// MoveVerts2, using a threshold of 0.5.
    /// </summary>
    public UnityEngine.Vector3 MoveVertVelocity;

    /// <summary>
    /// Transform that was last moved or rotated in Update, kept so LateUpdate can go on coasting it
    /// without a fresh raycast.
    /// </summary>
    public UnityEngine.Transform RotateSlowdown;

    /// <summary>
    /// holdmesh, holmeshpos, holmeshpos2, holdmeshpower and holdmeshradius store the last MoveVerts
    /// arguments, so LateUpdate can reapply the vertex drag on frames where Update does not reach
    /// the MoveV branch.
    /// </summary>
    public UnityEngine.Mesh holdmesh;

    /// <summary>
    /// Brush centre in the mesh's local space; it is not updated while Export.locked is set.
    /// </summary>
    public UnityEngine.Vector3 holmeshpos;

    /// <summary>
    /// Mirrored brush centre: the local x is negated when both rays hit the same object, otherwise
    /// it is the local point hit by the mirror ray.
    /// </summary>
    public UnityEngine.Vector3 holmeshpos2;

    public float holdmeshpower;

    public float holdmeshradius;

    /// <summary>
    /// xVelocity, yVelocity and zVelocity are the SmoothDamp rate references shared by MoveVerts,
    /// MoveObject and RotateObject. A damping call in one of them changes the rate that the next
    /// one starts from.
    /// </summary>
    private float xVelocity;

    private float yVelocity;

    private float zVelocity;

    /// <summary>
    /// Object under edit. Update replaces it with whatever a forward or pointer ray hits, and most
    /// other methods read its renderer, mesh or parent.
    /// </summary>
    public UnityEngine.GameObject plane;

    public string maintexturepath;

    public UnityEngine.GameObject spraytest;

    public UnityEngine.Color[] TargetColor;

    public UnityEngine.Texture2D spraytexture;

    public UnityEngine.Texture2D texturepaint;

    public float newAlpha = 1f;

    public UnityEngine.Texture2D texture;

    public UnityEngine.GUIText SrcWidth;

    public UnityEngine.GUIText TargetWidth;

    public UnityEngine.Texture2D brushSize;

    public int maxcountallowed;

    public UnityEngine.Material defaultMaterial2;

    public UnityEngine.Texture2D background;

    public UnityEngine.Vector3 ScaleObj;

    public UnityEngine.Touch touch;

    public UnityEngine.Vector3 holdpos = UnityEngine.Vector3.zero;

    /// <summary>
    /// Brush marker. Update moves it under the pointer, snaps it to the hit point and scales it to
    /// the brush size. It is put on layer 8 every frame so the ~256 raycast masks pass through it.
    /// </summary>
    public UnityEngine.Transform PPtransform;

    /// <summary>
    /// Clone of PPtransform placed at the brush position with x negated. It is created when
    /// symmetry turns on and destroyed when it turns off.
    /// </summary>
    public UnityEngine.Transform PPtransformSym;

    /// <summary>
    /// Mesh history stepped through by the V (back) and B (forward) keys in LateUpdate, with
    /// meshcount as the current index. B only advances into a slot that is inside the array and not
    /// null.
    /// </summary>
    public UnityEngine.Mesh[] meshHistory;

    public int meshcount;

    public UnityEngine.RaycastHit hit;

    /// <summary>
    /// Texture history of ten slots, allocated in Start and walked by V and B in the same way as
    /// meshHistory.
    /// </summary>
    public UnityEngine.Texture2D[] texundo;

    public int texundocount;

    public UnityEngine.Texture2D newbrushSize;

    /// <summary>
    /// Once true, Update returns at its start. This class only ever sets it to true, and it does so
    /// when Export.toggleObj2 is on.
    /// </summary>
    public bool ignoringRaycast;

    /// <summary>
    /// Allocated in Start as 99 by 500 mesh slots; texcounter is allocated alongside it as 99 by 12
    /// textures.
    /// </summary>
    public UnityEngine.Mesh[,] meshGrid;

    public int objcounter;

    public UnityEngine.Texture2D[,] texcounter;

    public float opacity = 1f;

    public float polyspeed = 100f;

    public float FixedTime;

    public UnityEngine.GameObject sprayboard;

    /// <summary>
    /// Flipped by Escape when not in texture paint mode; while true, OnGUI shows the exit window.
    /// </summary>
    public bool exitwindow;

    /// <summary>
    /// Scene prefabs indexed by PlayerPrefs NewScene; index 0 never gets cloned, because Start
    /// skips setup when NewScene is 0.
    /// </summary>
    public UnityEngine.GameObject[] startmesh;

    public UnityEngine.GameObject[] basemesh;

    public bool symmetry;

    public int MaxSize;

    /// <summary>
    /// Set from the touches in Update: true when the last touch listed hits the joystick or the
    /// apply button. While it is true, the brush raycasts are skipped and the previous hit is
    /// reused.
    /// </summary>
    public bool Istouch;

    /// <summary>
    /// Copy of background, shrunk to MaxSize when wider than it. Each child object gets its own
    /// clone of this copy as its main texture.
    /// </summary>
    public UnityEngine.Texture2D newbackgroundsize2;

    public int testwidth;

    /// <summary>
    /// Name of the brush texture the cached newbrushSize was last built from; a different brushSize
    /// name forces a rebuild.
    /// </summary>
    public string comparename;

    /// <summary>
    /// Clone of PPtransform used as a marker for the mirror plane while symmetry is on and the
    /// vertices window is open.
    /// </summary>
    public UnityEngine.Transform cubeobject;

    public UnityEngine.Vector3 screenPoint;

    /// <summary>
    /// Screen position of the plane's centre; its z, the distance from the camera, sets how deep
    /// the brush marker is placed.
    /// </summary>
    public UnityEngine.Vector3 screenPoint2;

    public UnityEngine.Vector3 offset;

    public UnityEngine.Vector3 curScreenPoint;

    public UnityEngine.Vector3 curPosition;

    public UnityEngine.Vector3 offsetV;

    public UnityEngine.Vector3 screenPointV;

    public UnityEngine.Vector3 origin;

    public UnityEngine.Vector3 targetpos;

    public int nearIndex;

    public UnityEngine.Vector3 delpos;

    public UnityEngine.RaycastHit hitsel;

    public UnityEngine.Light preview;

    /// <summary>
    /// Index returned by NearestVert while the mouse button is held; it is kept across frames once
    /// dragging starts.
    /// </summary>
    public int dragVert;

    public bool dragging;

    public UnityEngine.Vector3 vertPos;

    /// <summary>
    /// One empty GameObject per mesh vertex, stored in vertex order by createhandles. MoveVerts2
    /// reads vertex positions back from them, so the array must match the mesh's vertex count and
    /// order.
    /// </summary>
    public UnityEngine.GameObject[] handles;

    /// <summary>
    /// Temporary parent for the handles inside the brush while a grab is under way. It follows the
    /// brush, and letgo hands its children back to the plane.
    /// </summary>
    public UnityEngine.GameObject handleparent;

    public float xdirection;

    public float ydirection;

    public float zdirection;

    /// <summary>
    /// monitor, monitorpull, monitorpower and monitordistance are overwritten for each vertex in
    /// range in DeformMesh, so after a call they hold the values for the last such vertex.
    /// </summary>
    public float monitor;

    public float monitorpull;

    public float monitorpower;

    public float monitordistance;

    /// <summary>
    /// Brush centre captured while a vertex drag moves with the position lock off; MoveVerts uses
    /// it in place of the given position once Export.togglePosLock is on.
    /// </summary>
    public UnityEngine.Vector3 lockedpos;

    /// <summary>
    /// Coroutine Unity runs once at start-up. It waits for a file request, builds the scene object
    /// chosen by PlayerPrefs NewScene when that value is non-zero, and then allocates the history
    /// arrays. Those arrays exist only after the wait, so anything that indexes texundo or meshGrid
    /// in earlier frames meets null.
    /// </summary>
    public System.Collections.IEnumerator Start()
    {
        UnityEngine.WWW dwww;
        // The path is built under the application's data folder and the request is yielded on, so
        // none of the setup below runs until that load completes.
        string url2 = "file://" + UnityEngine.Application.dataPath + "/Textures/TX_CH_Main_Juliet_Cloth_D_Cos21.png";
        dwww = new UnityEngine.WWW(url2);
        yield return dwww;
        zDistance = 1f;
        gameObject.GetComponent<Export>().Showmenu = true;
        // NewScene doubles as a flag and an index: 0 skips scene creation, and any other value
        // picks that entry of startmesh.
        if (UnityEngine.PlayerPrefs.GetInt("NewScene") != 0)
        {
            loadingText.active = true;
            loadingText.guiText.text = "Loading...";
            MaxSize = UnityEngine.PlayerPrefs.GetInt("MaxTexSize");
            // The prefab is cloned at the origin with no rotation, and ResetGameObject below sets
            // that pose again and moves this camera object to z = -2.
            UnityEngine.GameObject clone = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(startmesh[UnityEngine.PlayerPrefs.GetInt("NewScene")], UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity);
            clone.tag = "Parent";
            // Unity appends "(Clone)" to instantiated names; removing it leaves the prefab name on
            // the object.
            clone.name = clone.name.Replace("(Clone)", string.Empty);
            newbackgroundsize2 = (UnityEngine.Texture2D)UnityEngine.Object.Instantiate(background);
            newbackgroundsize2.name = newbackgroundsize2.name.Replace("(Clone)", string.Empty);
            // Only the width is compared, and the result is always square: a 2048-by-1024
            // background with MaxSize 1024 becomes 1024 by 1024.
            if (newbackgroundsize2.width > MaxSize) TextureScale.Bilinear(newbackgroundsize2, MaxSize, MaxSize);
            ResetGameObject(clone);
            // The first child becomes the initial edit target, and its parent is handed to Export
            // as mesh1.
            plane = clone.transform.GetChild(0).gameObject;
            gameObject.GetComponent<Export>().mesh1 = plane.transform.parent.gameObject;
            int j = 0;
            // Each child gets its own material instance and its own clone of the background, so
            // painting one part writes to that part's texture only. The added MeshCollider is what
            // lets raycasts hit the part and report texture coordinates.
            while (j < clone.transform.childCount)
            {
                UnityEngine.GameObject newObject = clone.transform.GetChild(j).gameObject;
                newObject.renderer.material = defaultMaterial2;
                newObject.renderer.material.mainTexture = (UnityEngine.Texture2D)UnityEngine.Object.Instantiate(newbackgroundsize2);
                newObject.GetComponent<UnityEngine.MeshFilter>().mesh.Optimize();
                newObject.AddComponent(typeof(UnityEngine.MeshCollider));
                newObject.AddComponent(typeof(statusholder));
                // The statusholder on each part is given this camera object and the undo, redo and
                // save icons.
                newObject.GetComponent<statusholder>().cam = this.transform.gameObject;
                newObject.GetComponent<statusholder>().UndoButton = UndoButton;
                newObject.GetComponent<statusholder>().RedoButton = RedoButton;
                newObject.GetComponent<statusholder>().SaveIcon = saveicon;
                j++;
            }
            loadingText.active = false;
        }
        // These allocations sit outside the NewScene check, so they happen on every start, after
        // the file wait.
        meshGrid = new UnityEngine.Mesh[99, 500];
        texundo = new UnityEngine.Texture2D[10];
        texcounter = new UnityEngine.Texture2D[99, 12];
        // Starting from the current brush name means the first paint stroke rebuilds the brush
        // cache only when the radius changes its width.
        comparename = brushSize.name;
    }

    public static float LinearFalloff(float distance, float inRadius)
    {
        // Straight ramp from 1 at the centre to 0 at the rim, clamped: with a distance of 0.05 and
        // a radius of 0.1 it gives 0.5, and any distance at or beyond the radius gives 0.
        return UnityEngine.Mathf.Clamp01((1f - distance / inRadius));
    }

    public static float GaussFalloff(float distance, float inRadius)
    {
        // Computes 360 raised to the power of -(d/r)^2.5 - 0.01, clamped to 0..1. This gives about
        // 0.94 at the centre, about 0.33 at half the radius and about 0.003 at the rim, a soft
        // bell with a slightly lowered peak.
        return UnityEngine.Mathf.Clamp01(UnityEngine.Mathf.Pow(360f, (-UnityEngine.Mathf.Pow((distance / inRadius), 2.5f) - 0.01f)));
    }

    public virtual float NeedleFalloff(float dist, float inRadius)
    {
        // Computes 1 - d²/r² without clamping: 0.75 at half the radius. The callers only pass
        // distances within the radius, so the result stays between 0 and 1.
        return (-(dist * dist) / (inRadius * inRadius) + 1);
    }

    /// <summary>
    /// Pushes or pulls mesh vertices around position, which is in the mesh's local space, within
    /// inRadius. The direction is the brush's average normal and the size is the falloff times
    /// power divided by Export.hSliderTime. Update calls it with a camera-scaled radius and
    /// deltaTime-scaled power, once for the stroke and once more for the mirror when symmetry is
    /// on.
    /// </summary>
    public virtual void DeformMesh(UnityEngine.Mesh mesh, UnityEngine.Vector3 position, float power, float inRadius)
    {
        float falloff = default(float);
        float Drag2 = gameObject.GetComponent<Export>().hSliderTime;
        int countinradius = 0;
        // Mesh.vertices and Mesh.normals return copies, so the edits below take effect only when
        // the arrays are assigned back at the end.
        UnityEngine.Vector3[] vertices = mesh.vertices;
        UnityEngine.Vector3[] normals = mesh.normals;
        float sqrRadius = inRadius * inRadius;
        UnityEngine.Vector3 direction = UnityEngine.Vector3.zero;
        int i = 0;
        while (i < vertices.Length)
        {
            // Squared distances are compared with the squared radius, so a square root is taken
            // only for vertices that pass.
            float sqrMagnitude = ((vertices[i] - position).sqrMagnitude);
            if (!(sqrMagnitude <= sqrRadius)) { i++; continue; }
            float distance = UnityEngine.Mathf.Sqrt(sqrMagnitude);
            falloff = LinearFalloff(distance, inRadius);
            // The first pass sums the normals of vertices inside the brush, weighted by linear
            // falloff, so the vertices nearest the centre dominate the shared push direction.
            direction = (direction + (falloff * normals[i]));
            i++;
        }
        // After normalising, every vertex in the stroke moves along one common direction. If no
        // vertex is in range, the sum is zero and stays zero, so the pull moves nothing.
        direction = direction.normalized;
        i = 0;
        while (i < vertices.Length)
        {
            float sqrMagnitude2 = ((vertices[i] - position).sqrMagnitude);
            if (!(sqrMagnitude2 <= sqrRadius)) { i++; continue; }
            float distance2 = UnityEngine.Mathf.Sqrt(sqrMagnitude2);
            // The second pass picks the per-vertex weight from the curve selected by the fallOff
            // field.
            if (fallOff == FallOff.Gauss)
            {
                falloff = GaussFalloff(distance2, inRadius);
            }
            else
            {
                if (fallOff == FallOff.Needle)
                {
                    falloff = NeedleFalloff(distance2, inRadius);
                }
                else
                {
                    falloff = LinearFalloff(distance2, inRadius);
                }
            }
            if (gameObject.GetComponent<Export>().toggleFine)
            {
                vertices[i] += new UnityEngine.Vector3(xstrength, ystrength, zstrength);
            }
            monitor = falloff;
            monitorpull = inRadius;
            monitorpower = power;
            monitordistance = distance2;
            if (gameObject.GetComponent<Export>().togglePullPush)
            {
                // Each axis moves by direction × falloff × power / hSliderTime. For example, power
                // 0.02, falloff 0.5 and hSliderTime 2 move a vertex 0.005 units along the
                // direction.
                vertices[i].x = vertices[i].x + direction.x * falloff * power / Drag2;
                vertices[i].y = vertices[i].y + direction.y * falloff * power / Drag2;
                vertices[i].z = vertices[i].z + direction.z * falloff * power / Drag2;
                countinradius++;
            }
            i++;
        }
        UnityEngine.MonoBehaviour.print("counts in radius:" + countinradius);
        int starttri = 0;
        i = 1;
        while (i < vertices.Length - 1)
        {
            if (vertices[i] == vertices[i + 1])
            {
                direction = falloff * (normals[i] + normals[i + 1]) / 2;
                normals[i] = direction;
                normals[i + 1] = direction;
            }
            else
            {
                direction = falloff * (normals[starttri] + normals[i]) / 2;
                normals[starttri] = direction;
                normals[i] = direction;
                starttri = i + 1;
            }
            i += 2;
        }
        // The edited arrays are written back and the normals rebuilt from the triangles, so the
        // lighting follows the new shape.
        mesh.normals = normals;
        mesh.vertices = vertices;
        mesh.RecalculateNormals();
    }

    /// <summary>
    /// Drags the vertices inside the brush by a velocity taken from a single touch's movement,
    /// filtered by the X/Y/Z toggles, weighted per vertex by the chosen falloff and scaled by
    /// hSliderMove and power / hSliderTime. When sym is true, the x step is negated so the mirrored
    /// side moves in the mirrored direction.
    /// </summary>
    public virtual void MoveVerts(UnityEngine.Mesh mesh, UnityEngine.Vector3 position, float power, float inRadius, bool sym)
    {
        float falloff = default(float);
        float Drag2 = gameObject.GetComponent<Export>().hSliderTime;
        int countinradius = 0;
        UnityEngine.Vector3[] vertices = mesh.vertices;
        UnityEngine.Vector3[] normals = mesh.normals;
        float sqrRadius = inRadius * inRadius;
        // hSliderMoveStr divides the touch delta, so a larger slider value gives a slower drag.
        float spd = gameObject.GetComponent<Export>().hSliderMoveStr;
        // With the position lock on, the brush centre is replaced by the point stored while the
        // last drag moved, so moving the pointer does not move the region being dragged.
        if (gameObject.GetComponent<Export>().togglePosLock)
        {
            position = lockedpos;
        }
        UnityEngine.Vector3 direction = UnityEngine.Vector3.zero;
        int i = 0;
        while (i < vertices.Length)
        {
            float sqrMagnitude = ((vertices[i] - position).sqrMagnitude);
            if (!(sqrMagnitude <= sqrRadius)) { i++; continue; }
            float distance = UnityEngine.Mathf.Sqrt(sqrMagnitude);
            falloff = LinearFalloff(distance, inRadius);
            direction = direction + falloff * normals[i];
            i++;
        }
        direction = direction.normalized;
        i = 0;
        while (i < vertices.Length)
        {
            float sqrMagnitude3 = ((vertices[i] - position).sqrMagnitude);
            if (!(sqrMagnitude3 <= sqrRadius)) { i++; continue; }
            float distance3 = UnityEngine.Mathf.Sqrt(sqrMagnitude3);
            if (fallOff == FallOff.Gauss)
            {
                falloff = GaussFalloff(distance3, inRadius);
            }
            else
            {
                if (fallOff == FallOff.Needle)
                {
                    falloff = NeedleFalloff(distance3, inRadius);
                }
                else
                {
                    falloff = LinearFalloff(distance3, inRadius);
                }
            }
            // The velocity is updated inside the vertex loop, so the damping and touch handling
            // run once for each vertex in range. With no touch, each pass eases every component
            // toward zero with a smoothing time of five frames' deltaTime.
            if (UnityEngine.Input.touchCount < 1)
            {
                MoveVertVelocity.x = UnityEngine.Mathf.SmoothDamp(MoveVertVelocity.x, 0f, ref xVelocity, UnityEngine.Time.deltaTime * 5f);
                MoveVertVelocity.y = UnityEngine.Mathf.SmoothDamp(MoveVertVelocity.y, 0f, ref yVelocity, UnityEngine.Time.deltaTime * 5f);
                MoveVertVelocity.z = UnityEngine.Mathf.SmoothDamp(MoveVertVelocity.z, 0f, ref zVelocity, UnityEngine.Time.deltaTime * 5f);
            }
            if (UnityEngine.Input.touchCount == 1)
            {
                touch = UnityEngine.Input.touches[0];
                // A new or resting finger stops the drag at once; only a moving finger sets a new
                // velocity.
                if (touch.phase == UnityEngine.TouchPhase.Began)
                {
                    MoveVertVelocity.x = 0f;
                    MoveVertVelocity.y = 0f;
                    MoveVertVelocity.z = 0f;
                }
                else
                {
                    if (touch.phase == UnityEngine.TouchPhase.Stationary)
                    {
                        MoveVertVelocity.x = 0f;
                        MoveVertVelocity.y = 0f;
                        MoveVertVelocity.z = 0f;
                    }
                    else
                    {
                        if (touch.phase == UnityEngine.TouchPhase.Moved)
                        {
                            if (!gameObject.GetComponent<Export>().togglePosLock)
                            {
                                lockedpos = position;
                            }
                            // A touch delta of (10, -4) with hSliderMoveStr 2 gives a velocity of
                            // (5, -2, 3), where z is the sum of the scaled x and y deltas.
                            MoveVertVelocity.x = touch.deltaPosition.x / spd;
                            MoveVertVelocity.y = touch.deltaPosition.y / spd;
                            MoveVertVelocity.z = touch.deltaPosition.x / spd + touch.deltaPosition.y / spd;
                            // When no axis is selected, the "Select Any Axis" prompt is started on
                            // each moved frame.
                            if (gameObject.GetComponent<Export>().noaxisselected)
                            {
                                StartCoroutine_Auto(SelectAxis());
                            }
                        }
                    }
                }
            }
            // A cleared axis toggle zeroes that component of the stored velocity, not just this
            // frame's step.
            if (!gameObject.GetComponent<Export>().toggleX)
            {
                MoveVertVelocity.x = 0f;
            }
            if (!gameObject.GetComponent<Export>().toggleY)
            {
                MoveVertVelocity.y = 0f;
            }
            if (!gameObject.GetComponent<Export>().toggleZ)
            {
                MoveVertVelocity.z = 0f;
            }
            // Each vertex's step is the velocity scaled by its falloff, hSliderMove and power /
            // hSliderTime; the stored velocity itself is left as it is.
            UnityEngine.Vector3 step = MoveVertVelocity * falloff * gameObject.GetComponent<Export>().hSliderMove * power / Drag2;
            monitor = falloff;
            // Both branches add the same step in y and z; only x differs between the normal side
            // and the mirrored side.
            if (!sym)
            {
                vertices[i].x = vertices[i].x + step.x;
                vertices[i].y = vertices[i].y + step.y;
                vertices[i].z = vertices[i].z + step.z;
            }
            else
            {
                vertices[i].x = vertices[i].x - step.x;
                vertices[i].y = vertices[i].y + step.y;
                vertices[i].z = vertices[i].z + step.z;
            }
            i++;
        }
        UnityEngine.MonoBehaviour.print("counts in radius:" + countinradius);
        UnityEngine.MonoBehaviour.print("verts:" + vertices.Length);
        // The normals are rebuilt by RecalculateNormals after the arrays are written back.
        int starttri = 0;
        i = 1;
        while (i < vertices.Length - 1)
        {
            if (vertices[i] == vertices[i + 1])
            {
                direction = falloff * (normals[i] + normals[i + 1]) / 2;
                normals[i] = direction;
                normals[i + 1] = direction;
            }
            else
            {
                direction = falloff * (normals[starttri] + normals[i]) / 2;
                normals[starttri] = direction;
                normals[i] = direction;
                starttri = i + 1;
            }
            i += 2;
        }
        mesh.normals = normals;
        mesh.vertices = vertices;
        mesh.RecalculateNormals();
    }

    /// <summary>
    /// Collects the vertices inside the brush into a new GameObject named "test", using each group
    /// of three collected vertices as a triangle. It only builds the object when the number of
    /// vertices in range is a power of three.
    /// </summary>
    public virtual void CreateAmesh(UnityEngine.Mesh mesh, UnityEngine.Vector3 position, float power, float inRadius)
    {
        float falloff = default(float);
        int countinradius = 0;
        UnityEngine.Vector3[] vertices = mesh.vertices;
        UnityEngine.Vector3[] normals = mesh.normals;
        // The UVs are read so that each copied vertex keeps its texture coordinate in the new
        // mesh.
        UnityEngine.Vector2[] uvs = mesh.uv;
        int[] tris = mesh.triangles;
        float sqrRadius = inRadius * inRadius;
        UnityEngine.Vector3 direction = UnityEngine.Vector3.zero;
        int i = 0;
        while (i < vertices.Length)
        {
            float sqrMagnitude = ((vertices[i] - position).sqrMagnitude);
            if (!(sqrMagnitude <= sqrRadius)) { i++; continue; }
            float distance = UnityEngine.Mathf.Sqrt(sqrMagnitude);
            falloff = LinearFalloff(distance, inRadius);
            direction = direction + falloff * normals[i];
            i++;
        }
        direction = direction.normalized;
        i = 0;
        while (i < vertices.Length)
        {
            float sqrMagnitude2 = ((vertices[i] - position).sqrMagnitude);
            if (!(sqrMagnitude2 <= sqrRadius)) { i++; continue; }
            float distance2 = UnityEngine.Mathf.Sqrt(sqrMagnitude2);
            if (fallOff == FallOff.Gauss)
            {
                falloff = GaussFalloff(distance2, inRadius);
            }
            else
            {
                if (fallOff == FallOff.Needle)
                {
                    falloff = NeedleFalloff(distance2, inRadius);
                }
                else
                {
                    falloff = LinearFalloff(distance2, inRadius);
                }
            }
            // This counting pass applies the same fine offset and pull as DeformMesh, but only to
            // the local array; the source mesh is never assigned these arrays.
            if (gameObject.GetComponent<Export>().toggleFine)
            {
                vertices[i] += new UnityEngine.Vector3(xstrength, ystrength, zstrength);
            }
            if (gameObject.GetComponent<Export>().togglePullPush)
            {
                vertices[i] += (direction * falloff * power);
            }
            countinradius++;
            i++;
        }
        UnityEngine.MonoBehaviour.print("counts " + countinradius);
        // The three new arrays have one entry per vertex in range, so the triangle index array has
        // the same length as the vertex array.
        UnityEngine.Vector3[] newvert = new UnityEngine.Vector3[countinradius];
        UnityEngine.Vector2[] newuv = new UnityEngine.Vector2[countinradius];
        int[] newtris = new int[countinradius];
        UnityEngine.MonoBehaviour.print("newvert" + newvert.Length);
        UnityEngine.MonoBehaviour.print("newuv" + newuv.Length);
        UnityEngine.MonoBehaviour.print("newtris" + newtris.Length);
        int hm = newtris.Length;
        // Dividing a float by 3 until it equals 1 ends exactly at 1 only for powers of three: 9
        // goes to 3 and then to 1, while 6 goes to 2, then 0.67 and on down to 0. A count of 0
        // skips the loop and also returns.
        float num = hm;
        while (num != 1f && num > 0)
        {
            num /= 3;
            UnityEngine.MonoBehaviour.print("num " + num);
        }
        if (num != 1)
        {
            return;
        }
        countinradius = 0;
        i = 0;
        // The third pass walks the same vertex array again, applying the offsets a second time
        // before copying each vertex.
        while (i < vertices.Length)
        {
            float sqrMagnitude3 = ((vertices[i] - position).sqrMagnitude);
            if (!(sqrMagnitude3 <= sqrRadius)) { i++; continue; }
            float distance3 = UnityEngine.Mathf.Sqrt(sqrMagnitude3);
            if (fallOff == FallOff.Gauss)
            {
                falloff = GaussFalloff(distance3, inRadius);
            }
            else
            {
                if (fallOff == FallOff.Needle)
                {
                    falloff = NeedleFalloff(distance3, inRadius);
                }
                else
                {
                    falloff = LinearFalloff(distance3, inRadius);
                }
            }
            if (gameObject.GetComponent<Export>().toggleFine)
            {
                vertices[i] += new UnityEngine.Vector3(xstrength, ystrength, zstrength);
            }
            if (gameObject.GetComponent<Export>().togglePullPush)
            {
                vertices[i] += (direction * falloff * power);
            }
            // The in-range vertex i and its uv are copied in order; every three of them make one
            // triangle.
            newvert[countinradius] = vertices[i];
            newuv[countinradius] = uvs[i];
            newtris[countinradius] = countinradius;
            countinradius++;
            i++;
        }
        UnityEngine.MonoBehaviour.print("counts in radius:" + countinradius);
        UnityEngine.MonoBehaviour.print("verts:" + vertices.Length);
        // The new object is created with MeshRenderer and MeshFilter components; reading .mesh
        // gives it a mesh instance to fill.
        UnityEngine.GameObject NewGo = new UnityEngine.GameObject("test", new System.Type[] { typeof(UnityEngine.MeshRenderer), typeof(UnityEngine.MeshFilter) });
        UnityEngine.Mesh newMesh = NewGo.GetComponent<UnityEngine.MeshFilter>().mesh;
        newMesh.vertices = newvert;
        newMesh.uv = newuv;
        // The vertices are assigned before the triangles, because Unity checks triangle indices
        // against the current vertex count.
        newMesh.triangles = newtris;
        newMesh.RecalculateNormals();
        newMesh.Optimize();
    }

    /// <summary>
    /// Vertex grab mode, run from LateUpdate while Export.toggleVertGrab is on. Mesh vertices
    /// follow per-vertex handle objects. While the mouse is held, the handles near the brush are
    /// parented under handleparent, which follows the brush marker, and releasing the button sends
    /// them back to the plane.
    /// </summary>
    public virtual void MoveVerts2()
    {
        float falloff = default(float);
        UnityEngine.Mesh mesh = plane.transform.GetComponent<UnityEngine.MeshFilter>().mesh;
        // The last brush hit point is converted into the plane's local space, to match the vertex
        // array.
        UnityEngine.Vector3 position = plane.transform.worldToLocalMatrix.MultiplyPoint3x4(hit.point);
        UnityEngine.Vector3[] vertices = mesh.vertices;
        UnityEngine.Vector3[] normals = mesh.normals;
        UnityEngine.Vector3 scaleVec = this.transform.position - plane.transform.position;
        // The brush radius grows with camera distance: 2 units away with radius 0.5 gives 2 × 0.5
        // × 0.5 = 0.5.
        float inRadius = scaleVec.magnitude * radius * radius;
        float margin = inRadius;
        float sqrRadius = margin * margin;
        if (plane.transform.tag == "Target") PPtransform.localScale = new UnityEngine.Vector3(inRadius, inRadius, inRadius);
        // Handles are built only while the plane has no children. Once they exist they are its
        // children, so this runs once per object.
        if (plane.transform.childCount < 1) createhandles(mesh, position);
        UnityEngine.Vector3 direction2 = UnityEngine.Vector3.zero;
        int i = 0;
        while (i < vertices.Length)
        {
            float sqrMagnitude = ((vertices[i] - position).sqrMagnitude);
            if (!(sqrMagnitude <= sqrRadius)) { i++; continue; }
            float distance = UnityEngine.Mathf.Sqrt(sqrMagnitude);
            falloff = LinearFalloff(distance, margin);
            direction2 = (direction2 + (falloff * normals[i]));
            i++;
        }
        direction2 = direction2.normalized;
        i = 0;
        while (i < vertices.Length)
        {
            // Handle positions are read back as the vertex positions on every frame, whether or
            // not dragging is active, in the plane's space whichever parent holds the handle.
            vertices[i] = plane.transform.InverseTransformPoint(handles[i].transform.position);
            // All of the grab logic runs inside the per-vertex loop, so the button check, the
            // choice of vertex and the move of handleparent happen once for each vertex.
            if (UnityEngine.Input.GetMouseButton(0))
            {
                if (!dragging)
                {
                    // The nearest vertex is chosen only when a drag starts and is kept while the
                    // button stays down; MoveVerts2 treats a result of -1 as nothing to drag.
                    dragVert = NearestVert(position, vertices);
                }
                dragging = dragVert != -1;
                if (dragging)
                {
                    float sqrMagnitude2 = ((vertices[i] - position).sqrMagnitude);
                    // handleparent jumps to the brush marker before the radius test, so even
                    // handles outside the brush see the parent move.
                    handleparent.transform.position = PPtransform.position;
                    if (!(sqrMagnitude2 <= sqrRadius)) { i++; continue; }
                    float distance2 = UnityEngine.Mathf.Sqrt(sqrMagnitude2);
                    if (fallOff == FallOff.Gauss)
                    {
                        falloff = GaussFalloff(distance2, margin);
                    }
                    else
                    {
                        if (fallOff == FallOff.Needle)
                        {
                            falloff = NeedleFalloff(distance2, margin);
                        }
                        else
                        {
                            falloff = LinearFalloff(distance2, margin);
                        }
                    }
                    // Assigning the parent keeps the handle's world position. The handle is
                    // carried by later moves of handleparent, and the next frame's read-back turns
                    // that into a vertex move.
                    handles[i].transform.parent = handleparent.transform;
                    // Each axis of the vertex velocity becomes 1 above 0.5, -1 below -0.5 and 0
                    // otherwise; a value of 0.7 gives 1 and 0.3 gives 0.
                    if (!(MoveVertVelocity.x <= 0.5f))
                    {
                        xdirection = 1f;
                    }
                    else
                    {
                        if (!(MoveVertVelocity.x >= -0.5f))
                        {
                            xdirection = -1f;
                        }
                        else
                        {
                            xdirection = 0f;
                        }
                    }
                    if (!(MoveVertVelocity.y <= 0.5f))
                    {
                        ydirection = 1f;
                    }
                    else
                    {
                        if (!(MoveVertVelocity.y >= -0.5f))
                        {
                            ydirection = -1f;
                        }
                        else
                        {
                            ydirection = 0f;
                        }
                    }
                    if (!(MoveVertVelocity.z <= 0.5f))
                    {
                        zdirection = 1f;
                    }
                    else
                    {
                        if (!(MoveVertVelocity.z >= -0.5f))
                        {
                            zdirection = -1f;
                        }
                        else
                        {
                            zdirection = 0f;
                        }
                    }
                }
            }
            else
            {
                // Releasing the button ends the drag and sends every grabbed handle back under the
                // plane.
                dragging = false;
                letgo();
            }
            i++;
        }
        // The positions read back from the handles are written to the mesh on every call, whether
        // or not a drag is under way.
        mesh.vertices = vertices;
        mesh.RecalculateNormals();
    }

    /// <summary>
    /// Runs after every Update. It handles the exit toggle, coasts object rotation, movement and
    /// vertex drags, applies scaling and vertex grabbing, places the mirror marker, steps the undo
    /// history on V and B, and syncs the spray board texture with Export.
    /// </summary>
    public virtual void LateUpdate()
    {
        // Escape toggles the exit window only when not in texture paint mode.
        if (!gameObject.GetComponent<Export>().toggleTexturepaint)
        {
            if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
            {
                exitwindow = !exitwindow;
            }
        }
        UnityEngine.GameObject[] objs = UnityEngine.GameObject.FindGameObjectsWithTag("Untagged");
        UnityEngine.MonoBehaviour.print(objs.Length);
        // A rotation or move keeps playing out here after input stops, until SmoothDamp takes
        // every component to zero.
        if (RotateVelocity.x != 0 || RotateVelocity.y != 0 || RotateVelocity.z != 0)
        {
            RotateObject(RotateSlowdown);
        }
        if (MoveVelocity.x != 0 || MoveVelocity.y != 0 || MoveVelocity.z != 0)
        {
            MoveObject(RotateSlowdown);
        }
        // While scaling, the colliders of all sibling parts are disabled and the plane's parent is
        // scaled from the joystick; once scaling ends, they are enabled again.
        if (gameObject.GetComponent<Export>().toggleScale)
        {
            UnityEngine.GameObject parent = plane.transform.parent.gameObject;
            int j = 0;
            while (j < parent.transform.childCount)
            {
                parent.transform.GetChild(j).gameObject.GetComponent<UnityEngine.MeshCollider>().enabled = false;
                j++;
            }
            newScaleObject();
        }
        if (!gameObject.GetComponent<Export>().toggleScale)
        {
            // Without a plane there is nothing to re-enable, and everything after this point is
            // skipped for the frame.
            if (!plane)
            {
                return;
            }
            UnityEngine.GameObject parent = plane.transform.parent.gameObject;
            int j = 0;
            while (j < parent.transform.childCount)
            {
                parent.transform.GetChild(j).gameObject.GetComponent<UnityEngine.MeshCollider>().enabled = true;
                j++;
            }
        }
        // Keeps applying the vertex drag while its velocity is still coasting down after the
        // finger lifts; the second call is the mirrored side, with symmetry on.
        if (MoveVertVelocity.x != 0 || MoveVertVelocity.y != 0 || MoveVertVelocity.z != 0)
        {
            if (holdmesh)
            {
                MoveVerts(holdmesh, holmeshpos, holdmeshpower, holdmeshradius, false);
            }
            if (holdmesh && gameObject.GetComponent<Export>().toggleSymmetry)
            MoveVerts(holdmesh, holmeshpos2, holdmeshpower, holdmeshradius, true);
        }
        if (gameObject.GetComponent<Export>().toggleVertGrab)
        {
            if (plane)
            {
                MoveVerts2();
            }
        }
        // The mirror marker is a copy of the brush placed at the model's position. Its rotation
        // keeps only the y component of the parent's quaternion, and a zero x scale flattens it
        // into a sheet.
        if (symmetry)
        {
            if (gameObject.GetComponent<Export>().doWindowVertices)
            {
                if (!cubeobject)
                {
                    cubeobject = (UnityEngine.Transform)UnityEngine.Object.Instantiate(PPtransform);
                }
                cubeobject.position = plane.transform.parent.position;
                UnityEngine.Quaternion rot = cubeobject.rotation;
                // These are raw quaternion components, not Euler angles, and the quaternion is
                // assigned back without being normalised.
                rot.x = 0;
                cubeobject.rotation = rot;
                rot = cubeobject.rotation;
                rot.z = 0;
                cubeobject.rotation = rot;
                float val = plane.transform.parent.rotation.y;
                rot = cubeobject.rotation;
                rot.y = val;
                cubeobject.rotation = rot;
                cubeobject.localScale = new UnityEngine.Vector3(0f, 10f, 10f);
            }
        }
        else
        {
            if (cubeobject)
            {
                UnityEngine.Object.Destroy(cubeobject.gameObject);
            }
        }
        if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.V))
        {
            // V moves back one step in the texture and mesh histories, each one only while its
            // index is above zero.
            if (0 < texundocount)
            {
                texundocount--;
                plane.renderer.material.mainTexture = texundo[texundocount];
            }
            if (0 < meshcount)
            {
                meshcount--;
                plane.GetComponent<UnityEngine.MeshFilter>().mesh = meshHistory[meshcount];
            }
        }
        if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.B))
        {
            // B moves forward only into a slot that is inside the array and already filled.
            if (texundocount + 1 < texundo.Length && texundo[texundocount + 1] != null)
            {
                texundocount++;
                plane.renderer.material.mainTexture = texundo[texundocount];
            }
            if (meshcount + 1 < meshHistory.Length && meshHistory[meshcount + 1] != null)
            {
                meshcount++;
                plane.GetComponent<UnityEngine.MeshFilter>().mesh = meshHistory[meshcount];
            }
        }
        // symmetry is copied from Export here, so Update on the next frame sees the new setting.
        texturepaint = gameObject.GetComponent<Export>().texturepaint;
        symmetry = gameObject.GetComponent<Export>().toggleSymmetry;
        if (gameObject.GetComponent<Export>().toggleObj2)
        {
            ignoringRaycast = true;
        }
        // Without a spray board the spray sync below is skipped.
        if (!spraytest)
        {
            return;
        }
        // The board shows Export's stexture, and spraytexture is refreshed to match whenever the
        // two differ.
        if (spraytest.renderer.material.mainTexture != gameObject.GetComponent<Export>().stexture)
        {
            spraytest.renderer.material.mainTexture = gameObject.GetComponent<Export>().stexture;
            spraytexture = (UnityEngine.Texture2D)spraytest.renderer.material.mainTexture;
        }
        if (!gameObject.GetComponent<Export>().toggleTexture)
        {
            UnityEngine.Object.Destroy(spraytest);
        }
    }

    /// <summary>
    /// Per-frame brush handling. It places the brush marker, enables the joystick for the current
    /// mode and raycasts to pick the target. It then reaches a chain of early returns that ends in
    /// mesh deforming, vertex dragging, texture painting, or moving and rotating the hit object,
    /// each one repeated on the mirrored side when symmetry is on.
    /// </summary>
    public virtual void Update()
    {
        PPtransform.gameObject.layer = 8;
        if (ignoringRaycast)
        {
            return;
        }
        radius = gameObject.GetComponent<Export>().hSliderValue;
        pull = gameObject.GetComponent<Export>().hSliderPull;
        opacity = gameObject.GetComponent<Export>().hSliderOpacity;
        // The brush is recoloured green with 0.5 alpha every frame.
        PPtransform.renderer.material.color = UnityEngine.Color.green;
        UnityEngine.Vector3 dragVertPos;
        UnityEngine.Vector3 closestPointOnMesh;
        int oldlayer;
        UnityEngine.Vector3 forward;
        UnityEngine.Vector3 forwardleft;
        UnityEngine.Vector3 forwardright;
        UnityEngine.Vector3 back;
        UnityEngine.Vector3 up;
        UnityEngine.Ray posray;
        UnityEngine.RaycastHit hitsymm;
        UnityEngine.Vector3 scaleVec;
        float ScaleFactor;
        float scaleFactor;
        UnityEngine.MeshFilter filter;
        UnityEngine.MeshFilter filter2 = null;
        UnityEngine.Vector3 VertPos;
        UnityEngine.Vector3 FlipedVert;
        float swithcon = 0.5f;
        UnityEngine.Color newcolor = PPtransform.renderer.material.color;
        newcolor.a = swithcon;
        PPtransform.renderer.material.color = newcolor;
        dragVertPos = UnityEngine.Vector3.zero;
        closestPointOnMesh = UnityEngine.Vector3.zero;
        if (gameObject.GetComponent<Export>().doWindowExport)
        {
            return;
        }
        // 256 is the bit for layer 8, where the brush marker lives; inverting it gives a mask that
        // hits everything except the marker.
        oldlayer = 256;
        oldlayer = ~oldlayer;
        // The first matching mode decides the joystick state: texture with polyon, then fine,
        // scale and the file window. With none of them, the joystick and the apply button are
        // hidden and polyon is cleared.
        if (gameObject.GetComponent<Export>().polyon && gameObject.GetComponent<Export>().toggleTexture)
        {
            moveJoystick.gui.enabled = true;
        }
        else
        {
            if (gameObject.GetComponent<Export>().toggleFine)
            {
                gameObject.GetComponent<Export>().polyon = true;
                moveJoystick.gui.enabled = true;
                ApplyButton.gui.enabled = true;
            }
            else
            {
                if (gameObject.GetComponent<Export>().toggleScale)
                {
                    gameObject.GetComponent<Export>().polyon = true;
                    moveJoystick.gui.enabled = true;
                }
                else
                {
                    if (gameObject.GetComponent<Export>().doWindowFile)
                    {
                        gameObject.GetComponent<Export>().polyon = true;
                    }
                    else
                    {
                        moveJoystick.gui.enabled = false;
                        ApplyButton.gui.enabled = false;
                        gameObject.GetComponent<Export>().polyon = false;
                    }
                }
            }
        }
        int i = 0;
        // Each touch overwrites Istouch, so only the last touch in the list counts. With no
        // touches, the previous value is kept.
        while (i < UnityEngine.Input.touchCount)
        {
            touch = UnityEngine.Input.touches[i];
            if (moveJoystick.gui.HitTest(touch.position))
            {
                Istouch = true;
            }
            else
            {
                if (ApplyButton.gui.HitTest(touch.position))
                {
                    Istouch = true;
                }
                else
                {
                    Istouch = false;
                }
            }
            i++;
        }
        if (gameObject.GetComponent<Export>().toggleFine)
        {
            // In fine mode the joystick nudges the brush by 1% of its deflection per frame in x
            // and y instead of following the pointer.
            float val5 = PPtransform.position.x + moveJoystick.position.x * 0.01f;
            UnityEngine.Vector3 pos = PPtransform.position;
            pos.x = val5;
            PPtransform.position = pos;
            val5 = PPtransform.position.y + moveJoystick.position.y * 0.01f;
            pos = PPtransform.position;
            pos.y = val5;
            PPtransform.position = pos;
        }
        else
        {
            if (plane)
            {
                screenPoint2 = UnityEngine.Camera.main.WorldToScreenPoint(plane.transform.position);
            }
            // ScreenToWorldPoint treats z as distance from the camera, so with the plane 5 units
            // away and zDistance 1, the brush sits 4 units out, under the pointer.
            PPtransform.position = UnityEngine.Camera.main.ScreenToWorldPoint(new UnityEngine.Vector3(UnityEngine.Input.mousePosition.x, UnityEngine.Input.mousePosition.y, screenPoint2.z - zDistance));
            if (plane)
            {
                PPtransform.LookAt(plane.transform.position);
            }
        }
        if (symmetry)
        {
            if (!PPtransformSym)
            {
                PPtransformSym = (UnityEngine.Transform)UnityEngine.Object.Instantiate(PPtransform);
            }
            // The mirror brush reflects the main brush across the world plane x = 0 and copies its
            // scale.
            PPtransformSym.position = new UnityEngine.Vector3(-PPtransform.position.x, PPtransform.position.y, PPtransform.position.z);
            if (plane)
            {
                PPtransformSym.LookAt(plane.transform.position);
            }
            PPtransformSym.localScale = PPtransform.localScale;
        }
        if (!symmetry)
        {
            if (PPtransformSym)
            {
                UnityEngine.Object.Destroy(PPtransformSym.gameObject);
            }
        }
        if (gameObject.GetComponent<Export>().doWindowSettings)
        {
            return;
        }
        UnityEngine.Vector3 symmposXY = default(UnityEngine.Vector3);
        if (symmetry)
        {
            // The mirrored screen point flips x across the screen width: with an 800-pixel screen,
            // a pointer at x 100 paints at x 700.
            float val8 = UnityEngine.Screen.width - UnityEngine.Input.mousePosition.x;
            float val9 = UnityEngine.Input.mousePosition.y;
            UnityEngine.Vector3 mousePosition2 = UnityEngine.Input.mousePosition;
            symmposXY = new UnityEngine.Vector3(val8, val9, mousePosition2.z);
        }
        // With the paint window open, the plane is given a fresh background copy if it has no
        // texture, and Export.objtexture is kept pointing at the plane's texture.
        if (gameObject.GetComponent<Export>().doWindowPaint)
        {
            if (plane.renderer.material.mainTexture == null)
            {
                plane.renderer.material.mainTexture = (UnityEngine.Texture2D)UnityEngine.Object.Instantiate(newbackgroundsize2);
            }
            if (gameObject.GetComponent<Export>().objtexture != plane.renderer.material.mainTexture)
            {
                gameObject.GetComponent<Export>().objtexture = (UnityEngine.Texture2D)plane.renderer.material.mainTexture;
            }
        }
        if (gameObject.GetComponent<Export>().togglePickColor)
        {
            PaintontexturePickColor();
        }
        if (gameObject.GetComponent<Export>().toggleTexture)
        {
            Paintontexture();
        }
        // The object, poly painting and texture-paint modes stop here; the raycasts and mesh edits
        // below are for sculpting only.
        if (gameObject.GetComponent<Export>().toggleObj)
        {
            return;
        }
        if (gameObject.GetComponent<Export>().toggleObj2)
        {
            return;
        }
        if (gameObject.GetComponent<Export>().toggleTexturepaint2)
        {
            return;
        }
        if (gameObject.GetComponent<Export>().togglePolypainting)
        {
            return;
        }
        // These are the camera's local axes: +z for forward, +x for forwardleft, -x for
        // forwardright, +y for back and -y for up. They are used as fallback ray directions from
        // the brush marker.
        forward = this.transform.TransformDirection(new UnityEngine.Vector3(0, 0, 1));
        forwardleft = this.transform.TransformDirection(new UnityEngine.Vector3(1, 0, 0));
        forwardright = this.transform.TransformDirection(new UnityEngine.Vector3(-1, 0, 0));
        back = this.transform.TransformDirection(new UnityEngine.Vector3(0, 1, 0));
        up = this.transform.TransformDirection(new UnityEngine.Vector3(0, -1, 0));
        posray = UnityEngine.Camera.main.ScreenPointToRay(UnityEngine.Input.mousePosition);
        hitsymm = default(UnityEngine.RaycastHit);
        // The mirrored ray is tried first straight ahead from the mirrored brush, then along the
        // other directions from it; the first hit wins.
        if (symmetry)
        {
            if (UnityEngine.Physics.Raycast(PPtransformSym.position, forward, out hitsymm, UnityEngine.Mathf.Infinity, oldlayer))
            {
                UnityEngine.MonoBehaviour.print("hit2");
            }
            else
            {
                if (UnityEngine.Physics.Raycast(PPtransformSym.position, forwardright, out hitsymm, UnityEngine.Mathf.Infinity, oldlayer))
                {
                    UnityEngine.MonoBehaviour.print("hit2");
                }
                else
                {
                    if (UnityEngine.Physics.Raycast(PPtransformSym.position, forwardleft, out hitsymm, UnityEngine.Mathf.Infinity, oldlayer))
                    {
                        UnityEngine.MonoBehaviour.print("hit2");
                    }
                    else
                    {
                        if (UnityEngine.Physics.Raycast(PPtransformSym.position, back, out hitsymm, UnityEngine.Mathf.Infinity, oldlayer))
                        {
                            UnityEngine.MonoBehaviour.print("hit2");
                        }
                        else
                        {
                            if (UnityEngine.Physics.Raycast(PPtransformSym.position, up, out hitsymm, UnityEngine.Mathf.Infinity, oldlayer))
                            {
                                UnityEngine.MonoBehaviour.print("hit2");
                            }
                        }
                    }
                }
            }
        }
        // The main brush tries rays from the marker along each axis in the order forward,
        // forwardright, forwardleft, back and up, and then the pointer ray from the camera. Only
        // the forward and pointer hits change plane and reset zDistance. If every ray misses,
        // zDistance becomes 0 and the frame ends.
        if (!Istouch)
        {
            if (UnityEngine.Physics.Raycast(PPtransform.position, forward, out hit, UnityEngine.Mathf.Infinity, oldlayer))
            {
                zDistance = 1f;
                if (hit.transform.gameObject != plane)
                {
                    plane = hit.transform.gameObject;
                }
            }
            else
            {
                if (UnityEngine.Physics.Raycast(PPtransform.position, forwardright, out hit, UnityEngine.Mathf.Infinity, oldlayer))
                {
                    UnityEngine.MonoBehaviour.print("hit2");
                }
                else
                {
                    if (UnityEngine.Physics.Raycast(PPtransform.position, forwardleft, out hit, UnityEngine.Mathf.Infinity, oldlayer))
                    {
                        UnityEngine.MonoBehaviour.print("hit2");
                    }
                    else
                    {
                        if (UnityEngine.Physics.Raycast(PPtransform.position, back, out hit, UnityEngine.Mathf.Infinity, oldlayer))
                        {
                            UnityEngine.MonoBehaviour.print("hit2");
                        }
                        else
                        {
                            if (UnityEngine.Physics.Raycast(PPtransform.position, up, out hit, UnityEngine.Mathf.Infinity, oldlayer))
                            {
                                UnityEngine.MonoBehaviour.print("hit2");
                            }
                            else
                            {
                                if (UnityEngine.Physics.Raycast(posray, out hit, UnityEngine.Mathf.Infinity, oldlayer))
                                {
                                    zDistance = 1f;
                                    if (hit.transform.gameObject != plane)
                                    {
                                        plane = hit.transform.gameObject;
                                    }
                                }
                                else
                                {
                                    zDistance = 0f;
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }
        // Vertex grabbing is driven from LateUpdate, so Update stops once the target has been
        // picked.
        if (gameObject.GetComponent<Export>().toggleVertGrab)
        {
            return;
        }
        closestPointOnMesh = hit.point;
        dragVertPos = hit.normal;
        // The hit can differ from plane only when a side ray or the previous frame's hit was used.
        // In that case the old plane is recoloured and Export.mesh1 is pointed at the hit object's
        // parent, or at the object itself when it has none.
        if (hit.transform.gameObject != plane)
        {
            if (gameObject.GetComponent<Export>().toggleGizmo)
            {
                plane.renderer.material.color = UnityEngine.Color.white;
                plane.renderer.material.color = UnityEngine.Color.red;
            }
            else
            {
                plane.renderer.material.color = UnityEngine.Color.white;
            }
            if (hit.transform.parent)
            {
                gameObject.GetComponent<Export>().mesh1 = hit.transform.parent.gameObject;
            }
            else
            {
                gameObject.GetComponent<Export>().mesh1 = hit.transform.gameObject;
            }
        }
        // Any object a brush ray reaches is moved to layer 9 and tagged Target, which makes it
        // editable and hides it from the second ray in Paintontexture.
        if (hit.transform.gameObject.layer != 9)
        {
            hit.transform.gameObject.layer = 9;
            hit.transform.tag = "Target";
        }
        scaleVec = this.transform.position - plane.transform.position;
        // An object already on layer 9 keeps its tag, so one tagged something other than Target
        // ends the frame here.
        if (hit.transform.tag != "Target")
        {
            return;
        }
        // ScaleFactor is the brush radius and scaleFactor the strength per second: 4 units away
        // with radius 0.5 and pull 2 gives 1 and 4, or about 0.067 per frame at 60 fps.
        ScaleFactor = scaleVec.magnitude * radius * radius;
        scaleFactor = scaleVec.magnitude * pull * radius;
        if (plane.transform.tag == "Target")
        {
            PPtransform.localScale = new UnityEngine.Vector3(ScaleFactor, ScaleFactor, ScaleFactor);
        }
        // The brush snaps to the hit point in x and y and is pushed out by radius in z, away from
        // the origin side it is on. Fine mode also turns it to face along the surface normal.
        if (gameObject.GetComponent<Export>().toggleFine)
        {
            PPtransform.rotation = UnityEngine.Quaternion.LookRotation(dragVertPos);
            float val11 = closestPointOnMesh.x;
            UnityEngine.Vector3 pos2 = PPtransform.position;
            pos2.x = val11;
            PPtransform.position = pos2;
            val11 = closestPointOnMesh.y;
            pos2 = PPtransform.position;
            pos2.y = val11;
            PPtransform.position = pos2;
            if (PPtransform.position.z < 0)
            {
                float val12 = closestPointOnMesh.z - radius;
                pos2 = PPtransform.position;
                pos2.z = val12;
                PPtransform.position = pos2;
            }
            else
            {
                float val13 = closestPointOnMesh.z + radius;
                pos2 = PPtransform.position;
                pos2.z = val13;
                PPtransform.position = pos2;
            }
        }
        else
        {
            float val14 = closestPointOnMesh.x;
            UnityEngine.Vector3 pos3 = PPtransform.position;
            pos3.x = val14;
            PPtransform.position = pos3;
            val14 = closestPointOnMesh.y;
            pos3 = PPtransform.position;
            pos3.y = val14;
            PPtransform.position = pos3;
            if (PPtransform.position.z < 0)
            {
                float val15 = closestPointOnMesh.z - radius;
                pos3 = PPtransform.position;
                pos3.z = val15;
                PPtransform.position = pos3;
            }
            else
            {
                float val16 = closestPointOnMesh.z + radius;
                pos3 = PPtransform.position;
                pos3.z = val16;
                PPtransform.position = pos3;
            }
        }
        // Fine mode turns symmetry off in Export and disables the zoom component; other modes
        // enable zoom again.
        if (gameObject.GetComponent<Export>().toggleFine)
        {
            gameObject.GetComponent<Export>().toggleSymmetry = false;
            gameObject.GetComponent<zoom>().enabled = false;
        }
        else
        {
            gameObject.GetComponent<zoom>().enabled = true;
        }
        filter = hit.collider.GetComponent<UnityEngine.MeshFilter>();
        if (hitsymm.collider)
        {
            filter2 = hitsymm.collider.GetComponent<UnityEngine.MeshFilter>();
        }
        // Edits go ahead only when this frame's hit is the current plane.
        if (hit.transform.gameObject != plane)
        {
            return;
        }
        // The hit point in the object's local space is the brush centre for DeformMesh and
        // MoveVerts.
        VertPos = filter.transform.worldToLocalMatrix.MultiplyPoint3x4(hit.point);
        // Negating the local x gives the mirror point on the same object, used when both rays hit
        // the same mesh.
        FlipedVert = new UnityEngine.Vector3(-VertPos.x, VertPos.y, VertPos.z);
        // Outside fine mode an edit needs the mouse button held; in fine mode it needs a single
        // tap on the apply button.
        if (!gameObject.GetComponent<Export>().toggleFine)
        {
            if (!UnityEngine.Input.GetMouseButton(0))
            {
                return;
            }
        }
        if (gameObject.GetComponent<Export>().toggleFine)
        {
            if (ApplyButton.tapCount != 1)
            {
                return;
            }
        }
        if (!filter)
        {
            return;
        }
        if (filter != unappliedMesh)
        {
            unappliedMesh = filter;
        }
        // On Android, edits stop when there are more than two touches in fine mode, or more than
        // one otherwise.
        if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
        {
            if (gameObject.GetComponent<Export>().toggleFine)
            {
                if (UnityEngine.Input.touchCount > 2)
                {
                    return;
                }
            }
            else
            {
                if (UnityEngine.Input.touchCount > 1)
                {
                    return;
                }
            }
        }
        // The mirror hit point is turned into local space of the object the mirror ray hit.
        if (filter2)
        {
            closestPointOnMesh = filter2.transform.worldToLocalMatrix.MultiplyPoint3x4(hitsymm.point);
        }
        // Pull/push calls backupmesh on each affected object's statusholder before deforming it.
        // The mirror pass reuses the same mesh with the flipped point, or the mirror ray's mesh
        // with its local hit point.
        if (gameObject.GetComponent<Export>().togglePullPush)
        {
            plane.GetComponent<statusholder>().backupmesh();
            if (symmetry)
            {
                if (filter2)
                {
                    if (hitsymm.transform.gameObject)
                    {
                        hitsymm.transform.gameObject.GetComponent<statusholder>().backupmesh();
                    }
                }
            }
            DeformMesh(filter.mesh, VertPos, scaleFactor * UnityEngine.Time.deltaTime, ScaleFactor);
            if (symmetry)
            {
                if (filter == filter2)
                {
                    DeformMesh(filter.mesh, FlipedVert, scaleFactor * UnityEngine.Time.deltaTime, ScaleFactor);
                }
                else
                {
                    if (filter2)
                    {
                        DeformMesh(filter2.mesh, closestPointOnMesh, scaleFactor * UnityEngine.Time.deltaTime, ScaleFactor);
                    }
                }
            }
        }
        // Texture and colour painting each stamp at the pointer and, with symmetry, at the
        // mirrored screen point; the mirrored stamp is also flipped horizontally.
        if (gameObject.GetComponent<Export>().toggleTexturepaintsrc)
        {
            Paintontextureonly(UnityEngine.Input.mousePosition);
            if (symmetry)
            {
                Paintontextureonly(symmposXY);
            }
        }
        if (gameObject.GetComponent<Export>().toggleColorpaintsrc)
        {
            PaintontextureColoronly(UnityEngine.Input.mousePosition);
            if (symmetry)
            {
                PaintontextureColoronly(symmposXY);
            }
        }
        if (gameObject.GetComponent<Export>().toggleMoveV)
        {
            plane.GetComponent<statusholder>().backupmesh();
            if (symmetry)
            {
                if (filter2)
                {
                    if (hitsymm.transform.gameObject)
                    {
                        hitsymm.transform.gameObject.GetComponent<statusholder>().backupmesh();
                    }
                }
            }
            // The mesh and brush parameters are stored so LateUpdate can reapply the drag on later
            // frames while the velocity coasts.
            holdmesh = filter.mesh;
            if (!gameObject.GetComponent<Export>().locked)
            {
                holmeshpos = VertPos;
            }
            // When both rays hit one object, the flipped local point is used and the mirror marker
            // is hidden by scaling it to zero.
            if (filter == filter2)
            {
                holmeshpos2 = FlipedVert;
                PPtransformSym.localScale = new UnityEngine.Vector3(0f, 0f, 0f);
            }
            else
            {
                if (filter2)
                {
                    holmeshpos2 = closestPointOnMesh;
                }
            }
            holdmeshpower = scaleFactor * UnityEngine.Time.deltaTime;
            holdmeshradius = ScaleFactor;
            MoveVerts(holdmesh, holmeshpos, holdmeshpower, holdmeshradius, false);
            if (symmetry)
            {
                MoveVerts(holdmesh, holmeshpos2, holdmeshpower, holdmeshradius, true);
            }
        }
        // Move and rotate call backupposition, remember the transform for coasting in LateUpdate,
        // and act on its parent when it has one.
        if (gameObject.GetComponent<Export>().toggleMove)
        {
            plane.GetComponent<statusholder>().backupposition();
            RotateSlowdown = filter.transform;
            MoveObject(filter.transform);
        }
        if (gameObject.GetComponent<Export>().toggleRotate)
        {
            plane.GetComponent<statusholder>().backupposition();
            RotateSlowdown = filter.transform;
            RotateObject(RotateSlowdown);
        }
        UnityEngine.MonoBehaviour.print("hit" + hit.point);
        UnityEngine.MonoBehaviour.print("rev" + VertPos);
    }

    /// <summary>
    /// Translates the hit transform's parent, or the transform itself when it has none, in its
    /// local axes. The amount is a velocity built from a single touch, filtered by the axis toggles
    /// and scaled by hSliderMove. With no touch, the velocity is damped toward zero.
    /// </summary>
    public virtual void MoveObject(UnityEngine.Transform hit)
    {
        if (UnityEngine.Input.touchCount < 1)
        {
            MoveVelocity.x = UnityEngine.Mathf.SmoothDamp(MoveVelocity.x, 0f, ref xVelocity, UnityEngine.Time.deltaTime * 5f);
            MoveVelocity.y = UnityEngine.Mathf.SmoothDamp(MoveVelocity.y, 0f, ref yVelocity, UnityEngine.Time.deltaTime * 5f);
            MoveVelocity.z = UnityEngine.Mathf.SmoothDamp(MoveVelocity.z, 0f, ref zVelocity, UnityEngine.Time.deltaTime * 5f);
        }
        if (UnityEngine.Input.touchCount == 1)
        {
            touch = UnityEngine.Input.touches[0];
            if (touch.phase == UnityEngine.TouchPhase.Began)
            {
                MoveVelocity.x = 0f;
                MoveVelocity.y = 0f;
                MoveVelocity.z = 0f;
            }
            else
            {
                if (touch.phase == UnityEngine.TouchPhase.Stationary)
                {
                    MoveVelocity.x = 0f;
                    MoveVelocity.y = 0f;
                    MoveVelocity.z = 0f;
                }
                else
                {
                    if (touch.phase == UnityEngine.TouchPhase.Moved)
                    {
                        // A touch delta of (20, -10) pixels gives (0.2, -0.1, 0.1), where z is the
                        // sum of the scaled x and y.
                        MoveVelocity.x = touch.deltaPosition.x / 100;
                        MoveVelocity.y = touch.deltaPosition.y / 100;
                        MoveVelocity.z = touch.deltaPosition.x / 100 + touch.deltaPosition.y / 100;
                        if (gameObject.GetComponent<Export>().noaxisselected)
                        {
                            StartCoroutine_Auto(SelectAxis());
                        }
                    }
                }
            }
        }
        if (!gameObject.GetComponent<Export>().toggleX)
        {
            MoveVelocity.x = 0f;
        }
        if (!gameObject.GetComponent<Export>().toggleY)
        {
            MoveVelocity.y = 0f;
        }
        if (!gameObject.GetComponent<Export>().toggleZ)
        {
            MoveVelocity.z = 0f;
        }
        // The scaled velocity is stored back. On coasting frames it is multiplied again on each
        // call, so with a slider of 0.5 a value of 0.2 falls to 0.1, then 0.05, on top of the
        // damping.
        MoveVelocity *= gameObject.GetComponent<Export>().hSliderMove;
        if (hit.parent)
        {
            hit.parent.Translate(MoveVelocity.x, MoveVelocity.y, MoveVelocity.z);
        }
        else
        {
            hit.Translate(MoveVelocity.x, MoveVelocity.y, MoveVelocity.z);
        }
    }

    /// <summary>
    /// Rotates the hit transform's parent, or the transform itself, by Euler angles taken straight
    /// from the touch delta in pixels. The value is filtered by the axis toggles and scaled by
    /// hSliderRotate, and it decays with SmoothDamp when no finger is down. The scroll wheel also
    /// changes the brush depth here.
    /// </summary>
    public virtual void RotateObject(UnityEngine.Transform hit)
    {
        zDistance += UnityEngine.Input.GetAxis("Mouse ScrollWheel") * 1;
        if (UnityEngine.Input.touchCount < 1)
        {
            RotateVelocity.x = UnityEngine.Mathf.SmoothDamp(RotateVelocity.x, 0f, ref xVelocity, UnityEngine.Time.deltaTime * 10f);
            RotateVelocity.y = UnityEngine.Mathf.SmoothDamp(RotateVelocity.y, 0f, ref yVelocity, UnityEngine.Time.deltaTime * 10f);
            RotateVelocity.z = UnityEngine.Mathf.SmoothDamp(RotateVelocity.z, 0f, ref zVelocity, UnityEngine.Time.deltaTime * 10f);
        }
        if (UnityEngine.Input.touchCount == 1)
        {
            touch = UnityEngine.Input.touches[0];
            if (touch.phase == UnityEngine.TouchPhase.Began)
            {
                RotateVelocity.x = 0f;
                RotateVelocity.y = 0f;
                RotateVelocity.z = 0f;
            }
            else
            {
                if (touch.phase == UnityEngine.TouchPhase.Stationary)
                {
                    RotateVelocity.x = 0f;
                    RotateVelocity.y = 0f;
                    RotateVelocity.z = 0f;
                }
                else
                {
                    if (touch.phase == UnityEngine.TouchPhase.Moved)
                    {
                        // One pixel of finger movement is one degree, and z takes the sum of the x
                        // and y deltas.
                        RotateVelocity.x = touch.deltaPosition.x;
                        RotateVelocity.y = touch.deltaPosition.y;
                        RotateVelocity.z = touch.deltaPosition.y + touch.deltaPosition.x;
                        if (gameObject.GetComponent<Export>().noaxisselected)
                        {
                            StartCoroutine_Auto(SelectAxis());
                        }
                    }
                }
            }
        }
        // K sets a z spin of 30 degrees per call; it survives only if the Z toggle is on.
        if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.K))
        {
            RotateVelocity.z = 30f;
        }
        if (!gameObject.GetComponent<Export>().toggleX)
        {
            RotateVelocity.x = 0f;
        }
        if (!gameObject.GetComponent<Export>().toggleY)
        {
            RotateVelocity.y = 0f;
        }
        if (!gameObject.GetComponent<Export>().toggleZ)
        {
            RotateVelocity.z = 0f;
        }
        // As in MoveObject, the scaled value is stored back, so the slider multiplies it again on
        // each coasting call.
        RotateVelocity *= gameObject.GetComponent<Export>().hSliderRotate;
        if (hit.parent)
        {
            hit.parent.Rotate(RotateVelocity.x, RotateVelocity.y, RotateVelocity.z);
        }
        else
        {
            hit.Rotate(RotateVelocity.x, RotateVelocity.y, RotateVelocity.z);
        }
    }

    /// <summary>
    /// Adds to localScale on the selected axes, using the y of the world point under the pointer at
    /// depth zDistance, or a moving touch's y delta divided by 100, scaled by hSliderScale.
    /// </summary>
    public virtual void ScaleObject(UnityEngine.Transform hit)
    {
        zDistance += UnityEngine.Input.GetAxis("Mouse ScrollWheel") * 1;
        UnityEngine.Vector3 posspeed = UnityEngine.Camera.main.ScreenToWorldPoint(new UnityEngine.Vector3(UnityEngine.Input.mousePosition.x, UnityEngine.Input.mousePosition.y, zDistance));
        float mag = hit.position.magnitude + posspeed.magnitude;
        UnityEngine.MonoBehaviour.print("mag" + mag);
        if (UnityEngine.Input.touchCount == 1)
        {
            touch = UnityEngine.Input.touches[0];
            if (touch.phase == UnityEngine.TouchPhase.Moved)
            {
                posspeed.y = touch.deltaPosition.y / 100;
            }
        }
        // ScaleObj is cleared on each call, so scaling does not build up from earlier frames.
        ScaleObj.x = 0f;
        ScaleObj.y = 0f;
        ScaleObj.z = 0f;
        if (gameObject.GetComponent<Export>().toggleX)
        {
            ScaleObj.x = ScaleObj.x + posspeed.y;
        }
        if (gameObject.GetComponent<Export>().toggleY)
        {
            ScaleObj.y = ScaleObj.y + posspeed.y;
        }
        if (gameObject.GetComponent<Export>().toggleZ)
        {
            ScaleObj.z = ScaleObj.z + posspeed.y;
        }
        ScaleObj *= gameObject.GetComponent<Export>().hSliderScale;
        if (hit.parent)
        {
            hit.parent.localScale = hit.parent.localScale + new UnityEngine.Vector3(ScaleObj.x, ScaleObj.y, ScaleObj.z);
        }
        else
        {
            hit.localScale = hit.localScale + new UnityEngine.Vector3(ScaleObj.x, ScaleObj.y, ScaleObj.z);
        }
    }

    /// <summary>
    /// Called each LateUpdate while scaling. It adds the joystick's y deflection to the selected
    /// axes of the plane's parent scale, or of the plane's own scale: a deflection of 0.5 with
    /// hSliderScale 0.1 adds 0.05 per frame.
    /// </summary>
    public virtual void newScaleObject()
    {
        ScaleObj.x = 0f;
        ScaleObj.y = 0f;
        ScaleObj.z = 0f;
        if (gameObject.GetComponent<Export>().toggleX)
        {
            ScaleObj.x = ScaleObj.x + moveJoystick.position.y;
        }
        if (gameObject.GetComponent<Export>().toggleY)
        {
            ScaleObj.y = ScaleObj.y + moveJoystick.position.y;
        }
        if (gameObject.GetComponent<Export>().toggleZ)
        {
            ScaleObj.z = ScaleObj.z + moveJoystick.position.y;
        }
        if (UnityEngine.Input.touchCount == 1)
        {
            touch = UnityEngine.Input.touches[0];
            if (touch.phase == UnityEngine.TouchPhase.Moved)
            {
                if (gameObject.GetComponent<Export>().noaxisselected)
                {
                    StartCoroutine_Auto(SelectAxis());
                }
            }
        }
        ScaleObj *= gameObject.GetComponent<Export>().hSliderScale;
        if (plane.transform.parent)
        {
            plane.transform.parent.localScale = plane.transform.parent.localScale + new UnityEngine.Vector3(ScaleObj.x, ScaleObj.y, ScaleObj.z);
        }
        else
        {
            plane.transform.localScale = plane.transform.localScale + new UnityEngine.Vector3(ScaleObj.x, ScaleObj.y, ScaleObj.z);
        }
    }

    public virtual void finetuning()
    {
    }

    /// <summary>
    /// Spray board painting. The joystick moves, rotates or scales a board object copied from
    /// sprayboard. A second raycast reads that board's texture under the pointer, and while the
    /// button is held, a block of its pixels is copied into the target's texture.
    /// </summary>
    public virtual void Paintontexture()
    {
        UnityEngine.RaycastHit newhit = default(UnityEngine.RaycastHit);
        if (gameObject.GetComponent<Export>().toggleTexturepaint)
        {
            return;
        }
        if (gameObject.GetComponent<Export>().togglePolypainting)
        {
            return;
        }
        if (gameObject.GetComponent<Export>().toggleObj)
        {
            return;
        }
        // With no board, toggleReset is raised; if no poly move mode is active, the reset branch
        // below then creates a board in this same call.
        if (!spraytest)
        {
            gameObject.GetComponent<Export>().toggleReset = true;
        }
        polyspeed = gameObject.GetComponent<Export>().PolySpeedValue;
        if (spraytest)
        {
            float val17 = gameObject.GetComponent<Export>().PolyAlpha;
            UnityEngine.Color square = spraytest.transform.renderer.material.color;
            square.a = val17;
            spraytest.transform.renderer.material.color = square;
        }
        if (gameObject.GetComponent<Export>().togglePolyFront)
        {
            gameObject.GetComponent<Export>().polyon = true;
            if (spraytest)
            {
                // Joystick moves are divided by polyspeed: a deflection of 0.5 with polyspeed 100
                // moves the board 0.005 units per frame.
                spraytest.transform.Translate(0, -moveJoystick.position.y / polyspeed, 0);
            }
        }
        else
        {
            if (gameObject.GetComponent<Export>().togglePolyMove)
            {
                gameObject.GetComponent<Export>().polyon = true;
                if (spraytest)
                {
                    spraytest.transform.Translate(-moveJoystick.position.x / polyspeed, 0, -moveJoystick.position.y / polyspeed);
                }
            }
            else
            {
                if (gameObject.GetComponent<Export>().togglePolyRotate)
                {
                    gameObject.GetComponent<Export>().polyon = true;
                    if (spraytest)
                    {
                        spraytest.transform.Rotate(0, -moveJoystick.position.x, 0);
                    }
                }
                else
                {
                    if (gameObject.GetComponent<Export>().togglePolyScale)
                    {
                        gameObject.GetComponent<Export>().polyon = true;
                        if (spraytest)
                        {
                            spraytest.transform.localScale = spraytest.transform.localScale + new UnityEngine.Vector3(-moveJoystick.position.x / polyspeed, 0, -moveJoystick.position.y / polyspeed);
                        }
                    }
                    else
                    {
                        if (gameObject.GetComponent<Export>().toggleReset)
                        {
                            if (spraytest)
                            {
                                UnityEngine.Object.Destroy(spraytest);
                            }
                            gameObject.GetComponent<Export>().polyon = false;
                            // A fresh board is created under the pointer at depth zDistance, and
                            // its texture becomes the paint source.
                            spraytest = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(sprayboard);
                            spraytexture = (UnityEngine.Texture2D)spraytest.renderer.material.mainTexture;
                            spraytest.transform.position = UnityEngine.Camera.main.ScreenToWorldPoint(new UnityEngine.Vector3(UnityEngine.Input.mousePosition.x, UnityEngine.Input.mousePosition.y, zDistance));
                        }
                        else
                        {
                            gameObject.GetComponent<Export>().polyon = false;
                        }
                    }
                }
            }
        }
        // While toggleReset is set, nothing is painted.
        if (gameObject.GetComponent<Export>().toggleReset)
        {
            return;
        }
        UnityEngine.Texture2D mainTexture = (UnityEngine.Texture2D)plane.renderer.material.mainTexture;
        // The first ray skips layer 8, the brush, to find the target. The second skips layer 9,
        // where Update puts targets, so it lands on the board.
        int oldlayer = 256;
        oldlayer = ~oldlayer;
        int newlayer = 512;
        newlayer = ~newlayer;
        if (!UnityEngine.Physics.Raycast(camera.ScreenPointToRay(UnityEngine.Input.mousePosition), out hit, UnityEngine.Mathf.Infinity, oldlayer))
        {
            return;
        }
        if (!UnityEngine.Physics.Raycast(camera.ScreenPointToRay(UnityEngine.Input.mousePosition), out newhit, UnityEngine.Mathf.Infinity, newlayer))
        {
            return;
        }
        UnityEngine.Vector3 BTHdist = this.transform.position - hit.transform.position;
        UnityEngine.MonoBehaviour.print("camera" + BTHdist.magnitude);
        float radiusspeed = BTHdist.magnitude * radius;
        PPtransform.localScale = new UnityEngine.Vector3(radiusspeed, radiusspeed, 0f);
        // Texture coordinates are scaled to pixels: a UV of (0.25, 0.5) on a 1024-square texture
        // gives (256, 512).
        UnityEngine.Vector2 pixelUV = hit.textureCoord;
        pixelUV.x = pixelUV.x * mainTexture.width;
        pixelUV.y = pixelUV.y * mainTexture.height;
        UnityEngine.Vector2 newpvixelUV = newhit.textureCoord;
        newpvixelUV.x = newpvixelUV.x * spraytexture.width;
        newpvixelUV.y = newpvixelUV.y * spraytexture.height;
        SrcWidth.text = "Src: " + spraytexture.width;
        TargetWidth.text = "Target: " + mainTexture.width;
        UnityEngine.MonoBehaviour.print("plane" + pixelUV.x);
        UnityEngine.MonoBehaviour.print("src" + newpvixelUV.x);
        if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
        {
            if (UnityEngine.Input.touchCount > 1)
            {
                return;
            }
        }
        if (!UnityEngine.Input.GetMouseButton(0))
        {
            return;
        }
        UnityEngine.MonoBehaviour.print("clicked");
        // The copied block is radius times the board texture's size; with radius 0.1 and a 512
        // board, that is 51.2 rows by 51.2 columns.
        float maxbrushwidth = radius * spraytexture.width;
        float maxbrushheight = radius * spraytexture.height;
        UnityEngine.MonoBehaviour.print("maxbrushwidth" + maxbrushwidth);
        UnityEngine.MonoBehaviour.print("brushSize" + brushSize.width);
        int x = 0;
        int y = 0;
        if (gameObject.GetComponent<Export>().toggleTexture)
        {
            x = 0;
            // x counts rows and y counts columns. Board pixels are read from the board hit point
            // onward, but written so that the block is centred on the target hit point.
            while (x < maxbrushheight)
            {
                y = 0;
                while (y < maxbrushwidth)
                {
                    if (newhit.transform.tag == "SrcPixel")
                    {
                        if (newpvixelUV.y + x < spraytexture.height)
                        {
                            if (newpvixelUV.x + y < spraytexture.width)
                            {
                                UnityEngine.Color targetcolor = spraytexture.GetPixel((int)(newpvixelUV.x + y), (int)(newpvixelUV.y + x));
                                if (hit.transform.tag == "Target")
                                {
                                    // The bounds tests use the unshifted target position, before
                                    // half the block size is subtracted.
                                    if (pixelUV.y + x < mainTexture.height)
                                    {
                                        if (pixelUV.x + y < mainTexture.width)
                                        {
                                            mainTexture.SetPixel((int)(pixelUV.x + y - maxbrushwidth / 2), (int)(pixelUV.y + x - maxbrushheight / 2), targetcolor);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    y++;
                }
                x++;
            }
            // Apply uploads the edited pixels to the GPU once per stroke frame instead of after
            // each SetPixel.
            mainTexture.Apply();
            // With the AutoSave preference above zero, each painted frame starts the plane's
            // backuptexture coroutine.
            if (UnityEngine.PlayerPrefs.GetInt("AutoSave") > 0)
            {
                StartCoroutine_Auto(plane.GetComponent<statusholder>().backuptexture());
            }
        }
    }

    /// <summary>
    /// Returns the pixel position under the pointer on tex when the ray hits an object tagged
    /// target, otherwise the zero vector. The hit parameter is not ref or out, so the caller's
    /// RaycastHit is unchanged.
    /// </summary>
    public virtual UnityEngine.Vector2 rayhit(UnityEngine.RaycastHit hit, UnityEngine.Texture2D tex, string target, int layerMask)
    {
        UnityEngine.Vector2 nothing = default(UnityEngine.Vector2);
        UnityEngine.Vector2 result;
        if (UnityEngine.Physics.Raycast(camera.ScreenPointToRay(UnityEngine.Input.mousePosition), out hit, UnityEngine.Mathf.Infinity, layerMask))
        {
            if (hit.transform.tag == target)
            {
                UnityEngine.Vector2 pixelUV = hit.textureCoord;
                pixelUV.x = pixelUV.x * tex.width;
                pixelUV.y = pixelUV.y * tex.height;
                result = pixelUV;
            }
            else
            {
                result = nothing;
            }
        }
        else
        {
            result = nothing;
        }
        return result;
    }

    public virtual void ApplyMeshCollider()
    {
        // Clearing sharedMesh before assigning it again makes the collider take the mesh anew, so
        // it rebuilds from the edited vertices.
        if (unappliedMesh && unappliedMesh.GetComponent<UnityEngine.MeshCollider>())
        {
            unappliedMesh.GetComponent<UnityEngine.MeshCollider>().sharedMesh = null;
            unappliedMesh.GetComponent<UnityEngine.MeshCollider>().sharedMesh = unappliedMesh.sharedMesh;
        }
    }

    public virtual int divideby3(int num)
    {
        // Integer division down to 1 or below: 27 gives 9, 3, then 1 and returns 1, while 6 gives
        // 2, then 0. So the result is 1 only for powers of three, and zero or negative input comes
        // back unchanged.
        while (num != 1 && num > 0)
        {
            num /= 3;
        }
        return num;
    }

    /// <summary>
    /// Stamps texturepaint through the brush mask into the texture of whatever object is under
    /// mospos. When mospos differs from the live pointer position, as for the mirrored call from
    /// Update, the stamp is flipped horizontally about the hit point.
    /// </summary>
    public virtual void Paintontextureonly(UnityEngine.Vector3 mospos)
    {
        if (gameObject.GetComponent<Export>().toggleTexturepaint)
        {
            return;
        }
        if (gameObject.GetComponent<Export>().togglePolypainting)
        {
            return;
        }
        if (gameObject.GetComponent<Export>().toggleObj)
        {
            return;
        }
        int oldlayer = 256;
        oldlayer = ~oldlayer;
        if (!UnityEngine.Physics.Raycast(camera.ScreenPointToRay(mospos), out hit, UnityEngine.Mathf.Infinity, oldlayer))
        {
            return;
        }
        // This writes to the hit object's own texture, not the plane's, so the mirrored stamp
        // lands on whichever part the mirrored ray reaches.
        UnityEngine.Texture2D mainTexture = (UnityEngine.Texture2D)hit.transform.gameObject.renderer.material.mainTexture;
        UnityEngine.Vector3 BTHdist = this.transform.position - hit.transform.position;
        UnityEngine.MonoBehaviour.print("camera" + BTHdist.magnitude);
        PPtransform.localScale = new UnityEngine.Vector3(0f, 0f, 0f);
        UnityEngine.Vector2 pixelUV = hit.textureCoord;
        pixelUV.x = pixelUV.x * mainTexture.width;
        pixelUV.y = pixelUV.y * mainTexture.height;
        if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
        {
            if (UnityEngine.Input.touchCount > 1)
            {
                return;
            }
        }
        if (!UnityEngine.Input.GetMouseButton(0))
        {
            return;
        }
        UnityEngine.MonoBehaviour.print("clicked");
        int x = 0;
        int y = 0;
        UnityEngine.Texture2D oldtex = null;
        if (gameObject.GetComponent<Export>().toggleTexturepaintsrc)
        {
            // The cached mask is rebuilt when the brush texture changes, and rescaled when radius
            // changes its width: a 64-pixel brush at radius 0.5 becomes 32 pixels wide.
            if (comparename != brushSize.name)
            {
                comparename = brushSize.name;
                UnityEngine.Texture2D oldbrushSize = (UnityEngine.Texture2D)UnityEngine.Object.Instantiate(brushSize);
                newbrushSize = oldbrushSize;
            }
            int brushscale = (int)(brushSize.width * radius);
            if (brushscale != newbrushSize.width)
            {
                UnityEngine.Texture2D oldbrushSize = (UnityEngine.Texture2D)UnityEngine.Object.Instantiate(brushSize);
                if (this.texturepaint)
                {
                    // The source image is scaled to the same size as the mask, so pixel (y, x) of
                    // each one covers the same spot.
                    oldtex = (UnityEngine.Texture2D)UnityEngine.Object.Instantiate(this.texturepaint);
                }
                TextureScale.Bilinear(oldbrushSize, (int)(brushSize.width * radius), (int)(brushSize.height * radius));
                if (oldtex)
                {
                    TextureScale.Bilinear(oldtex, (int)(brushSize.width * radius), (int)(brushSize.height * radius));
                }
                newbrushSize = oldbrushSize;
            }
            // The source image is rescaled to the brush size on every stroke when the brush was
            // not resized, and released once the stroke is applied.
            if (!oldtex)
            {
                oldtex = (UnityEngine.Texture2D)UnityEngine.Object.Instantiate(this.texturepaint);
                TextureScale.Bilinear(oldtex, (int)(brushSize.width * radius), (int)(brushSize.height * radius));
            }
            UnityEngine.MonoBehaviour.print("newsize" + newbrushSize.width);
            x = 0;
            while (x < newbrushSize.height)
            {
                y = 0;
                while (y < newbrushSize.width)
                {
                    UnityEngine.Color sourcecolor = oldtex.GetPixel(y, x);
                    // Both the left-to-right and the mirrored destination pixels are read, and the
                    // mospos test below picks which one is blended and written.
                    UnityEngine.Color upperleft = mainTexture.GetPixel((int)(pixelUV.x + y - newbrushSize.width / 2), (int)(pixelUV.y + x - newbrushSize.height / 2));
                    UnityEngine.Color upperright = mainTexture.GetPixel((int)(pixelUV.x - y + newbrushSize.width / 2), (int)(pixelUV.y + x - newbrushSize.height / 2));
                    UnityEngine.Color color = newbrushSize.GetPixel(y, x);
                    float pixelAlpha = color.a;
                    newAlpha = 1f;
                    UnityEngine.Color color1;
                    if (mospos == UnityEngine.Input.mousePosition)
                    {
                        float num = 1 - pixelAlpha;
                        // Each pixel is mixed by mask alpha and then by opacity. With destination
                        // 0.2, source 1.0, alpha 0.5 and opacity 0.5, the mix gives 0.6 and the
                        // Lerp gives 0.4; the written alpha is 1.
                        UnityEngine.Color newcolor = new UnityEngine.Color(num * upperleft.r + pixelAlpha * sourcecolor.r, num * upperleft.g + pixelAlpha * sourcecolor.g, num * upperleft.b + pixelAlpha * sourcecolor.b, newAlpha);
                        color1 = UnityEngine.Color.Lerp(upperleft, newcolor, opacity);
                    }
                    else
                    {
                        float num2 = 1 - pixelAlpha;
                        UnityEngine.Color newcolor3 = new UnityEngine.Color(num2 * upperright.r + pixelAlpha * sourcecolor.r, num2 * upperright.g + pixelAlpha * sourcecolor.g, num2 * upperright.b + pixelAlpha * sourcecolor.b, newAlpha);
                        color1 = UnityEngine.Color.Lerp(upperright, newcolor3, opacity);
                    }
                    if (mospos == UnityEngine.Input.mousePosition)
                    {
                        mainTexture.SetPixel((int)(pixelUV.x + y - newbrushSize.width / 2), (int)(pixelUV.y + x - newbrushSize.height / 2), color1);
                    }
                    else
                    {
                        // For the mirrored stamp, columns run leftward from the hit x plus half
                        // the width, which flips the stamp.
                        mainTexture.SetPixel((int)(pixelUV.x - y + newbrushSize.width / 2), (int)(pixelUV.y + x - newbrushSize.height / 2), color1);
                    }
                    y++;
                }
                x++;
            }
            mainTexture.Apply();
            // The scaled copy is destroyed each time so these per-stroke copies do not pile up.
            UnityEngine.Object.Destroy(oldtex);
            if (UnityEngine.PlayerPrefs.GetInt("AutoSave") > 0)
            {
                StartCoroutine_Auto(plane.GetComponent<statusholder>().backuptexture());
            }
        }
    }

    /// <summary>
    /// Same stamping as Paintontextureonly, but the source is the single colour from Export.hsb, so
    /// the mask alpha and opacity alone shape the stroke.
    /// </summary>
    public virtual void PaintontextureColoronly(UnityEngine.Vector3 mospos)
    {
        if (gameObject.GetComponent<Export>().toggleTexturepaint)
        {
            return;
        }
        if (gameObject.GetComponent<Export>().togglePolypainting)
        {
            return;
        }
        if (gameObject.GetComponent<Export>().toggleObj)
        {
            return;
        }
        int oldlayer = 256;
        oldlayer = ~oldlayer;
        if (!UnityEngine.Physics.Raycast(camera.ScreenPointToRay(mospos), out hit, UnityEngine.Mathf.Infinity, oldlayer))
        {
            return;
        }
        UnityEngine.Texture2D mainTexture = (UnityEngine.Texture2D)hit.transform.gameObject.renderer.material.mainTexture;
        UnityEngine.Vector2 pixelUV = hit.textureCoord;
        pixelUV.x = pixelUV.x * mainTexture.width;
        pixelUV.y = pixelUV.y * mainTexture.height;
        UnityEngine.MonoBehaviour.print("hitcor" + hit.textureCoord);
        if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
        {
            if (UnityEngine.Input.touchCount > 1)
            {
                return;
            }
        }
        if (!UnityEngine.Input.GetMouseButton(0))
        {
            return;
        }
        UnityEngine.MonoBehaviour.print("clicked");
        int x = 0;
        int y = 0;
        if (gameObject.GetComponent<Export>().toggleColorpaintsrc)
        {
            if (comparename != brushSize.name)
            {
                comparename = brushSize.name;
                UnityEngine.Texture2D oldbrushSize = (UnityEngine.Texture2D)UnityEngine.Object.Instantiate(brushSize);
                newbrushSize = oldbrushSize;
            }
            int brushscale = (int)(brushSize.width * radius);
            if (brushscale != newbrushSize.width)
            {
                UnityEngine.Texture2D oldbrushSize = (UnityEngine.Texture2D)UnityEngine.Object.Instantiate(brushSize);
                TextureScale.Bilinear(oldbrushSize, (int)(brushSize.width * radius), (int)(brushSize.height * radius));
                newbrushSize = oldbrushSize;
                // testwidth records the rescaled mask width.
                testwidth = (int)(brushSize.width * radius);
            }
            UnityEngine.MonoBehaviour.print("newsize" + newbrushSize.width);
            x = 0;
            while (x < newbrushSize.height)
            {
                y = 0;
                while (y < newbrushSize.width)
                {
                    UnityEngine.Color sourcecolor = gameObject.GetComponent<Export>().hsb.ToColor();
                    UnityEngine.Color upperleft = mainTexture.GetPixel((int)(pixelUV.x + y - newbrushSize.width / 2), (int)(pixelUV.y + x - newbrushSize.height / 2));
                    UnityEngine.Color upperright = mainTexture.GetPixel((int)(pixelUV.x - y + newbrushSize.width / 2), (int)(pixelUV.y + x - newbrushSize.height / 2));
                    UnityEngine.Color color = newbrushSize.GetPixel(y, x);
                    float pixelAlpha = color.a;
                    newAlpha = 1f;
                    UnityEngine.Color color1;
                    if (mospos == UnityEngine.Input.mousePosition)
                    {
                        float num = 1 - pixelAlpha;
                        UnityEngine.Color newcolor = new UnityEngine.Color(num * upperleft.r + pixelAlpha * sourcecolor.r, num * upperleft.g + pixelAlpha * sourcecolor.g, num * upperleft.b + pixelAlpha * sourcecolor.b, newAlpha);
                        color1 = UnityEngine.Color.Lerp(upperleft, newcolor, opacity);
                    }
                    else
                    {
                        float num2 = 1 - pixelAlpha;
                        UnityEngine.Color newcolor3 = new UnityEngine.Color(num2 * upperright.r + pixelAlpha * sourcecolor.r, num2 * upperright.g + pixelAlpha * sourcecolor.g, num2 * upperright.b + pixelAlpha * sourcecolor.b, newAlpha);
                        color1 = UnityEngine.Color.Lerp(upperright, newcolor3, opacity);
                    }
                    if (mospos == UnityEngine.Input.mousePosition)
                    {
                        mainTexture.SetPixel((int)(pixelUV.x + y - newbrushSize.width / 2), (int)(pixelUV.y + x - newbrushSize.height / 2), color1);
                    }
                    else
                    {
                        mainTexture.SetPixel((int)(pixelUV.x - y + newbrushSize.width / 2), (int)(pixelUV.y + x - newbrushSize.height / 2), color1);
                    }
                    y++;
                }
                x++;
            }
            mainTexture.Apply();
            if (UnityEngine.PlayerPrefs.GetInt("AutoSave") > 0)
            {
                StartCoroutine_Auto(plane.GetComponent<statusholder>().backuptexture());
            }
        }
    }

    /// <summary>
    /// Colour picker. While the button is held, it reads the plane texture's pixel at the hit UV
    /// and stores it in Export as the HSB colour, the RGB colour and the hex string.
    /// </summary>
    public virtual void PaintontexturePickColor()
    {
        if (gameObject.GetComponent<Export>().toggleTexturepaint)
        {
            return;
        }
        if (gameObject.GetComponent<Export>().togglePolypainting)
        {
            return;
        }
        if (gameObject.GetComponent<Export>().toggleObj)
        {
            return;
        }
        // The pixel is read from the plane's texture, scaled by the UV of whatever object the ray
        // hit.
        UnityEngine.Texture2D mainTexture = (UnityEngine.Texture2D)plane.renderer.material.mainTexture;
        int oldlayer = 256;
        oldlayer = ~oldlayer;
        if (!UnityEngine.Physics.Raycast(camera.ScreenPointToRay(UnityEngine.Input.mousePosition), out hit, UnityEngine.Mathf.Infinity, oldlayer))
        {
            return;
        }
        UnityEngine.Vector3 BTHdist = this.transform.position - hit.transform.position;
        UnityEngine.MonoBehaviour.print("camera" + BTHdist.magnitude);
        PPtransform.localScale = new UnityEngine.Vector3(0f, 0f, 0f);
        UnityEngine.Vector2 pixelUV = hit.textureCoord;
        pixelUV.x = pixelUV.x * mainTexture.width;
        pixelUV.y = pixelUV.y * mainTexture.height;
        if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
        {
            if (UnityEngine.Input.touchCount > 1)
            {
                return;
            }
        }
        if (!UnityEngine.Input.GetMouseButton(0))
        {
            return;
        }
        UnityEngine.MonoBehaviour.print("clicked");
        if (gameObject.GetComponent<Export>().togglePickColor)
        {
            UnityEngine.Color pixel = mainTexture.GetPixel((int)pixelUV.x, (int)pixelUV.y);
            gameObject.GetComponent<Export>().hsb = HSBColor.FromColor(pixel);
            gameObject.GetComponent<Export>().colorp = pixel;
            gameObject.GetComponent<Export>().stringToEdit2 = gameObject.GetComponent<Export>().RGBToHex(pixel);
        }
    }

    /// <summary>
    /// Tints a copy of the plane's texture toward the Export HSB colour by opacity: with an old
    /// channel of 0.2, a new one of 1.0 and opacity 0.25, the result is 0.4. The copy becomes the
    /// plane's texture in object mode, or Export.stexture in poly painting mode.
    /// </summary>
    public virtual void applycolor()
    {
        UnityEngine.Texture2D mainTexture = (UnityEngine.Texture2D)UnityEngine.Object.Instantiate(plane.renderer.material.mainTexture);
        UnityEngine.Color newcolor = gameObject.GetComponent<Export>().hsb.ToColor();
        UnityEngine.Color[] old = mainTexture.GetPixels(0, 0, mainTexture.width, mainTexture.height);
        UnityEngine.Color[] newpixel = new UnityEngine.Color[old.Length];
        for (int i = 0; i < old.Length; i++)
        {
            newpixel[i] = UnityEngine.Color.Lerp(old[i], newcolor, opacity);
        }
        mainTexture.SetPixels(0, 0, mainTexture.width, mainTexture.height, newpixel, 0);
        mainTexture.Apply();
        if (gameObject.GetComponent<Export>().toggleObj)
        {
            plane.renderer.material.mainTexture = mainTexture;
            if (UnityEngine.PlayerPrefs.GetInt("AutoSave") > 0)
            {
                StartCoroutine_Auto(plane.GetComponent<statusholder>().backuptexture());
            }
        }
        if (gameObject.GetComponent<Export>().togglePolypainting)
        {
            gameObject.GetComponent<Export>().stexture = mainTexture;
        }
    }

    /// <summary>
    /// Shows "Select Any Axis" for two seconds. Each start sets its own timer, so overlapping runs
    /// hide the text two seconds after the most recent start.
    /// </summary>
    public virtual System.Collections.IEnumerator SelectAxis()
    {
        loadingText.active = true;
        loadingText.guiText.text = "Select Any Axis";
        yield return new UnityEngine.WaitForSeconds(2f);
        loadingText.active = false;
    }

    /// <summary>
    /// With the button up, it records the plane's screen depth and the offset from the pointer.
    /// With the button held, it clones basemeshobj under the pointer at the brush's z and sets up
    /// each child as Start does, adding ExtrudedMeshTrail, then clears Export.toggleCreateSphere.
    /// </summary>
    public virtual void basemodels(UnityEngine.GameObject basemeshobj)
    {
        if (!UnityEngine.Input.GetMouseButton(0))
        {
            screenPoint = UnityEngine.Camera.main.WorldToScreenPoint(plane.transform.position);
            offset = plane.transform.position - UnityEngine.Camera.main.ScreenToWorldPoint(new UnityEngine.Vector3(UnityEngine.Input.mousePosition.x, UnityEngine.Input.mousePosition.y, screenPoint.z));
        }
        UnityEngine.GameObject go;
        UnityEngine.GameObject partchild;
        float val;
        UnityEngine.Vector3 cpos;
        if (UnityEngine.Input.GetMouseButton(0))
        {
            float val2 = UnityEngine.Input.mousePosition.x;
            UnityEngine.Vector3 mousePosition = UnityEngine.Input.mousePosition;
            UnityEngine.Vector3 curScreenPoint = new UnityEngine.Vector3(val2, mousePosition.y, screenPoint.z);
            UnityEngine.Vector3 curPosition = UnityEngine.Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
            loadingText.active = true;
            loadingText.guiText.text = "Creating...";
            MaxSize = UnityEngine.PlayerPrefs.GetInt("MaxTexSize");
            go = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(basemeshobj, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity);
            go.tag = "build";
            go.name = go.name.Replace("(Clone)", string.Empty);
            // The clone is placed at the plane's screen depth under the pointer, then its z is
            // replaced with the brush marker's z.
            go.transform.position = UnityEngine.Camera.main.ScreenToWorldPoint(new UnityEngine.Vector3(UnityEngine.Input.mousePosition.x, UnityEngine.Input.mousePosition.y, screenPoint.z));
            val = PPtransform.position.z;
            UnityEngine.Vector3 pos = go.transform.position;
            pos.z = val;
            cpos = pos;
            go.transform.position = cpos;
            newbackgroundsize2 = (UnityEngine.Texture2D)UnityEngine.Object.Instantiate(background);
            newbackgroundsize2.name = newbackgroundsize2.name.Replace("(Clone)", string.Empty);
            if (newbackgroundsize2.width > MaxSize) TextureScale.Bilinear(newbackgroundsize2, MaxSize, MaxSize);
            int i = 0;
            while (i < go.transform.childCount)
            {
                partchild = go.transform.GetChild(i).gameObject;
                partchild.renderer.material = defaultMaterial2;
                partchild.renderer.material.mainTexture = (UnityEngine.Texture2D)UnityEngine.Object.Instantiate(newbackgroundsize2);
                partchild.GetComponent<UnityEngine.MeshFilter>().mesh.Optimize();
                partchild.AddComponent(typeof(UnityEngine.MeshCollider));
                partchild.AddComponent(typeof(statusholder));
                partchild.GetComponent<statusholder>().cam = this.transform.gameObject;
                partchild.GetComponent<statusholder>().UndoButton = UndoButton;
                partchild.GetComponent<statusholder>().RedoButton = RedoButton;
                partchild.GetComponent<statusholder>().SaveIcon = saveicon;
                partchild.AddComponent(typeof(ExtrudedMeshTrail));
                i++;
            }
            loadingText.active = false;
            gameObject.GetComponent<Export>().toggleCreateSphere = false;
        }
    }

    public virtual void letgo()
    {
        // Walking from the last child down keeps the remaining indices valid, since each reparent
        // removes a child from handleparent.
        int i = handleparent.transform.childCount - 1;
        while (i >= 0)
        {
            handleparent.transform.GetChild(i).gameObject.transform.parent = plane.transform;
            i--;
        }
    }

    /// <summary>
    /// Scans every vertex for the smallest squared distance to pt, keeping the first one on ties.
    /// The array must not be empty, because the scan starts from vertices[0].
    /// </summary>
    public virtual int NearestVert(UnityEngine.Vector3 pt, UnityEngine.Vector3[] vertices)
    {
        float nearestDist = (pt - vertices[0]).sqrMagnitude;
        int nearestIndex = 0;
        int i = 0;
        while (i < vertices.Length)
        {
            float dist = (pt - vertices[i]).sqrMagnitude;
            if (dist < nearestDist)
            {
                nearestDist = dist;
                nearestIndex = i;
            }
            i++;
        }
        if (nearestIndex > 0)
        {
            return nearestIndex;
        }
        else
        {
            return -1;
        }
    }

    /// <summary>
    /// Builds one empty GameObject per vertex at its world position, tagged handle and parented to
    /// the plane, storing each at its vertex index so MoveVerts2 can read the vertices back in
    /// order.
    /// </summary>
    public virtual void createhandles(UnityEngine.Mesh mesh, UnityEngine.Vector3 position)
    {
        UnityEngine.Vector3[] vertices = mesh.vertices;
        handles = new UnityEngine.GameObject[vertices.Length];
        UnityEngine.Matrix4x4 localtoWorld = plane.transform.localToWorldMatrix;
        int i = 0;
        while (i < vertices.Length)
        {
            UnityEngine.GameObject newhandle = new UnityEngine.GameObject("handle");
            vertPos = localtoWorld.MultiplyPoint3x4(vertices[i]);
            newhandle.transform.position = vertPos;
            newhandle.transform.parent = plane.transform;
            newhandle.tag = "handle";
            handles[i] = newhandle;
            i++;
        }
    }

    public virtual void DoWindowExit(int windowID)
    {
        // Positions are fractions of a 484 by 322 layout in integer arithmetic: a 968-pixel-wide
        // screen puts this button at x 20 with width 160.
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width * 10 / 484, UnityEngine.Screen.height * 50 / 322, UnityEngine.Screen.width * 80 / 484, UnityEngine.Screen.height * 30 / 322), "Save"))
        {
            // Save calls Export.exporttostring before quitting, Yes quits without it, and No just
            // closes the window.
            gameObject.GetComponent<Export>().exporttostring();
            UnityEngine.Application.Quit();
        }
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width * 100 / 484, UnityEngine.Screen.height * 50 / 322, UnityEngine.Screen.width * 80 / 484, UnityEngine.Screen.height * 30 / 322), "Yes"))
        {
            UnityEngine.Application.Quit();
        }
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width * 200 / 484, UnityEngine.Screen.height * 50 / 322, UnityEngine.Screen.width * 80 / 484, UnityEngine.Screen.height * 30 / 322), "No"))
        {
            exitwindow = false;
        }
        UnityEngine.GUI.BringWindowToFront(0);
    }

    public virtual void OnGUI()
    {
        UnityEngine.GUI.skin = CustomSkin;
        if (exitwindow)
        {
            // Window id 0 matches the BringWindowToFront call in DoWindowExit.
            UnityEngine.GUI.Window(0, new UnityEngine.Rect(UnityEngine.Screen.width * 80 / 484, UnityEngine.Screen.height / 4, UnityEngine.Screen.width * 300 / 484, UnityEngine.Screen.height * 100 / 322), new UnityEngine.GUI.WindowFunction(this.DoWindowExit), "Exit the program?");
        }
    }

    /// <summary>
    /// Puts the object at the origin with no rotation and moves this camera object to (0, 0, -2),
    /// facing distance being measured from there.
    /// </summary>
    public virtual void ResetGameObject(UnityEngine.GameObject resetme)
    {
        resetme.transform.position = UnityEngine.Vector3.zero;
        resetme.transform.rotation = UnityEngine.Quaternion.identity;
        this.transform.position = new UnityEngine.Vector3(0, 0, -2);
    }

    public virtual void UnwrapUV(UnityEngine.Mesh mesh)
    {
        UnityEngine.Vector3[] vertices = mesh.vertices;
        UnityEngine.Vector2[] UVArray = new UnityEngine.Vector2[vertices.Length];
        // Projects each vertex straight down onto x and z, ignoring y: a vertex at (0.3, 1, 0.7)
        // gets the UV (0.3, 0.7). Values are not normalised, so coordinates outside 0..1 depend on
        // the texture's wrap mode.
        for (int i = 0; i < UVArray.Length; i++) UVArray[i] = new UnityEngine.Vector2(vertices[i].x, vertices[i].z);
        mesh.uv = UVArray;
    }

    public virtual void AddLayer()
    {
        // The collider's own mesh is cleared and assigned again to make it rebuild.
        UnityEngine.Mesh holdmesh = plane.collider.GetComponent<UnityEngine.MeshCollider>().sharedMesh;
        plane.GetComponent<UnityEngine.MeshCollider>().sharedMesh = null;
        plane.GetComponent<UnityEngine.MeshCollider>().sharedMesh = holdmesh;
        if (gameObject.GetComponent<Export>().doWindowBuild)
        {
            // In the build window, only meshes with fewer than 3000 vertices are passed to
            // MeshHelper.Subdivide4.
            if (holdmesh.vertexCount < 3000)
            {
                MeshHelper.Subdivide4(holdmesh);
            }
        }
    }
}
