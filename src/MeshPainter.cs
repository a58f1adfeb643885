/*
 * Runs an interactive tool that sculpts and paints meshes under the pointer, as a component on the
 * camera object that also carries Export and zoom. Each frame Update reads sliders and toggles
 * from Export, places the pointer marker PPtransform under the mouse or moves it by joystick,
 * raycasts to choose the current target object held in plane, and then deforms its vertices
 * (DeformMesh, MoveVerts), moves or rotates it, or stamps brush pixels into its main texture.
 * LateUpdate handles object-level actions (combine, delete, rebuild, scale, V/B undo and redo) and
 * keeps applying leftover move, rotate and vertex velocities so motion coasts after input stops.
 * Export's flags are the shared mode switches; plane, hit, holdmesh, lockedpos and the velocity
 * vectors carry state between frames and between methods.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Every method reaches its mode flags and sliders through GetComponent&lt;Export&gt;() on this
/// same GameObject, and the painting methods call GetComponent&lt;Camera&gt;() here to build rays,
/// so the object needs both components. Fields marked public are also what the Unity inspector
/// shows and stores.
/// </summary>
[System.Serializable]
public class MeshPainter : MonoBehaviour
{
    /// <summary>
    /// Brush size factor. Update overwrites it each frame from Export.hSliderValue; it scales
    /// deformation reach, the texture stamp size (brush width times radius) and the z offset of the
    /// pointer marker.
    /// </summary>
    public float radius = 0.1f;
    /// <summary>
    /// Strength slider copied from Export.hSliderPull each frame; Update turns it into power as
    /// camera distance times pull times radius, so its sign decides whether DeformMesh pushes along
    /// or against the averaged normal.
    /// </summary>
    public float pull;
    public GameObject loadingText;
    /// <summary>
    /// Depth offset used to place the pointer. Start sets it to 1, Update sets it back to 1 on each
    /// hit and to 0 on a miss, and RotateObject and ScaleObject add the scroll wheel to it.
    /// </summary>
    public float zDistance;
    public GUIText mpos;
    /// <summary>
    /// On-screen joystick. Update shows its GUI only in certain modes; its position nudges the
    /// pointer in fine mode, drives newScaleObject, and moves, rotates or scales the spray board in
    /// Paintontexture.
    /// </summary>
    public Joystick moveJoystick = default(Joystick);
    /// <summary>
    /// In fine mode a stroke is applied only on a frame where this button reports a tap count of
    /// exactly 1.
    /// </summary>
    public Joystick ApplyButton = default(Joystick);
    /// <summary>
    /// Last MeshFilter a stroke was applied to; ApplyMeshCollider reassigns this filter's mesh to
    /// its collider so raycasts follow the deformed shape.
    /// </summary>
    MeshFilter unappliedMesh;
    Vector3[] meshVertices;
    Mesh msh;


    float progressSpeed = 1.0f;
    /// <summary>
    /// Chooses the falloff curve in every deformation loop; Gauss and Needle have their own case
    /// and any other value uses LinearFalloff.
    /// </summary>
    public FallOff fallOff = FallOff.Gauss;
    /// <summary>
    /// With Export.toggleFine on, DeformMesh and CreateAmesh add this and the next two values as a
    /// flat offset to every vertex inside the radius, independent of falloff.
    /// </summary>
    public float xstrength;
    public float ystrength;
    public float zstrength;


    public Texture2D UndoButton;
    public Texture2D RedoButton;
    public Texture2D saveicon;
    public GUISkin GuiSkin;
    /// <summary>
    /// A non-zero value also makes LateUpdate rotate RotateSlowdown again each frame, which lets a
    /// spin coast down after the touch ends.
    /// </summary>
    public Vector3 RotateVelocity;            // The velocity of the gesture will be stored in this variable
    public Vector3 MoveVelocity;
    /// <summary>
    /// Per-frame vertex offset built from touch movement in MoveVerts; while any component is
    /// non-zero LateUpdate calls MoveVerts again on holdmesh.
    /// </summary>
    public Vector3 MoveVertVelocity;
    /// <summary>
    /// Transform last moved or rotated from Update; LateUpdate applies leftover MoveVelocity and
    /// RotateVelocity to it.
    /// </summary>
    public Transform RotateSlowdown;
    /// <summary>
    /// Mesh captured in vertex-move mode so LateUpdate can keep applying MoveVerts with the same
    /// centre, power and radius after the click frame.
    /// </summary>
    public Mesh holdmesh;
    /// <summary>
    /// Centre of the vertex move in mesh-local space; the next field holds the mirrored or
    /// second-mesh centre used when symmetry is on.
    /// </summary>
    public Vector3 holmeshpos;
    public Vector3 holmeshpos2;
    public float holdmeshpower;
    public float holdmeshradius;
    /// <summary>
    /// MoveVerts, MoveObject and RotateObject all pass these same three fields by ref to
    /// SmoothDamp, so those dampers share one set of internal velocities.
    /// </summary>
    float xVelocity;            // In SmoothDamp we will use this to store the velocity of the X Axis.
    float yVelocity;            // In SmoothDamp we will use this to store the velocity of the Y Axis.
    float zVelocity;
    /// <summary>
    /// The object currently being edited. Update reassigns it from raycasts, LateUpdate reassigns
    /// it for delete and rebuild, and nearly every sculpting and painting path reads its mesh,
    /// renderer, transform or statusholder.
    /// </summary>
    public GameObject plane;
    public string maintexturepath;
    public GameObject spraytest;
    public Color[] TargetColor;
    public Texture2D spraytexture;
    public Texture2D texturepaint;
    /// <summary>
    /// Alpha written into every painted pixel; the texture-source and colour painters reset it to 1
    /// for each pixel.
    /// </summary>
    public float newAlpha = 1.0f;
    public Texture2D texture;
    public GUIText SrcWidth;
    public GUIText TargetWidth;
    /// <summary>
    /// Brush mask texture. Its width times radius sets the stamp size in pixels, its alpha is the
    /// per-pixel blend weight, and its name is compared with comparename to notice a brush change.
    /// </summary>
    public Texture2D brushSize;
    /// <summary>
    /// Compared nowhere in this class; set from the inspector.
    /// </summary>
    public int maxcountallowed;
    public Material defaultMaterial2 = default(Material);
    public Texture2D background;
    public Vector3 ScaleObj;
    public Touch touch;

    public Vector3 holdpos = Vector3.zero;
    public Transform PPtransform;
    public Transform PPtransformSym;
    public Transform PPtransformHit;
    public Transform lockedposlocator;
    public Transform lockedpos2locator;
    /// <summary>
    /// Undo ring for meshes stepped by the V and B keys in LateUpdate using meshcount as the
    /// cursor.
    /// </summary>
    public Mesh[] UndoMeshes;
    public int meshcount = 0;
    public RaycastHit hit;
    /// <summary>
    /// Texture undo slots, allocated with 10 entries at the end of Start and stepped with
    /// texundocount.
    /// </summary>
    public Texture2D[] texundo;
    public int texundocount = 0;
    public Texture2D newbrushSize;
    /// <summary>
    /// Set to true by the exit and delete dialogs and by Export.toggleObj2; while true, Update
    /// stops right after setting the marker layer and MoveVerts2 does nothing.
    /// </summary>
    public bool ignoringRaycast = false;
    /// <summary>
    /// Allocated as 99 by 500 in Start; the next declaration, texcounter, is allocated as 99 by 12.
    /// </summary>
    public Mesh[,] MeshGrid;
    public int objcounter;
    public Texture2D[,] texcounter;
    public float opacity = 1f;
    public float polyspeed = 100;
    public float FixedTime;
    public GameObject sprayboard;
    public bool exitwindow = false;
    public bool deletewindow = false;
    /// <summary>
    /// Prefabs indexed by the NewScene PlayerPrefs value in Start; a stored value of 0 creates
    /// nothing.
    /// </summary>
    public GameObject[] startmesh;
    public GameObject[] basemesh;
    /// <summary>
    /// Copied from Export.toggleSymmetry each LateUpdate; when set, edits are repeated at the point
    /// mirrored across x = 0.
    /// </summary>
    public bool symmetry = false;
    /// <summary>
    /// Upper bound for the loaded background texture, read from the MaxTexSize PlayerPrefs key
    /// before a new object is created.
    /// </summary>
    public int MaxSize;

    /// <summary>
    /// True when the last touch checked in Update lies on the joystick or the apply button; then
    /// Update needs a forward hit from the marker to continue.
    /// </summary>
    public bool Istouch = false;


    /// <summary>
    /// Working copy of background, shrunk to MaxSize when too wide; each created child gets its own
    /// copy of it so painting one child leaves the others unchanged.
    /// </summary>
    public Texture2D newbackgroundsize2;
    public int testwidth = 0;
    /// <summary>
    /// Name of the brush that newbrushSize was last cloned from; a mismatch makes the painters
    /// clone the current brush again.
    /// </summary>
    public string comparename;

    public Transform cubeobject;
    /// <summary>
    /// Screen position of plane captured by basemodels while the button is up; its z is the depth
    /// used to place new clones.
    /// </summary>
    public Vector3 screenPoint = new Vector3();
    /// <summary>
    /// Screen position of plane; its z minus zDistance is the camera depth at which Update places
    /// the pointer.
    /// </summary>
    public Vector3 screenPoint2 = new Vector3();
    public Vector3 offset = new Vector3();
    public Vector3 curScreenPoint = new Vector3();
    public Vector3 curPosition = new Vector3();
    public Vector3 offsetV = new Vector3();
    public Vector3 screenPointV = new Vector3();
    public Vector3 origin;
    public Vector3 targetpos;

    public int nearIndex;
    public Vector3 delpos = new Vector3();
    public RaycastHit hitsel;
    public Light preview;


    /// <summary>
    /// Vertex index from NearestVert; -1 means nothing to drag. It is chosen once when a drag
    /// starts and kept while dragging stays true.
    /// </summary>
    public int dragVert;
    public bool dragging = false;
    public Vector3 vertPos;
    /// <summary>
    /// One empty GameObject per vertex of plane's mesh, made by createhandles; MoveVerts2 reads the
    /// vertex positions back from these handles each frame.
    /// </summary>
    public GameObject[] handles;
    /// <summary>
    /// During a vertex grab, handles inside the radius are parented to this object, which follows
    /// the pointer's x and y; letgo hands them back to plane.
    /// </summary>
    public GameObject handleparent;
    /// <summary>
    /// Set by MoveVerts2 to -1, 0 or 1 from MoveVertVelocity using a dead zone of ±0.5; the y and z
    /// fields below follow the same rule.
    /// </summary>
    public float xdirection = 0.0f;
    public float ydirection = 0.0f;
    public float zdirection = 0.0f;
    /// <summary>
    /// Last falloff, radius, power and distance seen in a deformation loop, kept only so they can
    /// be watched in the inspector.
    /// </summary>
    public float monitor = 0.0f;
    public float monitorpull = 0.0f;
    public float monitorpower = 0.0f;
    public float monitordistance = 0.0f;
    /// <summary>
    /// Position captured on the first moving touch while Export.togglePosLock is on; lockedpos2
    /// takes the second. Vector3.zero stands for "not captured", so a real capture at the origin
    /// counts as unset.
    /// </summary>
    public Vector3 lockedpos = new Vector3();
    public Vector3 lockedpos2 = new Vector3();


    /// <summary>
    /// Coroutine Unity runs once before the first frame: it waits for a file load, optionally
    /// builds the start scene, then allocates the undo and grid arrays.
    /// </summary>
    public virtual System.Collections.IEnumerator Start()
    {

        // Builds a file URL inside the application's data folder and yields until the WWW request
        // completes, so the setup below runs only after the load has finished.
        string url2 = "file://" + Application.dataPath + "/Textures/TX_CH_Main_Juliet_Cloth_D_Cos21.png";
        WWW dwww = new WWW(url2);
        yield return dwww;



        zDistance = 1;
        // Asks Export to show its menu as soon as setup begins.
        gameObject.GetComponent<Export>().Showmenu = true;

        // The NewScene preference picks which startmesh prefab to create; 0 leaves the scene empty
        // and jumps to the array allocation.
        if (PlayerPrefs.GetInt("NewScene") != 0)
        {
            loadingText.active = true;
            loadingText.guiText.text = "Loading...";
            MaxSize = PlayerPrefs.GetInt("MaxTexSize");


                // The new object is placed at the origin with no rotation; ResetGameObject below
                // repeats that and also moves the camera.
                GameObject clone = (GameObject)Instantiate(startmesh[PlayerPrefs.GetInt("NewScene")], Vector3.zero, Quaternion.identity);

                // The Parent tag marks the created root; its children are what get edited.
                clone.tag = "Parent";

                // Unity appends "(Clone)" to instantiated names; stripping it keeps the prefab's
                // name for later saving and display.
                clone.name = clone.name.Replace("(Clone)", "");


                // Copies background so rescaling never touches the asset. Only the width is
                // tested, and the result is always square: a 2048 wide texture with MaxSize 1024
                // becomes 1024 by 1024.
                newbackgroundsize2 = (Texture2D)Instantiate(background);
                newbackgroundsize2.name = newbackgroundsize2.name.Replace("(Clone)", "");
                if (newbackgroundsize2.width > MaxSize)
                {
                    TextureScale.Bilinear(newbackgroundsize2, MaxSize, MaxSize);
                }


                // Puts the clone at the origin and the camera at z = -2, so the first pointer
                // placement has a known depth.
                ResetGameObject(clone);
                // The first child becomes the active target, and Export.mesh1 is pointed at the
                // whole clone root.
                plane = clone.transform.GetChild(0).gameObject;
                gameObject.GetComponent<Export>().mesh1 = plane.transform.parent.gameObject;

                // Prepares every child for editing: shared default material, a private texture
                // copy, an optimized mesh, a MeshCollider so raycasts return textureCoord, and a
                // statusholder wired to this camera and the undo, redo and save icons.
                for (int n = 0; n < clone.transform.childCount; n++)
                {
                    GameObject newObject = clone.transform.GetChild(n).gameObject;
                    newObject.renderer.material = defaultMaterial2;
                    newObject.renderer.material.mainTexture = (Texture)((Texture2D)Instantiate(newbackgroundsize2));
                    newObject.GetComponent<MeshFilter>().mesh.Optimize();
                    newObject.AddComponent(typeof(MeshCollider));
                    newObject.AddComponent(typeof(statusholder));
                    newObject.GetComponent<statusholder>().cam = transform.gameObject;
                    newObject.GetComponent<statusholder>().UndoButton = UndoButton;
                    newObject.GetComponent<statusholder>().RedoButton = RedoButton;
                    newObject.GetComponent<statusholder>().SaveIcon = saveicon;
                }
                // Hides the loading text shown at the start of this branch.
                loadingText.active = false;


        }


        // These arrays are allocated on every start, whether or not a scene was created above.
        MeshGrid = new Mesh[99, 500];
        texundo = new Texture2D[10];
        texcounter = new Texture2D[99, 12];
        // Remembers the brush the painters start with, so only a later brush swap triggers a fresh
        // clone.
        comparename = brushSize.name;
    }



    //falloff when pull or push
    public static float LinearFalloff(float distance, float inRadius)
    {
        // Straight-line falloff, 1 at the centre and 0 at the edge, clamped to [0,1]. Example:
        // distance 0.05 with radius 0.1 gives 1 - 0.5 = 0.5.
        return Mathf.Clamp01(1.0f - distance / inRadius);
    }

    //falloff when pull or push
    public static float GaussFalloff(float distance, float inRadius)
    {
        // Bell-shaped falloff: 360 raised to the negative of (distance/radius)^2.5 plus 0.01,
        // clamped. Traced values: centre about 0.94, half radius about 0.33, full radius about
        // 0.003, so the effect is strong in the middle and fades well before the edge.
        return Mathf.Clamp01(Mathf.Pow(360.0f, -Mathf.Pow(distance / inRadius, 2.5f) - 0.01f));
    }

    //falloff when pull or push
    public virtual float NeedleFalloff(float dist, float inRadius)
    {
        // Parabolic falloff 1 - (d/r)², not clamped. Example: d = 0.5r gives 0.75; at d = r it is
        // 0, and beyond r it turns negative, which is why callers skip vertices outside the radius
        // first.
        return -(dist * dist) / (inRadius * inRadius) + 1.0f;
    }

    /// <summary>
    /// Pushes the vertices within inRadius of a mesh-local point along one shared direction. A
    /// first pass averages the normals of the in-range vertices, weighted by linear falloff, and
    /// normalizes the sum; a second pass moves each in-range vertex by that direction times the
    /// selected falloff times power divided by Export.hSliderTime. If no vertex is in range the sum
    /// stays zero, its normalized value is zero, and nothing moves. Example: power 0.02, slider 2,
    /// falloff 0.5 gives a step of 0.005 along the direction.
    /// </summary>
    public virtual void DeformMesh(Mesh mesh, Vector3 position, float power, float inRadius)
    {
        //Get the slider for speed value
        float speedcountpull = gameObject.GetComponent<Export>().hSliderTime;

        //grab all the verticies from the mesh as a vector3 array.
        //In C#/JS (I wont call it Unity Script) is faster to store
        //a variable to use it multiple times than to reload it from the object
        //everytime it is needed, that is why a lot of variables are stored
        int countpull = 0;
        // Unity's mesh.vertices returns a copy, so the edits below reach the mesh only when the
        // array is assigned back at the end.
        Vector3[] vertices = mesh.vertices;
        int[] meshindicies = new int[999];
        Vector2[] UV = mesh.uv;
        Vector3[] normals = mesh.normals;

        // Calc the squared radius and radiusB upfront to let
        // the mutch faster Vector3.SqrMagnitude do the comparison.
        float squaredRadius = inRadius * inRadius;
        float falloff = 0;

        // sum up all the normals in the range
        Vector3 normalSum = Vector3.zero;
        for (int i = 0; i < vertices.Length; i++)
        {
            float sqrMagnitude = (vertices[i] - position).sqrMagnitude;
            if (sqrMagnitude > squaredRadius)
                continue;

            float distance = Mathf.Sqrt(sqrMagnitude);
            if (sqrMagnitude > squaredRadius)
                continue;

            // The shared direction is always weighted linearly, whichever fallOff is chosen for
            // the displacement.
            falloff = LinearFalloff(distance, inRadius);

            normalSum += falloff * normals[i];
        }
        // Normalizing removes the effect of how many vertices fell in range; only the direction is
        // kept.
        normalSum = normalSum.normalized;

        // iterate over all verticies
        for (int i = 0; i < vertices.Length; i++)
        {
            // check distance to center
            float sqrMagnitude = (vertices[i] - position).sqrMagnitude;
            if (sqrMagnitude > squaredRadius)
                continue;

            // sqrt for positive
            float distance = Mathf.Sqrt(sqrMagnitude);
            if (sqrMagnitude > squaredRadius)
                continue;

            // calc fall off type value
            switch (fallOff)
            {
                // Chooses how strongly this vertex moves; the direction stays the shared
                // normalSum.
                case FallOff.Gauss:
                    falloff = GaussFalloff(distance, inRadius);
                    break;
                case FallOff.Needle:
                    falloff = NeedleFalloff(distance, inRadius);
                    break;
                default:
                    falloff = LinearFalloff(distance, inRadius);
                    break;
            }

            // Fine mode adds the fixed xstrength, ystrength, zstrength offset on each call, on top
            // of any pull or push below.
            if ((gameObject.GetComponent<Export>().toggleFine))
                vertices[i] += new Vector3(xstrength, ystrength, zstrength);

            // These record the last processed vertex only, overwritten on each iteration.
            monitor = falloff;
            monitorpull = inRadius;
            monitorpower = power;
            monitordistance = distance;

            // Pull/push moves along normalSum when power is positive and against it when negative;
            // power already includes deltaTime from Update.
            if (gameObject.GetComponent<Export>().togglePullPush)
            {
                vertices[i].x += normalSum.x * falloff * power / speedcountpull;
                vertices[i].y += normalSum.y * falloff * power / speedcountpull;
                vertices[i].z += normalSum.z * falloff * power / speedcountpull;
                countpull++;
            }

            // Erase uses the same displacement formula, so with both toggles on a vertex moves
            // twice per call.
            if ((gameObject.GetComponent<Export>().toggleErase))
            {
                vertices[i].x += normalSum.x * falloff * power / speedcountpull;
                vertices[i].y += normalSum.y * falloff * power / speedcountpull;
                vertices[i].z += normalSum.z * falloff * power / speedcountpull;
                countpull++;
            }
        }

        print("counts in radius:" + countpull);

        //lets smooth stuff out so it is not crazy looking.
        int n = 0;
        for (int i = 1; i < vertices.Length - 1; i += 2)
        {
            if (vertices[i] == vertices[i + 1])
            {
                normalSum = falloff * (normals[i] + normals[i + 1]) / 2;
                normals[i] = normalSum;
                normals[i + 1] = normalSum;
            }
            else
            {
                normalSum = falloff * (normals[n] + normals[i]) / 2;
                normals[n] = normalSum;
                normals[i] = normalSum;
                n = i + 1;
            }
        }

        // assign data back to mesh
        mesh.vertices = vertices;
        // Normals and bounds are rebuilt from the new positions so lighting and culling match the
        // new shape.
        mesh.RecalculateNormals();
        mesh.RecalculateBounds();
    }

    /// <summary>
    /// Drags vertices within inRadius of a mesh-local point by a velocity taken from touch
    /// movement, weighted by falloff. With sym true the x movement is mirrored, so one call per
    /// side gives symmetric edits. With Export.togglePosLock on, the centre is pinned to the
    /// captured lockedpos (or lockedpos2) and a red marker shows it; turning the lock off removes
    /// the marker and clears both captures. Update calls this on the click frame and LateUpdate
    /// keeps calling it while MoveVertVelocity is non-zero.
    /// </summary>
    public virtual void MoveVerts(Mesh mesh, Vector3 position, float power, float inRadius, bool sym)
    {



        // Divides the final step, so a higher time slider means slower movement.
        float speedcount = gameObject.GetComponent<Export>().hSliderTime;

        int count = 0;
        Vector3[] vertices = mesh.vertices;
        Vector2[] UV = mesh.uv;
        Vector3[] normals = mesh.normals;

        // Calc the squared radius and radiusB upfront to let
        // the mutch faster Vector3.SqrMagnitude do the comparison.
        float squaredRadius = inRadius * inRadius;
        // Divides raw touch pixels: a 20-pixel drag with slider 10 gives 2 units before the
        // falloff and power scaling.
        float slider = gameObject.GetComponent<Export>().hSliderMoveStr;



        if ((gameObject.GetComponent<Export>().togglePosLock))
        {

            // The lock marker is made once as a copy of the pointer, tinted red and set to half
            // alpha so the mesh stays visible through it.
            if (!lockedposlocator)
            {
                lockedposlocator = (Transform)Instantiate(PPtransform);
                lockedposlocator.renderer.material.color = Color.red;

                Color color = lockedposlocator.GetComponent<Renderer>().material.color;
                color.a = 0.5f;
                lockedposlocator.GetComponent<Renderer>().material.color = color;
            }

            // Only the non-mirrored call uses the captured positions; the mirrored call keeps the
            // centre it was given.
            if (!sym)
            {
                // lockedpos wins; lockedpos2 is used only while lockedpos is still unset, and only
                // lockedpos moves the marker.
                if (lockedpos != Vector3.zero)
                {
                    position = lockedpos;
                    lockedposlocator.position = lockedpos;
                }
                else if (lockedpos2 != Vector3.zero)
                {
                    position = lockedpos2;
                }
            }




        }
        // Leaving lock mode resets both captures to zero so the next lock starts fresh.
        if (!gameObject.GetComponent<Export>().togglePosLock)
        {

            if (lockedposlocator)
                Destroy(lockedposlocator.gameObject);
            lockedpos = Vector3.zero;
            lockedpos2 = Vector3.zero;
        }


        //Create sum of radius
        Vector3 normalSum = Vector3.zero;
        for (int i = 0; i < vertices.Length; i++)
        {
            float sqrMagnitude = (vertices[i] - position).sqrMagnitude;
            if (sqrMagnitude > squaredRadius)
                continue;

            float distance = Mathf.Sqrt(sqrMagnitude);
            float falloff = LinearFalloff(distance, inRadius);

            normalSum += falloff * normals[i];
        }
        normalSum = normalSum.normalized;



        // iterate over all verticies
        for (int i = 0; i < vertices.Length; i++)
        {
            // check distance to center
            float sqrMagnitude = (vertices[i] - position).sqrMagnitude;
            // Vertices outside the radius are skipped before any input is read, so a stroke that
            // reaches no vertex leaves MoveVertVelocity unchanged for that call.
            if (sqrMagnitude > squaredRadius)
                continue;

            // sqrt for positive
            float distance = Mathf.Sqrt(sqrMagnitude);
            float falloff;
            // calc fall off type value
            switch (fallOff)
            {
                case FallOff.Gauss:
                    falloff = GaussFalloff(distance, inRadius);
                    break;
                case FallOff.Needle:
                    falloff = NeedleFalloff(distance, inRadius);
                    break;
                default:
                    falloff = LinearFalloff(distance, inRadius);
                    break;
            }

            //reset force if not needed
            if (Input.touchCount < 1)
            {
                // With no touch, each component eases toward zero with a smoothing time of five
                // frames' duration, so a drag coasts to a stop instead of halting.
                MoveVertVelocity.x = Mathf.SmoothDamp(MoveVertVelocity.x, 0, ref xVelocity, Time.deltaTime * 5);
                MoveVertVelocity.y = Mathf.SmoothDamp(MoveVertVelocity.y, 0, ref yVelocity, Time.deltaTime * 5);
                MoveVertVelocity.z = Mathf.SmoothDamp(MoveVertVelocity.z, 0, ref zVelocity, Time.deltaTime * 5);

            }
            // Only a single touch drives the move; Began and Stationary zero the velocity,
            // Canceled keeps it, Moved sets it from the drag.
            if (Input.touchCount == 1)
            {
                touch = Input.touches[0];
                if (touch.phase == TouchPhase.Began)
                {
                    MoveVertVelocity.x = 0;
                    MoveVertVelocity.y = 0;
                    MoveVertVelocity.z = 0;
                }
                else if (touch.phase == TouchPhase.Canceled)
                {

                }
                else if (touch.phase == TouchPhase.Stationary)
                {
                    MoveVertVelocity.x = 0;
                    MoveVertVelocity.y = 0;
                    MoveVertVelocity.z = 0;
                }
                else if (touch.phase == TouchPhase.Moved)
                {
                    // The first moving frame under lock captures lockedpos, the next captures
                    // lockedpos2; after both are set the captures stay fixed until the lock is
                    // turned off.
                    if (gameObject.GetComponent<Export>().togglePosLock)
                        if (!sym)
                        {
                            if (lockedpos == Vector3.zero)
                            {
                                lockedpos = position;
                            }
                            else
                            {
                                if (lockedpos2 == Vector3.zero)
                                    lockedpos2 = position;
                            }
                        }

                    // z has no screen axis of its own, so it uses the sum of the x and y drags.
                    // Example: delta (10, -4) with slider 2 gives (5, -2, 3).
                    MoveVertVelocity.x = touch.deltaPosition.x / slider;
                    MoveVertVelocity.y = touch.deltaPosition.y / slider;
                    MoveVertVelocity.z = touch.deltaPosition.x / slider + touch.deltaPosition.y / slider;
                    // When Export says no axis is chosen, a two-second "Select Any Axis" prompt is
                    // shown via SelectAxis.
                    if ((gameObject.GetComponent<Export>().noaxisselected))
                        StartCoroutine(SelectAxis());

                }
            }

            // Axes not enabled in Export are zeroed before scaling, so movement is limited to the
            // chosen axes.
            if (!gameObject.GetComponent<Export>().toggleX)
                MoveVertVelocity.x = 0;
            if (!gameObject.GetComponent<Export>().toggleY)
                MoveVertVelocity.y = 0;
            if (!gameObject.GetComponent<Export>().toggleZ)
                MoveVertVelocity.z = 0;

            // Scales the shared field in place by falloff, the move slider and power over
            // hSliderTime; the scaled value is what the following vertices and the next frame
            // start from.
            MoveVertVelocity *= falloff * gameObject.GetComponent<Export>().hSliderMove * power / speedcount;
            monitor = falloff;
            // The mirrored call negates only x, matching the mirror across x = 0 used for the
            // symmetric centre.
            if (!sym)
            {
                vertices[i].x += MoveVertVelocity.x;
                vertices[i].y += MoveVertVelocity.y;
                vertices[i].z += MoveVertVelocity.z;
            }
            else
            {
                vertices[i].x -= MoveVertVelocity.x;
                vertices[i].y += MoveVertVelocity.y;
                vertices[i].z += MoveVertVelocity.z;
            }


        }


        print("counts in radius:" + count);
        print("verts:" + vertices.Length);



        int n = 0;
        for (int i = 1; i < vertices.Length - 1; i += 2)
        {
            if (vertices[i] == vertices[i + 1])
            {
                normalSum = (normals[i] + normals[i + 1]) / 2;
                normals[i] = normalSum;
                normals[i + 1] = normalSum;
            }
            else
            {
                normalSum = (normals[n] + normals[i]) / 2;
                normals[n] = normalSum;
                normals[i] = normalSum;
                n = i + 1;
            }
        }
        // assign data back to mesh




        mesh.normals = normals;
        mesh.vertices = vertices;

        // Normals and bounds are rebuilt from the moved vertices after the arrays are assigned
        // back.
        mesh.RecalculateNormals();
        mesh.RecalculateBounds();
    }

    /// <summary>
    /// Builds a separate object named "test" out of the vertices within inRadius of a local point.
    /// A first pass deforms a local copy the same way DeformMesh does and counts the vertices in
    /// range; the method continues only when that count is a power of three, then collects arrays
    /// of that length and gives them to a new mesh. The source mesh is never written back.
    /// </summary>
    public virtual void CreateAmesh(Mesh mesh, Vector3 position, float power, float inRadius)
    {


        int count = 0;
        Vector3[] vertices = mesh.vertices;
        Vector3[] normals = mesh.normals;
        Vector2[] UV = mesh.uv;
        int[] triangles = mesh.triangles;



        // Calc the squared radius and radiusB upfront to let
        // the mutch faster Vector3.SqrMagnitude do the comparison.
        float squaredRadius = inRadius * inRadius;

        // sum up all the normals in the range
        Vector3 normalSum = Vector3.zero;
        for (int i = 0; i < vertices.Length; i++)
        {
            float sqrMagnitude = (vertices[i] - position).sqrMagnitude;
            if (sqrMagnitude > squaredRadius)
                continue;

            float distance = Mathf.Sqrt(sqrMagnitude);
            float falloff = LinearFalloff(distance, inRadius);

            normalSum += falloff * normals[i];
        }
        // Same linear-weighted, normalized average normal as DeformMesh, used as the push
        // direction below.
        normalSum = normalSum.normalized;

        // iterate over all verticies
        for (int i = 0; i < vertices.Length; i++)
        {
            // check distance to center
            float sqrMagnitude = (vertices[i] - position).sqrMagnitude;
            if (sqrMagnitude > squaredRadius)
                continue;

            // sqrt for positive
            float distance = Mathf.Sqrt(sqrMagnitude);

            // calc fall off type value
            float falloff;
            switch (fallOff)
            {
                case FallOff.Gauss:
                    falloff = GaussFalloff(distance, inRadius);
                    break;
                case FallOff.Needle:
                    falloff = NeedleFalloff(distance, inRadius);
                    break;
                default:
                    falloff = LinearFalloff(distance, inRadius);
                    break;
            }

            if (gameObject.GetComponent<Export>().toggleFine)
            {
                vertices[i] += new Vector3(xstrength, ystrength, zstrength);
            }

            if (gameObject.GetComponent<Export>().togglePullPush)
            {
                // Unlike DeformMesh, the step here is not divided by the time slider.
                vertices[i] += normalSum * falloff * power;
            }
            // Counts every in-range vertex, whether or not any toggle moved it.
            count++;



        }
        //Leaving it here, thought it would be a fast way to thing of making harder edges, but more complicated then it looks

        print("counts " + count);


        // Output arrays are sized to the in-range count from the first pass.
        Vector3[] newvert = new Vector3[count];
        Vector2[] newuv = new Vector2[count];
        int[] newtris = new int[count];
        print("newvert" + newvert.Length);
        print("newuv" + newuv.Length);
        print("newtris" + newtris.Length);

        int numtris = newtris.Length;
        float num = numtris;
        // Repeated division by three reaches exactly 1 only for counts such as 1, 3, 9 or 27. For
        // 6 the value becomes 2, then 0.67, and keeps shrinking until it reaches zero; a count of
        // 0 skips the loop.
        while (num != 1 && num > 0)
        {
            num /= 3;
            print("num " + num);
        }



        // Any count that is not a power of three ends the method here without creating anything.
        if (num != 1)
        {
            return;
        }



        // The second pass repeats the deformation on the same local array, so in-range vertices
        // move a second time before being collected.
        count = 0;
        // iterate over all verticies
        for (int i = 0; i < vertices.Length; i++)
        {
            // check distance to center
            float sqrMagnitude = (vertices[i] - position).sqrMagnitude;
            if (sqrMagnitude > squaredRadius)
                continue;

            // sqrt for positive
            float distance = Mathf.Sqrt(sqrMagnitude);

            // calc fall off type value
            float falloff;
            switch (fallOff)
            {
                case FallOff.Gauss:
                    falloff = GaussFalloff(distance, inRadius);
                    break;
                case FallOff.Needle:
                    falloff = NeedleFalloff(distance, inRadius);
                    break;
                default:
                    falloff = LinearFalloff(distance, inRadius);
                    break;
            }

            if (gameObject.GetComponent<Export>().toggleFine)
            {
                vertices[i] += new Vector3(xstrength, ystrength, zstrength);
            }

            if (gameObject.GetComponent<Export>().togglePullPush)
            {
                vertices[i] += normalSum * falloff * power;
            }

            newvert[count] = vertices[count];
            newuv[count] = UV[count];
            newtris[count] = triangles[count];

            count++;


        }
        print("counts in radius:" + count);
        print("verts:" + vertices.Length);



        // The new object sits at the origin with its own MeshRenderer and MeshFilter; normals are
        // computed from the collected triangles.
        GameObject vertexobj = new GameObject("test", typeof(MeshRenderer), typeof(MeshFilter));
        Mesh meshvert = vertexobj.GetComponent<MeshFilter>().mesh;
        meshvert.vertices = newvert;
        meshvert.uv = newuv;
        meshvert.triangles = newtris;
        meshvert.RecalculateNormals();
        meshvert.Optimize();




    }

    /// <summary>
    /// Grabs vertices of plane's mesh through handle objects. It converts the last hit to
    /// plane-local space, derives a radius from camera distance, builds one handle per vertex when
    /// plane has no children, and then rebuilds each vertex from its handle's position. While the
    /// left button is held, handles inside the radius are attached to handleparent, which follows
    /// the pointer, so those vertices move with it; on release letgo returns them. Meshes over 1000
    /// vertices are left untouched.
    /// </summary>
    public virtual void MoveVerts2()
    {
        if (ignoringRaycast)
            return;


        float falloff = new float();
        Vector3 normalSum = new Vector3();
        Vector3 newSum = new Vector3();
        int n = 0;
        Mesh newmesh = plane.transform.GetComponent<MeshFilter>().mesh;
        // hit is the field filled by Update's raycast, so this uses the point from the most recent
        // frame.
        Vector3 point = plane.transform.worldToLocalMatrix.MultiplyPoint3x4(hit.point);
        Vector3[] vertices = newmesh.vertices;
        Vector2[] UV = newmesh.uv;
        Vector3[] normals = newmesh.normals;
        RaycastHit newhit = new RaycastHit();
        Vector3 tempdis = this.transform.position - plane.transform.position;

        // Reach grows with camera distance: 4 units away with radius 0.1 gives 4 × 0.01 = 0.04,
        // and squaredRadius2 = 0.0016 is compared with squared distances, so the grab reaches 0.04
        // units.
        float squaredRadius1 = tempdis.magnitude * radius * radius;
        float squaredRadius = squaredRadius1;

        float squaredRadius2 = (squaredRadius * squaredRadius);
        float power = tempdis.magnitude * pull * radius;

        // Same 1000-vertex cap as createhandles, so handles and vertices stay one to one.
        if (vertices.Length > 1000)
            return;

        // When locked, a captured lockedpos replaces the hit point as the grab centre.
        if (gameObject.GetComponent<Export>().togglePosLock)
        {
            if (lockedpos != Vector3.zero)
            {
                point = lockedpos;
            }
        }
        // The pointer is scaled to the reach so the marker shows the grab area.
        if (plane.transform.tag == "Target")
            PPtransform.localScale = new Vector3(squaredRadius1, squaredRadius1, squaredRadius1);

        // Handles are parented to plane, so a childless plane means they have not been built yet
        // for it.
        if (plane.transform.childCount < 1)
        {
            createhandles(newmesh, point);
        }

        Matrix4x4 localToWorld = plane.transform.localToWorldMatrix;
        Vector3 center = Vector3.zero;
        //Create sum of radius
        normalSum = Vector3.zero;
        for (int i = 0; i < vertices.Length; i++)
        {
            float sqrMagnitude = (vertices[i] - point).sqrMagnitude;
            if (sqrMagnitude > squaredRadius2)
                continue;

            float distance = Mathf.Sqrt(sqrMagnitude);
            falloff = LinearFalloff(distance, squaredRadius1);

            normalSum = normalSum + falloff * normals[i];
        }
        normalSum = normalSum.normalized;




        // We use an algorithm to find the vertex closest to the mouse location and then
        // apply pure forces within an effective radius of this vertex
        // iterate over all verticies
        for (int i = 0; i < vertices.Length; i++)
        {
            // Reading every vertex back from its handle is what carries handle motion into the
            // mesh each frame.
            vertices[i] = plane.transform.InverseTransformPoint(handles[i].transform.position);
            if (Input.GetMouseButton(0))
            {
                if (!dragging)
                {
                    // The nearest vertex is chosen only on the first pressed frame; while dragging
                    // stays true the choice is kept.
                    dragVert = NearestVert(point, vertices);
                }

                // A result of -1 means nothing to drag, which turns dragging off for this vertex
                // iteration.
                dragging = (dragVert != -1);

                if (dragging)
                {
                    // check distance to center
                    float sqrMagnitude = (vertices[i] - point).sqrMagnitude;
                    // handleparent keeps its own z and takes the pointer's x and y, so attached
                    // handles slide in the view plane.
                    Vector3 handlePosition = handleparent.transform.position;
                    handlePosition.x = PPtransform.position.x;
                    handlePosition.y = PPtransform.position.y;
                    handleparent.transform.position = handlePosition;

                    // Vertices beyond the reach are skipped, so they are neither attached nor
                    // given direction flags.
                    if (sqrMagnitude > squaredRadius2)
                        continue;

                    // sqrt for positive
                    float distance = Mathf.Sqrt(sqrMagnitude);
                    // calc fall off type value


                    switch (fallOff)
                    {
                        case FallOff.Gauss:
                            falloff = GaussFalloff(distance, squaredRadius);
                            break;
                        case FallOff.Needle:
                            falloff = NeedleFalloff(distance, squaredRadius);
                            break;
                        default:
                            falloff = LinearFalloff(distance, squaredRadius);
                            break;
                    }
                    // Reparenting keeps the handle's world position, so it follows handleparent
                    // from the next move onward.
                    handles[i].transform.parent = handleparent.transform;
                    // Each axis gets a direction flag from MoveVertVelocity with a dead zone of
                    // ±0.5: 0.7 gives 1, -0.2 gives 0.
                    if (MoveVertVelocity.x > .5f)
                        xdirection = 1;
                    else if (MoveVertVelocity.x < -.5f)
                        xdirection = -1;
                    else
                        xdirection = 0;

                    if (MoveVertVelocity.y > .5f)
                        ydirection = 1;
                    else if (MoveVertVelocity.y < -.5f)
                        ydirection = -1;
                    else
                        ydirection = 0;

                    if (MoveVertVelocity.z > .5f)
                        zdirection = 1;
                    else if (MoveVertVelocity.z < -.5f)
                        zdirection = -1;
                    else
                        zdirection = 0;

                }
            }
            else
            {
                // Releasing the button ends the drag and gives every attached handle back to
                // plane, so the next press picks a new vertex.
                dragging = false;
                letgo();
            }
        }


        n = 0;
        for (int i = 1; i < vertices.Length - 1; i += 2)
        {
            if (vertices[i] == vertices[i + 1])
            {
                center = (normals[i] + normals[i + 1]) / 2;
                normals[i] = center;
                normals[i + 1] = center;
            }
            else
            {
                center = (normals[n] + normals[i]) / 2;
                normals[n] = center;
                normals[i] = center;
                n = i + 1;
            }
        }
        newmesh.normals = normals;




        // The handle-derived positions become the mesh; normals and bounds are then rebuilt from
        // them.
        newmesh.vertices = vertices;

        newmesh.RecalculateNormals();
        newmesh.RecalculateBounds();

    }



    /// <summary>
    /// Runs after every Update: dialog toggles, object-level actions chosen in Export, continued
    /// motion, key-driven undo and redo, and keeping the spray board in step with Export's texture.
    /// </summary>
    public virtual void LateUpdate()
    {
        // Escape opens or closes the exit dialog, but not while texture-paint mode is on.
        if (!(gameObject.GetComponent<Export>().toggleTexturepaint))
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                exitwindow = !exitwindow;
            }
        }







        GameObject[] toCombineObjects = (GameObject.FindGameObjectsWithTag("Untagged") as GameObject[]);
        print(toCombineObjects.Length);

        // Leftover velocities are applied to the last moved transform; with no touch the methods
        // ease them toward zero, so the object glides to rest.
        if (RotateVelocity.x != 0 || RotateVelocity.y != 0 || RotateVelocity.z != 0)
            RotateObject(RotateSlowdown);
        if (MoveVelocity.x != 0 || MoveVelocity.y != 0 || MoveVelocity.z != 0)
            MoveObject(RotateSlowdown);


        RaycastHit hit = new RaycastHit();
        GameObject hitobject;
        var ray = Camera.main.ScreenPointToRay(Input.mousePosition);


        //if we want to combine the meshes that we select
        if ((gameObject.GetComponent<Export>().toggleCreateCombine))
        {
            // Combine mode: a clicked object's parent adopts plane and is renamed "combined"; the
            // toggle clears so one click does one combine.
            hit = new RaycastHit();
            hitobject = plane;
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (Input.GetMouseButton(0) && Physics.Raycast(ray, out hit, float.PositiveInfinity))
            {
                hitobject.transform.parent = hit.transform.gameObject.transform.parent.transform;
                hit.transform.gameObject.transform.parent.name = "combined";
                gameObject.GetComponent<Export>().toggleCreateCombine = false;
            }

        }

        //delete object if it is in the way
        if ((gameObject.GetComponent<Export>().toggleDelete))
        {

            ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (Input.GetMouseButton(0) && Physics.Raycast(ray, out hit, float.PositiveInfinity))
            {
                plane = hit.transform.gameObject;
                deletewindow = true;
                gameObject.GetComponent<Export>().toggleDelete = false;
            }

        }

        // Rebuild mode points Export.mesh1 at the clicked object's parent and starts
        // Export.rebuild as a coroutine; the toggle clears after one click.
        if ((gameObject.GetComponent<Export>().toggleCreateRebuild))
        {

            ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (Input.GetMouseButton(0) && Physics.Raycast(ray, out hit, float.PositiveInfinity))
            {
                plane = hit.transform.gameObject;
                gameObject.GetComponent<Export>().mesh1 = hit.transform.parent.gameObject;
                StartCoroutine(gameObject.GetComponent<Export>().rebuild());
                gameObject.GetComponent<Export>().toggleCreateRebuild = false;
            }

        }


        //if in the scale option, collider are off so that scaling will be easier
        if ((gameObject.GetComponent<Export>().toggleScale))
        {
            // While scaling, colliders of every child of plane's parent (or of plane when it has
            // none) are switched off, then the joystick scale is applied.
            hitobject = plane.transform.parent ? plane.transform.parent.gameObject : plane;
            for (int n = 0; n < hitobject.transform.childCount; n++)
            {
                ((Collider)(hitobject.transform.GetChild(n)).gameObject.GetComponent<MeshCollider>()).enabled = false;
            }
            newScaleObject();
        }

        //turn cols re enable after scaling is off
        if (!gameObject.GetComponent<Export>().toggleScale)
        {
            // With no plane the rest of LateUpdate is skipped, including the undo keys and
            // spray-board upkeep.
            if (!plane) return;
            hitobject = plane.transform.parent ? plane.transform.parent.gameObject : plane;
            for (int n = 0; n < hitobject.transform.childCount; n++)
            {
                ((Collider)(hitobject.transform.GetChild(n)).gameObject.GetComponent<MeshCollider>()).enabled = true;
            }
        }

        //move vertex that we touch on the mesh, moves more accurately than other option
        if ((MoveVertVelocity.x != 0 || MoveVertVelocity.y != 0 || MoveVertVelocity.z != 0))
        {
            // Keeps moving the stored vertex region while velocity remains; with symmetry the
            // second call mirrors x at holmeshpos2.
            if (holdmesh)
            {
                MoveVerts(holdmesh, holmeshpos, holdmeshpower, holdmeshradius, false);
            }
            if (holdmesh && gameObject.GetComponent<Export>().toggleSymmetry)
            MoveVerts(holdmesh, holmeshpos2, holdmeshpower, holdmeshradius, true);

        }

        //while in vert move, this is activated by cllick and dragging the mouse radius around, this is used by mostly
        //cloth and non linear smooth organic meshes.
        if ((gameObject.GetComponent<Export>().toggleVertGrab))
        {
            // Vertex grab runs here, after Update has refreshed hit, and Update returns early in
            // this mode.
            if (plane)
                MoveVerts2();
        }

        // V steps back; texture and mesh cursors move independently, each only while above 0.
        if (Input.GetKeyDown(KeyCode.V))
        {
            if (0 < texundocount)
            {
                texundocount--;
                plane.GetComponent<Renderer>().material.mainTexture = texundo[texundocount];
            }

            if (0 < meshcount)
            {
                meshcount--;
                plane.GetComponent<MeshFilter>().mesh = UndoMeshes[meshcount];
            }


        }

        // B steps forward only when the next slot exists and holds something, so it never moves
        // past the newest entry.
        if (Input.GetKeyDown(KeyCode.B))
        {
            if (texundocount < texundo.Length - 1)
            {
                if (texundo[texundocount + 1] != null)
                {
                    texundocount++;
                    plane.GetComponent<Renderer>().material.mainTexture = texundo[texundocount];
                }
            }
            if (meshcount < UndoMeshes.Length - 1)
            {
                if (UndoMeshes[meshcount + 1] != null)
                {
                    meshcount++;
                    plane.GetComponent<MeshFilter>().mesh = UndoMeshes[meshcount];
                }

            }

        }
        // Mode values are copied from Export here and read by Update on the next frame.
        texturepaint = gameObject.GetComponent<Export>().texturepaint;
        symmetry = gameObject.GetComponent<Export>().toggleSymmetry;


        if (gameObject.GetComponent<Export>().toggleObj2)
            ignoringRaycast = true;

        //load different brush, we want to move objs around without destroying the texture paint on it
        if (spraytest)
        {
            // Keeps the spray board showing Export.stexture and caches it as spraytexture, the
            // source the spray loop samples.
            if (spraytest.GetComponent<Renderer>().material.mainTexture != gameObject.GetComponent<Export>().stexture)
            {
                spraytest.GetComponent<Renderer>().material.mainTexture = gameObject.GetComponent<Export>().stexture;
                spraytexture = (Texture2D)spraytest.GetComponent<Renderer>().material.mainTexture;
            }

            // Leaving texture mode removes the board; Paintontexture will request a reset to make
            // a new one.
            if (!gameObject.GetComponent<Export>().toggleTexture)
                GameObject.Destroy(spraytest);
        }

    }


    /// <summary>
    /// Per-frame pointer and stroke logic. It reads sliders, positions the pointer marker, runs
    /// picking and spray painting, raycasts from the marker to pick the target, snaps the marker to
    /// the hit, and while the button is held (or the apply button is tapped in fine mode) applies
    /// the chosen edit: pull/push, texture or colour stamps, vertex move, or object move and
    /// rotate, with the mirrored side when symmetry is on.
    /// </summary>
    public virtual void Update()
    {

        // The marker lives on layer 8, and the raycast mask built below leaves out layer 8 so rays
        // from and through the marker do not hit it.
        PPtransform.gameObject.layer = 8;


        if (ignoringRaycast)
            return;

        // Sliders are re-read every frame so changes apply to the next stroke.
        radius = gameObject.GetComponent<Export>().hSliderValue;
        float speedRotate = gameObject.GetComponent<Export>().hSliderMove;
        float speedRotate2 = gameObject.GetComponent<Export>().hSliderRotate;
        float speedScale = gameObject.GetComponent<Export>().hSliderScale;
        pull = gameObject.GetComponent<Export>().hSliderPull;
        opacity = gameObject.GetComponent<Export>().hSliderOpacity;

        float testsize = 512f / brushSize.width * 512;
        int divideby3 = brushSize.width / brushSize.height;

        // Marker is tinted green at half alpha each frame.
        PPtransform.renderer.material.color = Color.green;
        Vector3 col = new Vector3();
        Vector3 collsym = new Vector3();
        Vector2 campos = new Vector2();
        Vector3 camposwalls = new Vector3();
        Vector3 symMousePos = new Vector3();
        int layerMask;
        int layerMask2;
        Vector3 camrayposition, camrayposition2, camrayposition3, camrayposition4, camrayposition5, camrayposition6, camrayposition7, backrayposition, hitpos;
        Ray secondRay, secondRay2;
        RaycastHit rayhitsym;
        MeshFilter hitMeshsym = null;
        Vector3 rev, revsym;
        Vector3 revhitsym = Vector3.zero;
        Vector3 tempdis;
        float offsetcol = .5f;
        Color newColor = PPtransform.GetComponent<Renderer>().material.color;
        newColor.a = offsetcol;

        PPtransform.GetComponent<Renderer>().material.color = newColor;

        col = Vector3.zero;
        collsym = Vector3.zero;
        campos = new Vector2();
        camposwalls = new Vector3();
        if (gameObject.GetComponent<Export>().doWindowExport)
            return;

        // 256 is the bit for layer 8; inverting gives a mask of every layer except the marker's.
        layerMask = 256;
        layerMask = ~layerMask;

        layerMask2 = 512;
        layerMask2 = ~layerMask2;

        // Only the first matching mode applies: joystick and apply button are shown for fine mode,
        // the joystick for scaling or texture mode with polyon, and everything is hidden
        // otherwise. Export.polyon follows the same choice.
        if ((gameObject.GetComponent<Export>().polyon) && gameObject.GetComponent<Export>().toggleTexture)
            moveJoystick.gui.enabled = true;
        else if ((gameObject.GetComponent<Export>().toggleFine))
        {
            gameObject.GetComponent<Export>().polyon = true;
            moveJoystick.gui.enabled = true;
            ApplyButton.gui.enabled = true;
        }
        else if ((gameObject.GetComponent<Export>().toggleScale))
        {
            gameObject.GetComponent<Export>().polyon = true;
            moveJoystick.gui.enabled = true;
        }
        else if (gameObject.GetComponent<Export>().doWindowFile)
        {
            gameObject.GetComponent<Export>().polyon = true;
        }
        else
        {
            moveJoystick.gui.enabled = false;
            ApplyButton.gui.enabled = false;
            gameObject.GetComponent<Export>().polyon = false;
        }
        // Each touch overwrites Istouch, so only the last touch counts: with two touches, the
        // first on the joystick and the second elsewhere, it ends false.
        for (int i = 0; i < Input.touchCount; i++)
        {
            touch = Input.touches[i];


            if (moveJoystick.gui.HitTest(touch.position))
                Istouch = true;
            else if (ApplyButton.gui.HitTest(touch.position))
                Istouch = true;
            else Istouch = false;
        }
        // Fine mode nudges the marker by one hundredth of the joystick position per frame;
        // otherwise the marker sits under the mouse at plane's screen depth minus zDistance and
        // faces plane. Example: plane 5 units deep and zDistance 1 puts the marker 4 units from
        // the camera.
        if ((gameObject.GetComponent<Export>().toggleFine))
        {
            Vector3 finePosition = PPtransform.position;
            finePosition.x += moveJoystick.position.x * .01f;
            finePosition.y += moveJoystick.position.y * .01f;
            PPtransform.position = finePosition;
        }
        else
        {
            if (plane)
                screenPoint2 = Camera.main.WorldToScreenPoint(plane.transform.position);
            PPtransform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint2.z - zDistance));
            if (plane)
                PPtransform.LookAt(plane.transform.position);
        }

        // The mirrored marker is made once as a copy of the marker, placed at negated world x with
        // the same scale, and destroyed when symmetry turns off.
        if ((symmetry))
        {

            if (!PPtransformSym)
                PPtransformSym = (Transform)Instantiate(PPtransform);
            PPtransformSym.position = new Vector3(-PPtransform.position.x, PPtransform.position.y, PPtransform.position.z);
            if (plane)
                PPtransformSym.LookAt(plane.transform.position);
            PPtransformSym.localScale = PPtransform.localScale;

        }
        if (!(symmetry))
        {
            if (PPtransformSym)
                Destroy(PPtransformSym.gameObject);
        }

        if (gameObject.GetComponent<Export>().doWindowSettings)
            return;

        // Mirrors the mouse across the screen's vertical centre line: on an 800-pixel-wide screen
        // x = 200 becomes 600.
        if ((symmetry))
            symMousePos = new Vector3(Screen.width - Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z);

        // The paint window needs a texture on plane; a missing one gets a copy of the prepared
        // background, and Export.objtexture is kept pointing at the current one.
        if ((gameObject.GetComponent<Export>().doWindowPaint))
        {
            if (plane.GetComponent<Renderer>().material.mainTexture == null)
                plane.GetComponent<Renderer>().material.mainTexture = (Texture2D)(Instantiate(newbackgroundsize2));
            if (gameObject.GetComponent<Export>().objtexture != (Texture2D)(plane.GetComponent<Renderer>().material.mainTexture))
                gameObject.GetComponent<Export>().objtexture = (Texture2D)(plane.GetComponent<Renderer>().material.mainTexture);
        }




        // Colour picking and spray painting run before the mode checks below, so they work in
        // modes that skip sculpting.
        if ((gameObject.GetComponent<Export>().togglePickColor))
            PaintontexturePickColor();
        if ((gameObject.GetComponent<Export>().toggleTexture))
            Paintontexture();



        // These modes stop here, before any sculpting raycast.
        if ((gameObject.GetComponent<Export>().toggleObj))
            return;
        if ((gameObject.GetComponent<Export>().toggleObj2))
            return;
        if ((gameObject.GetComponent<Export>().toggleTexturepaint2))
            return;



        if ((gameObject.GetComponent<Export>().togglePolypainting))
            return;



        // Camera-relative directions for the marker rays: forward, right, left, up and down.
        camrayposition3 = transform.TransformDirection(new Vector3(0, 0, 1));
        camrayposition4 = transform.TransformDirection(new Vector3(1, 0, 0));
        camrayposition5 = transform.TransformDirection(new Vector3(-1, 0, 0));
        camrayposition6 = transform.TransformDirection(new Vector3(0, 1, 0));
        camrayposition7 = transform.TransformDirection(new Vector3(0, -1, 0));
        camrayposition = transform.TransformDirection(new Vector3(1, 1, 0));
        camrayposition2 = transform.TransformDirection(new Vector3(-1, 1, 0));
        secondRay = Camera.main.ScreenPointToRay(Input.mousePosition);
        camrayposition = transform.TransformDirection(new Vector3(1, -1, 0));
        camrayposition2 = transform.TransformDirection(new Vector3(-1, -1, 0));
        backrayposition = transform.TransformDirection(Vector3.forward);

        if (PPtransformSym)
            secondRay2 = Camera.main.ScreenPointToRay(PPtransformSym.position);
        rayhitsym = new RaycastHit();

        // The mirrored marker tries forward, then left, right, up and down; the first hit is kept
        // in rayhitsym for the symmetric edit.
        if (symmetry)
        {
            if (Physics.Raycast(PPtransformSym.position, camrayposition3, out rayhitsym, float.PositiveInfinity, layerMask))
                print("hit2");
            else
            if (Physics.Raycast(PPtransformSym.position, camrayposition5, out rayhitsym, float.PositiveInfinity, layerMask))
                print("hit2");
            else
            if (Physics.Raycast(PPtransformSym.position, camrayposition4, out rayhitsym, float.PositiveInfinity, layerMask))
                print("hit2");
            else
            if (Physics.Raycast(PPtransformSym.position, camrayposition6, out rayhitsym, float.PositiveInfinity, layerMask))
                print("hit2");
            else
            if (Physics.Raycast(PPtransformSym.position, camrayposition7, out rayhitsym, float.PositiveInfinity, layerMask))
                print("hit2");
        }


        //we only need rayhit only if we are going off on our touch screen method, if not then run normally without this


        if (Istouch && !Physics.Raycast(PPtransform.position, camrayposition3, out hit, float.PositiveInfinity, layerMask))
            return;

        // Without a joystick touch, picking tries a forward ray from the marker first; on a hit it
        // may switch plane, turning the old one white and, with gizmo mode, the new one red.
        // Locking the object keeps plane unchanged. The side rays only fill hit, the mouse ray is
        // the last resort, and a total miss resets zDistance to 0 and ends the frame.
        if (!Istouch)
            if (Physics.Raycast(PPtransform.position, camrayposition3, out hit, float.PositiveInfinity, layerMask))
            {
                zDistance = 1;

                if (plane)
                {
                    if (hit.transform.gameObject != plane && !gameObject.GetComponent<Export>().toggleCreateCombine)
                    {
                        if ((gameObject.GetComponent<Export>().toggleGizmo))
                        {
                            plane.GetComponent<Renderer>().material.color = Color.white;

                            plane = hit.transform.gameObject;
                            plane.GetComponent<Renderer>().material.color = Color.red;

                        }
                        else
                            plane.GetComponent<Renderer>().material.color = Color.white;
                        if (!gameObject.GetComponent<Export>().toggleObjLock)
                            plane = hit.transform.gameObject;
                    }
                }

            }
            else if (Physics.Raycast(PPtransform.position, camrayposition5, out hit, float.PositiveInfinity, layerMask))
                print("hit2");
            else if (Physics.Raycast(PPtransform.position, camrayposition4, out hit, float.PositiveInfinity, layerMask))
                print("hit2");
            else if (Physics.Raycast(PPtransform.position, camrayposition6, out hit, float.PositiveInfinity, layerMask))
                print("hit2");
            else if (Physics.Raycast(PPtransform.position, camrayposition7, out hit, float.PositiveInfinity, layerMask))
                print("hit2");

            else if (Physics.Raycast(secondRay, out hit, float.PositiveInfinity, layerMask))
            {
                zDistance = 1;

                if (plane)
                {
                    if (hit.transform.gameObject != plane && !gameObject.GetComponent<Export>().toggleCreateCombine)
                    {
                        if ((gameObject.GetComponent<Export>().toggleGizmo))
                        {
                            plane.GetComponent<Renderer>().material.color = Color.white;

                            plane = hit.transform.gameObject;
                            plane.GetComponent<Renderer>().material.color = Color.red;

                        }
                        else
                            plane.GetComponent<Renderer>().material.color = Color.white;
                        if (!gameObject.GetComponent<Export>().toggleObjLock)
                            plane = hit.transform.gameObject;
                    }
                }

                // The first object ever hit becomes plane when none is set yet.
                if (!plane)
                    plane = hit.transform.gameObject;

            }
            else
            {
                zDistance = 0;
                return;
            }



        // Vertex grab is driven from LateUpdate, so the stroke code below is skipped in that mode.
        if ((gameObject.GetComponent<Export>().toggleVertGrab))
        {
            return;
        }

        hitpos = Vector3.zero;

        hitpos = hit.point;


        col = hit.point;

        // When the hit object is not plane, Export.mesh1 is pointed at the hit's parent, or at the
        // hit itself when it has no parent.
        if (plane)
        {
            if (hit.transform.gameObject != plane)
            {
                if ((gameObject.GetComponent<Export>().toggleGizmo))
                {
                    plane.GetComponent<Renderer>().material.color = Color.white;
                    plane.GetComponent<Renderer>().material.color = Color.red;

                }
                else
                    plane.GetComponent<Renderer>().material.color = Color.white;
                if (hit.transform.parent)
                    gameObject.GetComponent<Export>().mesh1 = hit.transform.parent.gameObject;
                else
                    gameObject.GetComponent<Export>().mesh1 = hit.transform.gameObject;
            }
        }


        // An object is moved to layer 9 and tagged Target the first time it is hit; the Target
        // check below and the spray raycast depend on this.
        if (hit.transform.gameObject.layer != 9)
        {
            hit.transform.gameObject.layer = 9;
            ((Component)hit.transform).tag = "Target";

        }

        // Strokes apply only to plane; hitting another object, for example while the object is
        // locked, changes nothing further this frame.
        if (hit.transform.gameObject != plane)
        {
            return;
        }

        tempdis = this.transform.position - plane.transform.position;
        /*caliberate for smoothing on target and puts off the raycast if 
        we are not on it with our mouse*/
        if (((Component)hit.transform).tag != "Target")
            return;







        /*this causes everything between the radius and the * to scale properly
                no matter the distance it is to the model*/
        float squaredRadius = tempdis.magnitude * radius * radius;
        // Reach and strength both scale with camera distance so a stroke looks the same size on
        // screen when zooming. Example: 5 units away, radius 0.1 and pull 2 give a reach of 0.05
        // and power 1.
        float power = tempdis.magnitude * pull * radius;


        // The marker is scaled to the reach so it shows the affected area.
        if (plane.transform.tag == "Target")
            PPtransform.localScale = new Vector3(squaredRadius, squaredRadius, squaredRadius);




        // The marker snaps to the hit's x and y and sits radius away from the hit in z, on the
        // side of its own z sign; fine mode also turns it to face along the surface normal.
        if (!gameObject.GetComponent<Export>().toggleFine)
        {
            Vector3 pointerPosition = PPtransform.position;
            pointerPosition.x = col.x;
            pointerPosition.y = col.y;
            if (pointerPosition.z >= 0)
            {
                pointerPosition.z = col.z + radius;
            }
            else
            {
                pointerPosition.z = col.z - radius;
            }
            PPtransform.position = pointerPosition;


        }
        else
        {
            PPtransform.rotation = Quaternion.LookRotation(hit.normal);
            Vector3 pointerPosition = PPtransform.position;
            pointerPosition.x = col.x;
            pointerPosition.y = col.y;
            if (pointerPosition.z >= 0)
            {
                pointerPosition.z = col.z + radius;
            }
            else
            {
                pointerPosition.z = col.z - radius;
            }
            PPtransform.position = pointerPosition;
        }


        // Fine mode turns symmetry off in Export and disables the zoom component; otherwise zoom
        // is re-enabled each frame.
        if ((gameObject.GetComponent<Export>().toggleFine))
        {
            gameObject.GetComponent<Export>().toggleSymmetry = false;
            gameObject.GetComponent<zoom>().enabled = false;
        }
        else
        {
            gameObject.GetComponent<zoom>().enabled = true;
        }


        MeshFilter hitmesh = hit.collider.GetComponent<MeshFilter>();

        if (rayhitsym.collider)
            hitMeshsym = rayhitsym.collider.GetComponent<MeshFilter>();

        //grab the vertex from the meshcollider, this is what causes the "magnetic snap"
        //We have to convert it back to local space or it is going to load up in world space which is too
        //far, also if we are using a rebuited mesh it is going to load in the old one not the new one so
        //the second ray hit will fix this with insert



        if (hit.transform.gameObject != plane)
        {
            return;
        }

        // The hit in mesh-local space; the mirrored point negates local x, which assumes the mesh
        // is symmetric about its own x = 0.
        rev = hitmesh.transform.InverseTransformPoint(hit.point);

        revsym = new Vector3(-rev.x, rev.y, rev.z);
        // In the vertices window with symmetry on the same mesh, the mirrored marker is moved to
        // the mirrored local point, offset by radius in z.
        if ((gameObject.GetComponent<Export>().doWindowVertices))
            if ((symmetry))
            {
                if ((hitmesh == hitMeshsym))
                {

                    Vector3 symPosition = PPtransformSym.position;
                    symPosition.x = revsym.x;
                    symPosition.y = revsym.y;


                    if (symPosition.z >= 0)
                    {
                        symPosition.z = revsym.z + radius;
                    }
                    else
                    {
                        symPosition.z = revsym.z - radius;
                    }
                    PPtransformSym.position = symPosition;




                    PPtransformSym.rotation = Quaternion.LookRotation(plane.transform.position);
                }
            }





        // Outside fine mode nothing is applied unless the left button is held.
        if (!gameObject.GetComponent<Export>().toggleFine)
            if (!Input.GetMouseButton(0))
                return;


        // In fine mode a stroke needs exactly one tap on the apply button.
        if ((gameObject.GetComponent<Export>().toggleFine))
        {
            if (ApplyButton.tapCount != 1)
            {
                return;
            }
        }


        if (hitmesh)
        {
            if (hitmesh != unappliedMesh)
                unappliedMesh = hitmesh;
            // On Android, more than one touch (more than two in fine mode) skips the stroke.
            if (Application.platform == RuntimePlatform.Android)
            {
                if ((gameObject.GetComponent<Export>().toggleFine) && Input.touchCount > 2)
                    return;
                else if (!gameObject.GetComponent<Export>().toggleFine && Input.touchCount > 1)
                    return;
            }
            if (hitMeshsym)
                revhitsym = hitMeshsym.transform.InverseTransformPoint(rayhitsym.point);


            // The mesh is backed up through statusholder before each deform call so it can be
            // undone, and the mirrored mesh too when a symmetric hit exists.
            if (gameObject.GetComponent<Export>().togglePullPush || gameObject.GetComponent<Export>().toggleErase)
            {
                plane.GetComponent<statusholder>().backupmesh();

                if ((symmetry))
                    if (hitMeshsym)
                        if (rayhitsym.transform.gameObject)
                            rayhitsym.transform.gameObject.GetComponent<statusholder>().backupmesh();

                // power times deltaTime keeps the stroke rate the same at any frame rate.
                DeformMesh(hitmesh.mesh, rev, power * Time.deltaTime, squaredRadius);



                // On the same mesh the mirror uses the mirrored local point; on a different mesh
                // it uses that mesh's own hit point.
                if (symmetry)
                    if ((hitmesh == hitMeshsym))
                    {
                        DeformMesh(hitmesh.mesh, revsym, power * Time.deltaTime, squaredRadius);
                    }
                    else
                    if (hitMeshsym)
                    {
                        DeformMesh(hitMeshsym.mesh, revhitsym, power * Time.deltaTime, squaredRadius);
                    }





            }


            // Texture and colour stamps are repeated at the mirrored mouse position when symmetry
            // is on.
            if ((gameObject.GetComponent<Export>().toggleTexturepaintsrc))
            {
                Paintontextureonly(Input.mousePosition);
                if ((symmetry)) Paintontextureonly(symMousePos);
            }

            if ((gameObject.GetComponent<Export>().toggleColorpaintsrc))
            {
                PaintontextureColoronly(Input.mousePosition);
                if ((symmetry)) PaintontextureColoronly(symMousePos);
            }
            // Vertex-move mode stores the mesh, centre, power and radius so LateUpdate can keep
            // the motion going after this frame.
            if ((gameObject.GetComponent<Export>().toggleMoveV))
            {

                plane.GetComponent<statusholder>().backupmesh();
                if ((symmetry))
                    if (hitMeshsym)
                        if (rayhitsym.transform.gameObject)
                            rayhitsym.transform.gameObject.GetComponent<statusholder>().backupmesh();
                holdmesh = hitmesh.mesh;

                // When Export.locked is set, the earlier centre is kept and a new click does not
                // move it.
                if (!gameObject.GetComponent<Export>().locked)
                {
                    holmeshpos = rev;
                }

                // On a single symmetric mesh the mirrored marker is hidden by zero scale while the
                // move runs.
                if ((hitmesh == hitMeshsym))
                {
                    holmeshpos2 = revsym;
                    PPtransformSym.localScale = new Vector3(0, 0, 0);
                }
                else if (hitMeshsym)
                    holmeshpos2 = revhitsym;
                holdmeshpower = power * Time.deltaTime;
                holdmeshradius = squaredRadius;
                MoveVerts(holdmesh, holmeshpos, holdmeshpower, holdmeshradius, false);
                if (symmetry)
                    MoveVerts(holdmesh, holmeshpos2, holdmeshpower, holdmeshradius, true);
            }

            // Move and rotate back up the object's transform first and remember it so LateUpdate
            // can coast it.
            if ((gameObject.GetComponent<Export>().toggleMove))
            {
                plane.GetComponent<statusholder>().backupposition();
                RotateSlowdown = hitmesh.transform;
                MoveObject(hitmesh.transform);
            }
            if ((gameObject.GetComponent<Export>().toggleRotate))
            {
                plane.GetComponent<statusholder>().backupposition();
                RotateSlowdown = hitmesh.transform;
                RotateObject(RotateSlowdown);
            }



            print("hit" + hit.point);
            print("rev" + rev);



        }




    }



    /// <summary>
    /// Translates the given transform (or its parent, so a whole group moves) by a velocity from a
    /// one-finger drag. Pixels are divided by 100, so a 50-pixel drag gives 0.5 before the move
    /// slider; z uses the sum of the x and y drags. Axes not enabled in Export are zeroed. With no
    /// touch the velocity eases to zero, which is what makes LateUpdate's coasting stop.
    /// </summary>
    public virtual void MoveObject(Transform hit)
    {
        if (Input.touchCount < 1)
        {
            MoveVelocity.x = Mathf.SmoothDamp(MoveVelocity.x, 0, ref xVelocity, Time.deltaTime * 5);
            MoveVelocity.y = Mathf.SmoothDamp(MoveVelocity.y, 0, ref yVelocity, Time.deltaTime * 5);
            MoveVelocity.z = Mathf.SmoothDamp(MoveVelocity.z, 0, ref zVelocity, Time.deltaTime * 5);

        }
        if (Input.touchCount == 1)
        {
            touch = Input.touches[0];
            if (touch.phase == TouchPhase.Began)
            {
                MoveVelocity.x = 0;
                MoveVelocity.y = 0;
                MoveVelocity.z = 0;
            }
            else if (touch.phase == TouchPhase.Canceled)
            {

            }
            else if (touch.phase == TouchPhase.Stationary)
            {
                MoveVelocity.x = 0;
                MoveVelocity.y = 0;
                MoveVelocity.z = 0;
            }
            else if (touch.phase == TouchPhase.Moved)
            {
                MoveVelocity.x = touch.deltaPosition.x / 100;
                MoveVelocity.y = touch.deltaPosition.y / 100;
                MoveVelocity.z = touch.deltaPosition.x / 100 + touch.deltaPosition.y / 100;
                if ((gameObject.GetComponent<Export>().noaxisselected))
                    StartCoroutine(SelectAxis());
            }
        }

        if (!gameObject.GetComponent<Export>().toggleX)
            MoveVelocity.x = 0;
        if (!gameObject.GetComponent<Export>().toggleY)
            MoveVelocity.y = 0;
        if (!gameObject.GetComponent<Export>().toggleZ)
            MoveVelocity.z = 0;
        // Scales the stored field itself, so the next call starts from the scaled value.
        MoveVelocity *= gameObject.GetComponent<Export>().hSliderMove;

        // Translate works in the transform's own local axes by default.
        if (hit.parent)
            hit.parent.Translate(MoveVelocity.x, MoveVelocity.y, MoveVelocity.z);
        else
            hit.Translate(MoveVelocity.x, MoveVelocity.y, MoveVelocity.z);
    }




    /// <summary>
    /// Rotates the given transform (or its parent) by a velocity in degrees taken straight from a
    /// one-finger drag, z using the sum of both deltas. The scroll wheel also changes zDistance
    /// here. Without touches the velocity eases to zero over ten frames' duration.
    /// </summary>
    public virtual void RotateObject(Transform hit)
    {
        zDistance = zDistance + (Input.GetAxis("Mouse ScrollWheel") * 1);
        if (Input.touchCount < 1)
        {
            RotateVelocity.x = Mathf.SmoothDamp(RotateVelocity.x, 0, ref xVelocity, Time.deltaTime * 10);
            RotateVelocity.y = Mathf.SmoothDamp(RotateVelocity.y, 0, ref yVelocity, Time.deltaTime * 10);
            RotateVelocity.z = Mathf.SmoothDamp(RotateVelocity.z, 0, ref zVelocity, Time.deltaTime * 10);

        }
        if (Input.touchCount == 1)
        {
            touch = Input.touches[0];
            if (touch.phase == TouchPhase.Began)
            {
                RotateVelocity.x = 0;
                RotateVelocity.y = 0;
                RotateVelocity.z = 0;
            }
            else if (touch.phase == TouchPhase.Canceled)
            {

            }
            else if (touch.phase == TouchPhase.Stationary)
            {
                RotateVelocity.x = 0;
                RotateVelocity.y = 0;
                RotateVelocity.z = 0;
            }
            else if (touch.phase == TouchPhase.Moved)
            {
                RotateVelocity.x = touch.deltaPosition.x;
                RotateVelocity.y = touch.deltaPosition.y;
                RotateVelocity.z = touch.deltaPosition.y + touch.deltaPosition.x;
                if ((gameObject.GetComponent<Export>().noaxisselected))
                    StartCoroutine(SelectAxis());
            }
        }

        // K sets a z spin of 30 before axis filtering and slider scaling, so it only turns when z
        // is enabled.
        if (Input.GetKeyDown(KeyCode.K))
            RotateVelocity.z = 30;

        if (!gameObject.GetComponent<Export>().toggleX)
            RotateVelocity.x = 0;
        if (!gameObject.GetComponent<Export>().toggleY)
            RotateVelocity.y = 0;
        if (!gameObject.GetComponent<Export>().toggleZ)
            RotateVelocity.z = 0;
        // Scaled in place by the rotate slider, like MoveObject.
        RotateVelocity *= gameObject.GetComponent<Export>().hSliderRotate;

        if (hit.parent)
            hit.parent.Rotate(RotateVelocity.x, RotateVelocity.y, RotateVelocity.z);
        else
            hit.Rotate(RotateVelocity.x, RotateVelocity.y, RotateVelocity.z);
    }

    /// <summary>
    /// Grows or shrinks the given transform (or its parent) on the enabled axes. The amount comes
    /// from the y of the world point under the mouse at zDistance, or from the touch drag divided
    /// by 100 while a touch moves, times the scale slider, and is added to localScale on each call.
    /// </summary>
    public virtual void ScaleObject(Transform hit)
    {
        zDistance = zDistance + (Input.GetAxis("Mouse ScrollWheel") * 1);
        float ModMouse = 1;

        Vector3 transformscale = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, zDistance));
        float test = (hit.position.magnitude) + (transformscale.magnitude);
        print("mag" + test);
        if (Input.touchCount == 1)
        {
            touch = Input.touches[0];
            if (touch.phase == TouchPhase.Began)
            {
            }
            else if (touch.phase == TouchPhase.Canceled)
            {

            }
            else if (touch.phase == TouchPhase.Moved)
            {
                transformscale.y = touch.deltaPosition.y / 100;

            }
        }
        ScaleObj.x = 0;
        ScaleObj.y = 0;
        ScaleObj.z = 0;
        if ((gameObject.GetComponent<Export>().toggleX))
            ScaleObj.x = ScaleObj.x + transformscale.y;
        if ((gameObject.GetComponent<Export>().toggleY))
            ScaleObj.y = ScaleObj.y + transformscale.y;
        if ((gameObject.GetComponent<Export>().toggleZ))
            ScaleObj.z = ScaleObj.z + transformscale.y;

        ScaleObj *= gameObject.GetComponent<Export>().hSliderScale;
        if (hit.parent)
            hit.parent.localScale = hit.parent.localScale + new Vector3(ScaleObj.x, ScaleObj.y, ScaleObj.z);
        else
            hit.localScale = hit.localScale + new Vector3(ScaleObj.x, ScaleObj.y, ScaleObj.z);
    }

    /// <summary>
    /// Adds the joystick's y position to the enabled axes of plane's parent scale, or of plane's
    /// scale when it has no parent, times the scale slider. Example: joystick y 0.5 with slider
    /// 0.02 grows the scale by 0.01 per frame, and pulling down shrinks it.
    /// </summary>
    public virtual void newScaleObject()
    {
        ScaleObj.x = 0;
        ScaleObj.y = 0;
        ScaleObj.z = 0;
        if ((gameObject.GetComponent<Export>().toggleX))
            ScaleObj.x = ScaleObj.x + moveJoystick.position.y;
        if ((gameObject.GetComponent<Export>().toggleY))
            ScaleObj.y = ScaleObj.y + moveJoystick.position.y;
        if ((gameObject.GetComponent<Export>().toggleZ))
            ScaleObj.z = ScaleObj.z + moveJoystick.position.y;


        if (Input.touchCount == 1)
        {
            touch = Input.touches[0];
            if (touch.phase == TouchPhase.Began)
            {
            }
            else if (touch.phase == TouchPhase.Canceled)
            {

            }
            else if (touch.phase == TouchPhase.Moved)
            {
                if ((gameObject.GetComponent<Export>().noaxisselected))
                    StartCoroutine(SelectAxis());
            }
        }


        ScaleObj *= gameObject.GetComponent<Export>().hSliderScale;

        if (plane.transform.parent)
            plane.transform.parent.localScale = plane.transform.parent.localScale + new Vector3(ScaleObj.x, ScaleObj.y, ScaleObj.z);
        else
            plane.transform.localScale = plane.transform.localScale + new Vector3(ScaleObj.x, ScaleObj.y, ScaleObj.z);
    }




    public virtual void finetuning()
    {

    }



    /// <summary>
    /// Spray painting: copies pixels from a board object (spraytest) onto plane's texture where
    /// both are under the mouse. It first lets the joystick move, rotate or scale the board, or
    /// recreates it on reset, then casts two rays: one finds plane, the other skips layer 9 and
    /// finds the board behind, and the board's pixels are blended into plane's texture around the
    /// hit.
    /// </summary>
    public virtual void Paintontexture()
    {


        RaycastHit hit2 = new RaycastHit();

        if ((gameObject.GetComponent<Export>().toggleTexturepaint))
            return;
        if ((gameObject.GetComponent<Export>().togglePolypainting))
            return;
        if ((gameObject.GetComponent<Export>().toggleObj))
            return;
        // A missing board turns reset on, so the branch below recreates it.
        if (!spraytest)
            gameObject.GetComponent<Export>().toggleReset = true;

        polyspeed = gameObject.GetComponent<Export>().PolySpeedValue;




        Texture2D curtexture;
        int layerMask;
        int layerMask2 = 512;
        Vector3 diff;
        float distance;
        Vector2 uv;
        float brushwidth;
        float brushheight;
        int i;
        Vector2 uv2;
        Color newColor;
        Color src;
        float src_alpha;
        float red;
        float green;
        float blue;
        Color result;


        // The board's material alpha follows Export.PolyAlpha.
        if ((spraytest))
        {
            float tempalpha = gameObject.GetComponent<Export>().PolyAlpha;
            Color tempcolor = spraytest.transform.GetComponent<Renderer>().material.color;
            tempcolor.a = tempalpha;
            spraytest.transform.GetComponent<Renderer>().material.color = tempcolor;
        }


        // Only the first enabled board action applies each frame; joystick values are divided by
        // polyspeed, except rotation, which uses the raw x in degrees.
        if ((gameObject.GetComponent<Export>().togglePolyFront))
        {
            gameObject.GetComponent<Export>().polyon = true;
            if (spraytest)
                spraytest.transform.Translate(0, -moveJoystick.position.y / polyspeed, 0);
        }
        else if ((gameObject.GetComponent<Export>().togglePolyMove))
        {
            gameObject.GetComponent<Export>().polyon = true;
            if (spraytest)
                spraytest.transform.Translate(-moveJoystick.position.x / polyspeed, 0, -moveJoystick.position.y / polyspeed);
        }
        else if ((gameObject.GetComponent<Export>().togglePolyRotate))
        {
            gameObject.GetComponent<Export>().polyon = true;
            if (spraytest)
                spraytest.transform.Rotate(0, -moveJoystick.position.x, 0);
        }
        else if ((gameObject.GetComponent<Export>().togglePolyScale))
        {
            gameObject.GetComponent<Export>().polyon = true;
            if (spraytest)
                spraytest.transform.localScale = spraytest.transform.localScale + new Vector3(-moveJoystick.position.x / polyspeed, 0, -moveJoystick.position.y / polyspeed);
        }
        else if ((gameObject.GetComponent<Export>().toggleReset))
        {
            // Reset replaces the board with a fresh sprayboard under the mouse at zDistance and
            // caches its texture as the spray source.
            if (spraytest)
                Destroy(spraytest);
            gameObject.GetComponent<Export>().polyon = false;




            spraytest = (GameObject)Instantiate(sprayboard);
            spraytexture = (Texture2D)spraytest.GetComponent<Renderer>().material.mainTexture;



            spraytest.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, zDistance));

        }
        else
            gameObject.GetComponent<Export>().polyon = false;


        // While reset stays on, the board is rebuilt each frame and no painting happens.
        if ((gameObject.GetComponent<Export>().toggleReset))
            return;
        curtexture = (Texture2D)plane.GetComponent<Renderer>().material.mainTexture;
        layerMask = 256;
        layerMask = ~layerMask;
        // layerMask excludes layer 8 (the marker); layerMask2 also excludes layer 9, where hit
        // objects are moved, so the second ray passes through the target and reaches the board.
        layerMask2 = ~layerMask2 & layerMask;
        if (Physics.Raycast(((Camera)(GetComponent<Camera>())).ScreenPointToRay(Input.mousePosition), out hit, float.PositiveInfinity, layerMask))
            if (Physics.Raycast(((Camera)(GetComponent<Camera>())).ScreenPointToRay(Input.mousePosition), out hit2, float.PositiveInfinity, layerMask2))
                if (hit.transform.gameObject == plane)
                {
                    diff = transform.position - hit.transform.position;
                    print("camera" + diff.magnitude);
                    distance = diff.magnitude * radius;
                    PPtransform.localScale = new Vector3(distance, distance, 0);
                    // Texture coordinates in 0..1 become pixel positions: 0.25 on a 1024-wide
                    // texture is pixel 256.
                    uv = hit.textureCoord;
                    uv.x *= curtexture.width;
                    uv.y *= curtexture.height;
                    uv2 = hit2.textureCoord;

                    uv2.x *= spraytexture.width;
                    uv2.y *= spraytexture.height;

                    SrcWidth.text = "Src: " + spraytexture.width.ToString();
                    TargetWidth.text = "Target: " + curtexture.width.ToString();
                    print("plane" + uv.x);
                    print("src" + uv2.x);


                    //calibrate to run check only on pc and android main since mobile(ios) have some sort native code
                    //nightmare going on
                    if (Application.platform == RuntimePlatform.Android)
                        if (Input.touchCount > 1)
                            return;

                    if (!Input.GetMouseButton(0))
                        return;
                    print("clicked");
                    // Stamp size is radius times the source texture size: radius 0.1 on a 512
                    // source gives 51.2, so the loops run 52 times per axis.
                    brushwidth = radius * spraytexture.width;
                    brushheight = radius * spraytexture.height;
                    print("maxbrushwidth" + brushwidth);
                    print("brushSize" + brushSize.width);
                    if (gameObject.GetComponent<Export>().toggleTexture)
                    {

                        for (int j = 0; j < brushheight; j++)
                        {
                            for (i = 0; i < brushwidth; i++)
                            {
                                // Pixels are copied only from a board tagged SrcPixel onto a
                                // target tagged Target, and only while the source coordinate is
                                // inside the source texture.
                                if (hit2.transform.tag == "SrcPixel")
                                    if ((uv2.y + j) < spraytexture.height)
                                        if ((uv2.x + i) < spraytexture.width)
                                        {
                                            src = spraytexture.GetPixel((int)(uv2.x + i), (int)(uv2.y + j));
                                            if (hit.transform.tag == "Target")
                                                if ((uv.y) + j < curtexture.height)
                                                    if ((uv.x) + i < curtexture.width)
                                                    {
                                                        // The target pixel is centred on the hit by
                                                        // subtracting half the stamp size.
                                                        newColor = curtexture.GetPixel((int)(uv.x + i - brushwidth / 2), (int)(uv.y + j - brushheight / 2));
                                                        // Source-over blend by the source alpha, then a lerp
                                                        // from the old colour by opacity. Example: old 0.2,
                                                        // source 1.0, alpha 0.5 gives 0.6; opacity 0.5 gives
                                                        // 0.4.
                                                        src_alpha = src.a;
                                                        red = (1 - src_alpha) * newColor.r + src_alpha * src.r;
                                                        green = (1 - src_alpha) * newColor.g + src_alpha * src.g;
                                                        blue = (1 - src_alpha) * newColor.b + src_alpha * src.b;
                                                        result = new Color(red, green, blue, newAlpha);
                                                        result = Color.Lerp(newColor, result, opacity);
                                                        curtexture.SetPixel((int)(uv.x + i - brushwidth / 2), (int)(uv.y + j - brushheight / 2), result);
                                                    }

                                        }



                            }


                        }
                        // One Apply after the loops uploads all changed pixels to the GPU at once.
                        curtexture.Apply();

                        // A positive AutoSave preference starts a texture backup after each stamp.
                        if (PlayerPrefs.GetInt("AutoSave") > 0)
                            StartCoroutine(plane.GetComponent<statusholder>().backuptexture());
                    }


                    return;
                }




        return;


    }






    /// <summary>
    /// Returns the pixel position under the mouse on an object with the given tag, scaled to tex's
    /// size, or (0,0) when nothing is hit or the tag differs. hit is a value parameter, so the
    /// raycast result is not passed back to the caller.
    /// </summary>
    public virtual Vector2 rayhit(RaycastHit hit, Texture2D tex, string target, int layerMask)
    {
        Vector2 newuv = new Vector2();
        if (Physics.Raycast(((Camera)(GetComponent<Camera>())).ScreenPointToRay(Input.mousePosition), out hit, float.PositiveInfinity, layerMask))
        {
            if (((Component)hit.transform).tag == target)
            {
                Vector2 uv = hit.textureCoord;
                uv.x *= tex.width;
                uv.y *= tex.height;
                return uv;
            }
        }

        return newuv;
    }


    /// <summary>
    /// Refreshes the collider of the last stroked mesh. Setting sharedMesh to null and back makes
    /// Unity rebuild the collider from the current mesh data.
    /// </summary>
    public virtual void ApplyMeshCollider()
    {
        if (unappliedMesh)
        {
            if (unappliedMesh.GetComponent(typeof(MeshCollider)))
            {
                unappliedMesh.GetComponent<MeshCollider>().sharedMesh = null;
                unappliedMesh.GetComponent<MeshCollider>().sharedMesh = unappliedMesh.sharedMesh;
            }
        }
    }






    /// <summary>
    /// Returns 1 when num is a power of three and 0 for other positive values: 9 goes 3, 1 and
    /// returns 1; 6 goes 2, 0 and returns 0. Zero or negative input is returned unchanged.
    /// </summary>
    public virtual int divideby3(int num)
    {
        while (num != 1 && num > 0)
        {
            num /= 3;
        }
        return num;
    }


    /// <summary>
    /// Stamps the paint texture (texturepaint) into plane's texture through the brush mask, centred
    /// at a screen point. Update calls it with the real mouse and, for symmetry, with the mirrored
    /// mouse; a point equal to Input.mousePosition is treated as the real one, so with the mouse on
    /// the exact centre line both calls paint unmirrored.
    /// </summary>
    public virtual void Paintontextureonly(Vector3 mospos)
    {


        if ((gameObject.GetComponent<Export>().toggleTexturepaint))
            return;

        if ((gameObject.GetComponent<Export>().togglePolypainting))
            return;
        if ((gameObject.GetComponent<Export>().toggleObj))
            return;


        int layerMask;

        layerMask = 256;
        layerMask = ~layerMask;

        if (Physics.Raycast(((Camera)(GetComponent<Camera>())).ScreenPointToRay(mospos), out hit, float.PositiveInfinity, layerMask))
        {
            // The texture is taken from whatever was hit, then the stroke is limited to plane.
            Texture2D curtexture = (Texture2D)hit.transform.gameObject.GetComponent<Renderer>().material.mainTexture;
            if (hit.transform.gameObject != plane)
                return;
            Vector3 diff = transform.position - hit.transform.position;
            print("camera" + diff.magnitude);
            float distance = brushSize.width * radius;
            // Zero scale hides the marker while stamping.
            PPtransform.localScale = new Vector3(0, 0, 0);
            Vector2 uv = hit.textureCoord;
            uv.x *= curtexture.width;
            uv.y *= curtexture.height;

            if (Application.platform == RuntimePlatform.Android)
                if (Input.touchCount > 1)
                    return;

            if (!Input.GetMouseButton(0))
                return;
            print("clicked");
            int j;
            int i;


            if (gameObject.GetComponent<Export>().toggleTexturepaintsrc)
            {
                Texture2D temptex;
                int tempb;
                Texture2D tempbrush = null;

                // A new brush selection is cloned as-is into newbrushSize.
                if (comparename != brushSize.name)
                {
                    comparename = brushSize.name;

                    temptex = (Texture2D)Instantiate(brushSize);
                    newbrushSize = temptex;
                }

                // Desired stamp width: a 256-pixel brush with radius 0.25 gives 64.
                tempb = (int)(brushSize.width * radius);

                // When the cached mask's width differs, the brush is cloned and resized to radius
                // times its size, and a resized copy of the paint texture is made alongside it.
                if (tempb != newbrushSize.width)
                {

                    temptex = (Texture2D)Instantiate(brushSize);
                    if (texturepaint)
                        tempbrush = (Texture2D)Instantiate(texturepaint);
                    TextureScale.Bilinear(temptex, (int)(brushSize.width * radius), (int)(brushSize.height * radius));
                    if (tempbrush)
                        TextureScale.Bilinear(tempbrush, (int)(brushSize.width * radius), (int)(brushSize.height * radius));
                    newbrushSize = temptex;

                }

                // A scaled paint texture is made on every call when the rebuild above did not make
                // one, and released once the stroke is applied.
                if (!tempbrush)
                {
                    // Example: a 256 by 256 paint texture with radius 0.25 becomes 64 by 64 to
                    // match the mask.
                    tempbrush = (Texture2D)Instantiate(texturepaint);
                    TextureScale.Bilinear(tempbrush, (int)(brushSize.width * radius), (int)(brushSize.height * radius));
                }

                print("newsize" + newbrushSize.width);
                for (j = 0; j < newbrushSize.height; j++)
                {
                    for (i = 0; i < newbrushSize.width; i++)
                    {
                        Color temptex1;

                        temptex1 = tempbrush.GetPixel(i, j);
                        Color newColor;

                        // Reads the target pixel at the stamp position centred on the hit: x =
                        // uv.x + i - width/2.
                        newColor = curtexture.GetPixel((int)(uv.x + i - newbrushSize.width / 2), (int)(uv.y + j - newbrushSize.height / 2));

                        Color newColor2;

                        // The mirrored stamp walks x backwards from the hit (uv.x - i + width/2),
                        // flipping the brush horizontally for the symmetric side.
                        newColor2 = curtexture.GetPixel((int)(uv.x - i + newbrushSize.width / 2), (int)(uv.y + j - newbrushSize.height / 2));


                        Color src2;
                        float src_alpha2;
                        src2 = newbrushSize.GetPixel(i, j);
                        // The mask's alpha decides how much paint replaces the existing colour at
                        // this pixel.
                        src_alpha2 = src2.a;
                        newAlpha = 1.0f;

                        Color result = new Color();
                        float red, green, blue;
                        Color result2 = new Color();
                        float red2, green2, blue2;




                        if (mospos == Input.mousePosition)
                        {

                            // Same source-over blend and opacity lerp as the spray painter, with
                            // the paint texture as colour and the mask as alpha.
                            red = (1 - src_alpha2) * newColor.r + src_alpha2 * temptex1.r;
                            green = (1 - src_alpha2) * newColor.g + src_alpha2 * temptex1.g;
                            blue = (1 - src_alpha2) * newColor.b + src_alpha2 * temptex1.b;
                            result = new Color(red, green, blue, newAlpha);
                            result = Color.Lerp(newColor, result, opacity);
                        }
                        else
                        {
                            red2 = (1 - src_alpha2) * newColor2.r + src_alpha2 * temptex1.r;
                            green2 = (1 - src_alpha2) * newColor2.g + src_alpha2 * temptex1.g;
                            blue2 = (1 - src_alpha2) * newColor2.b + src_alpha2 * temptex1.b;
                            result2 = new Color(red2, green2, blue2, newAlpha);
                            result2 = Color.Lerp(newColor2, result2, opacity);
                        }





                        if (mospos == Input.mousePosition)
                            curtexture.SetPixel((int)(uv.x + i - newbrushSize.width / 2), (int)(uv.y + j - newbrushSize.height / 2), result);
                        else
                            curtexture.SetPixel((int)(uv.x - i + newbrushSize.width / 2), (int)(uv.y + j - newbrushSize.height / 2), result2);

                    }


                }
                // One upload after all pixels, then the temporary paint copy is destroyed.
                curtexture.Apply();
                Destroy(tempbrush);

                if (PlayerPrefs.GetInt("AutoSave") > 0)
                    StartCoroutine(plane.GetComponent<statusholder>().backuptexture());

            }

        }
        return;
    }






    /// <summary>
    /// Stamps a single colour, Export.hsb, into plane's texture through the resized brush mask at a
    /// screen point, mirrored the same way as Paintontextureonly. It keeps its own resized mask
    /// cache in newbrushSize and records the new width in testwidth.
    /// </summary>
    public virtual void PaintontextureColoronly(Vector3 mospos)
    {
        if ((gameObject.GetComponent<Export>().toggleTexturepaint))
            return;

        if ((gameObject.GetComponent<Export>().togglePolypainting))
            return;
        if ((gameObject.GetComponent<Export>().toggleObj))
            return;


        int layerMask;

        layerMask = 256;
        layerMask = ~layerMask;

        if (Physics.Raycast(((Camera)(GetComponent<Camera>())).ScreenPointToRay(mospos), out hit, float.PositiveInfinity, layerMask))
        {
            if (hit.transform.gameObject != plane)
                return;
            // Here the hit is checked against plane before the texture is read.
            Texture2D curtexture = (Texture2D)hit.transform.gameObject.GetComponent<Renderer>().material.mainTexture;
            Vector3 diff = transform.position - hit.transform.position;
            float distance = brushSize.width * radius;
            Vector2 uv = hit.textureCoord;
            uv.x *= curtexture.width;
            uv.y *= curtexture.height;
            print("hitcor" + hit.textureCoord);

            if (Application.platform == RuntimePlatform.Android)
                if (Input.touchCount > 1)
                    return;

            if (!Input.GetMouseButton(0))
                return;
            print("clicked");
            int j;
            int i;


            if (gameObject.GetComponent<Export>().toggleColorpaintsrc)
            {

                Texture2D temptex;
                int tempb;

                if (comparename != brushSize.name)
                {
                    comparename = brushSize.name;

                    temptex = (Texture2D)Instantiate(brushSize);
                    newbrushSize = temptex;
                }

                tempb = (int)(brushSize.width * radius);

                if (tempb != newbrushSize.width)
                {
                    temptex = (Texture2D)Instantiate(brushSize);
                    TextureScale.Bilinear(temptex, (int)(brushSize.width * radius), (int)(brushSize.height * radius));
                    newbrushSize = temptex;
                    testwidth = (int)(brushSize.width * radius);
                }

                print("newsize" + newbrushSize.width);
                for (j = 0; j < newbrushSize.height; j++)
                {
                    for (i = 0; i < newbrushSize.width; i++)
                    {
                        Color temptex1;

                        // The colour is the same for every pixel; only the mask alpha varies
                        // across the stamp.
                        temptex1 = gameObject.GetComponent<Export>().hsb.ToColor();
                        Color newColor;

                        newColor = curtexture.GetPixel((int)(uv.x + i - newbrushSize.width / 2), (int)(uv.y + j - newbrushSize.height / 2));

                        Color newColor2;

                        newColor2 = curtexture.GetPixel((int)(uv.x - i + newbrushSize.width / 2), (int)(uv.y + j - newbrushSize.height / 2));


                        Color src2;
                        float src_alpha2;
                        src2 = newbrushSize.GetPixel(i, j);
                        src_alpha2 = src2.a;
                        newAlpha = 1.0f;

                        Color result = new Color();
                        float red, green, blue;
                        Color result2 = new Color();
                        float red2, green2, blue2;




                        if (mospos == Input.mousePosition)
                        {

                            red = (1 - src_alpha2) * newColor.r + src_alpha2 * temptex1.r;
                            green = (1 - src_alpha2) * newColor.g + src_alpha2 * temptex1.g;
                            blue = (1 - src_alpha2) * newColor.b + src_alpha2 * temptex1.b;
                            result = new Color(red, green, blue, newAlpha);
                            result = Color.Lerp(newColor, result, opacity);
                        }
                        else
                        {
                            red2 = (1 - src_alpha2) * newColor2.r + src_alpha2 * temptex1.r;
                            green2 = (1 - src_alpha2) * newColor2.g + src_alpha2 * temptex1.g;
                            blue2 = (1 - src_alpha2) * newColor2.b + src_alpha2 * temptex1.b;
                            result2 = new Color(red2, green2, blue2, newAlpha);
                            result2 = Color.Lerp(newColor2, result2, opacity);
                        }




                        if (mospos == Input.mousePosition)
                            curtexture.SetPixel((int)(uv.x + i - newbrushSize.width / 2), (int)(uv.y + j - newbrushSize.height / 2), result);
                        else
                            curtexture.SetPixel((int)(uv.x - i + newbrushSize.width / 2), (int)(uv.y + j - newbrushSize.height / 2), result2);

                    }


                }
                // Changes are uploaded once and optionally backed up when AutoSave is positive.
                curtexture.Apply();

                if (PlayerPrefs.GetInt("AutoSave") > 0)
                    StartCoroutine(plane.GetComponent<statusholder>().backuptexture());

            }

        }
        return;
    }








    /// <summary>
    /// Eyedropper: on click, reads the single texel under the mouse on plane and hands it to Export
    /// as HSB colour, RGB colour and hex string.
    /// </summary>
    public virtual void PaintontexturePickColor()
    {
        if ((gameObject.GetComponent<Export>().toggleTexturepaint))
            return;

        if ((gameObject.GetComponent<Export>().togglePolypainting))
            return;
        if ((gameObject.GetComponent<Export>().toggleObj))
            return;


        Texture2D curtexture = (Texture2D)plane.GetComponent<Renderer>().material.mainTexture;
        int layerMask;

        layerMask = 256;
        layerMask = ~layerMask;

        if (Physics.Raycast(((Camera)(GetComponent<Camera>())).ScreenPointToRay(Input.mousePosition), out hit, float.PositiveInfinity, layerMask))
            if (hit.transform.gameObject == plane)
            {
                Vector3 diff = transform.position - hit.transform.position;
                print("camera" + diff.magnitude);
                float distance = brushSize.width * radius;
                // Zero scale hides the marker while picking.
                PPtransform.localScale = new Vector3(0, 0, 0);
                Vector2 uv = hit.textureCoord;
                uv.x *= curtexture.width;
                uv.y *= curtexture.height;

                if (Application.platform == RuntimePlatform.Android)
                    if (Input.touchCount > 1)
                        return;

                if (!Input.GetMouseButton(0))
                    return;
                print("clicked");

                if (gameObject.GetComponent<Export>().togglePickColor)
                {
                    Color temptex1;
                    // uv is truncated to whole pixels before sampling.
                    temptex1 = curtexture.GetPixel((int)uv.x, (int)uv.y);
                    gameObject.GetComponent<Export>().hsb = HSBColor.FromColor(temptex1);
                    gameObject.GetComponent<Export>().colorp = temptex1;
                    gameObject.GetComponent<Export>().stringToEdit2 = gameObject.GetComponent<Export>().RGBToHex(temptex1);
                }


            }
    }


    /// <summary>
    /// Tints a copy of plane's texture toward Export's colour by opacity. Example: opacity 0.25
    /// turns black (0,0,0) toward white into 0.25 grey. The copy replaces plane's texture in object
    /// mode, or becomes the spray source in polypainting mode; otherwise it is not used.
    /// </summary>
    public virtual void applycolor()
    {
        // Instantiate makes a separate texture, so the original stays intact until the copy is
        // assigned.
        Texture2D tempobject = (Texture2D)((Texture)Instantiate(plane.GetComponent<Renderer>().material.mainTexture));
        Color tempcolor = gameObject.GetComponent<Export>().hsb.ToColor();
        Color[] tempsrc = tempobject.GetPixels(0, 0, tempobject.width, tempobject.height);
        Color[] tempdst = new Color[tempsrc.Length];

        for (int i = 0; i < tempsrc.Length; i++)
        {
            tempdst[i] = Color.Lerp(tempsrc[i], tempcolor, opacity);
        }


        tempobject.SetPixels(0, 0, tempobject.width, tempobject.height, tempdst);

        tempobject.Apply();
        if ((gameObject.GetComponent<Export>().toggleObj))
        {
            plane.GetComponent<Renderer>().material.mainTexture = tempobject;
            if (PlayerPrefs.GetInt("AutoSave") > 0)
                StartCoroutine(plane.GetComponent<statusholder>().backuptexture());
        }


        if ((gameObject.GetComponent<Export>().togglePolypainting))
            gameObject.GetComponent<Export>().stexture = tempobject;






    }




    /// <summary>
    /// Exit dialog body. Layout uses a 484 by 322 reference grid scaled to the screen: on a
    /// 968-pixel-wide screen the Save button starts at x 20 and is 160 wide. Save exports through
    /// Export then quits, Yes quits, No closes the dialog.
    /// </summary>
    public virtual void DoWindowExit(int windowID)
    {


        // Drawing the dialog disables sculpting and painting through Update's early return.
        ignoringRaycast = true;

        if (GUI.Button(new Rect(Screen.width * 10 / 484, Screen.height * 50 / 322, Screen.width * 80 / 484, Screen.height * 30 / 322), "Save"))
        {
            gameObject.GetComponent<Export>().exporttostring();
            Application.Quit();

        }
        if (GUI.Button(new Rect(Screen.width * 100 / 484, Screen.height * 50 / 322, Screen.width * 80 / 484, Screen.height * 30 / 322), "Yes"))
            Application.Quit();

        if (GUI.Button(new Rect(Screen.width * 200 / 484, Screen.height * 50 / 322, Screen.width * 80 / 484, Screen.height * 30 / 322), "No"))
            exitwindow = false;

        GUI.BringWindowToFront(0);
        return;
    }


    /// <summary>
    /// Delete dialog body, opened by LateUpdate's delete mode; Yes destroys the chosen plane object
    /// and closes the dialog, No only closes it.
    /// </summary>
    public virtual void DoWindowDelete(int windowID)
    {


        ignoringRaycast = true;


        if (GUI.Button(new Rect(Screen.width * 10 / 484, Screen.height * 50 / 322, Screen.width * 80 / 484, Screen.height * 30 / 322), "Yes"))
        {
            Destroy(plane.gameObject);
            deletewindow = false;
        }

        if (GUI.Button(new Rect(Screen.width * 110 / 484, Screen.height * 50 / 322, Screen.width * 80 / 484, Screen.height * 30 / 322), "No"))
            deletewindow = false;

        GUI.BringWindowToFront(0);
        return;
    }



    /// <summary>
    /// Applies the skin, then shows the exit or delete dialog when its flag is set; both use window
    /// id 0.
    /// </summary>
    public virtual void OnGUI()
    {
        GUI.skin = GuiSkin;

        if ((exitwindow))
            GUI.Window(0, new Rect(Screen.width * 80 / 484, Screen.height / 4, Screen.width * 300 / 484, Screen.height * 100 / 322), DoWindowExit, "Exit the program?");

        // The title includes plane's name, read only while the delete dialog is open.
        if ((deletewindow))
            GUI.Window(0, new Rect(Screen.width * 150 / 484, Screen.height / 4, Screen.width * 200 / 484, Screen.height * 100 / 322), DoWindowDelete, "Delete " + plane.name + "?");



    }


    /// <summary>
    /// Puts an object at the origin with no rotation and moves this camera to (0, 0, -2), giving a
    /// fixed viewing distance.
    /// </summary>
    public virtual void ResetGameObject(GameObject resetme)
    {

        resetme.transform.position = Vector3.zero;
        resetme.transform.rotation = Quaternion.identity;

        transform.position = new Vector3(0, 0, -2);

    }



    /// <summary>
    /// Planar projection from above: each UV is the vertex's x and z, so (2, 5, -1) gets UV (2,
    /// -1). The vertex height plays no part.
    /// </summary>
    public virtual void UnwrapUV(Mesh mesh)
    {
        Vector3[] verts = mesh.vertices;
        Vector2[] UV = new Vector2[verts.Length];
        for (int i = 0; i < UV.Length; i++)
        {
            UV[i] = new Vector2(verts[i].x, verts[i].z);
        }
        mesh.uv = UV;
    }



    /// <summary>
    /// Refreshes plane's collider and, while Export's build window is open and the mesh has fewer
    /// than 3000 vertices, backs it up and subdivides it with MeshHelper.Subdivide4.
    /// </summary>
    public virtual void AddLayer()
    {
        Mesh mf = (plane.collider).GetComponent<MeshCollider>().sharedMesh;

        // Clearing and reassigning the same sharedMesh makes Unity rebuild the collider.
        plane.GetComponent<MeshCollider>().sharedMesh = null;
        plane.GetComponent<MeshCollider>().sharedMesh = mf;


        if (gameObject.GetComponent<Export>().doWindowBuild && mf.vertexCount < 3000)
        {
            plane.transform.gameObject.GetComponent<statusholder>().backupmesh();
            MeshHelper.Subdivide4(mf);
        }
    }


    /// <summary>
    /// Shows "Select Any Axis" for two seconds. Overlapping calls each hide the text after their
    /// own wait.
    /// </summary>
    public virtual IEnumerator SelectAxis()
    {
        loadingText.active = true;
        loadingText.guiText.text = "Select Any Axis";
        yield return new WaitForSeconds(2);

        loadingText.active = false;
    }



    /// <summary>
    /// Places a new base object from basemeshobj. While the button is up it records plane's screen
    /// depth and the offset to the mouse; each call made while the button is held creates another
    /// clone tagged build at the pointer, with the same per-child setup as Start, and clears
    /// Export's create-sphere and create-box toggles.
    /// </summary>
    public virtual void basemodels(GameObject basemeshobj)
    {

        if (!Input.GetMouseButton(0))
        {
            if (plane)
                screenPoint = Camera.main.WorldToScreenPoint(plane.transform.position);
            else
                screenPoint.z = 0;
            if (plane)
                offset = plane.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
        }


        if ((Input.GetMouseButton(0)))
        {
            Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
            Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
            loadingText.active = true;
            loadingText.guiText.text = "Creating...";
            MaxSize = PlayerPrefs.GetInt("MaxTexSize");

            Vector3 newcurScreenPoint = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));



            // The clone is created at the mouse point first and then moved to the pointer marker's
            // position.
            GameObject clone = (GameObject)Instantiate(basemeshobj, newcurScreenPoint, Quaternion.identity);
            clone.tag = "build";



            clone.name = clone.name.Replace("(Clone)", "");
            clone.transform.position = PPtransform.position;
            newbackgroundsize2 = (Texture2D)Instantiate(background);
            newbackgroundsize2.name = newbackgroundsize2.name.Replace("(Clone)", "");
            // Only the width is compared, and the result is square, as in Start.
            if (newbackgroundsize2.width > MaxSize)
            {
                TextureScale.Bilinear(newbackgroundsize2, MaxSize, MaxSize);
            }

            for (int j = 0; j < clone.transform.childCount; j++)
            {
                GameObject newObject = clone.transform.GetChild(j).gameObject;
                newObject.renderer.material = defaultMaterial2;
                newObject.renderer.material.mainTexture = (Texture)((Texture2D)Instantiate(newbackgroundsize2));
                newObject.GetComponent<MeshFilter>().mesh.Optimize();
                newObject.AddComponent(typeof(MeshCollider));
                newObject.AddComponent(typeof(statusholder));
                newObject.GetComponent<statusholder>().cam = transform.gameObject;
                newObject.GetComponent<statusholder>().UndoButton = UndoButton;
                newObject.GetComponent<statusholder>().RedoButton = RedoButton;
                newObject.GetComponent<statusholder>().SaveIcon = saveicon;
            }
            loadingText.active = false;
            gameObject.GetComponent<Export>().toggleCreateSphere = false;
            gameObject.GetComponent<Export>().toggleCreateBox = false;


        }

    }


    public virtual void letgo()
    {
        // Walks children from the end because each reparent removes one from handleparent and
        // shifts the indices of the rest.
        for (int i = handleparent.transform.childCount - 1; i >= 0; i--)
            ((GameObject)(((Component)handleparent.transform.GetChild(i))).gameObject).transform.parent = plane.transform;
    }


    /// <summary>
    /// Starts from the squared distance to vertex 0 and records an index only when a later vertex
    /// is strictly closer; it returns that index when it is above 0, otherwise -1.
    /// </summary>
    public virtual int NearestVert(Vector3 pt, Vector3[] vertices)
    {
        float dist = (pt - vertices[0]).sqrMagnitude;
        int nearest = -1;
        for (int i = 0; i < vertices.Length; i++)
        {
            float thisDist = (pt - vertices[i]).sqrMagnitude;
            if (thisDist >= dist)
                continue;
            dist = thisDist;
            nearest = i;
        }
        return nearest > 0 ? nearest : -1;
    }



    /// <summary>
    /// Replaces the handle set for plane: old handles are destroyed, and for meshes of at most 1000
    /// vertices each vertex gets an empty object at its world position, parented to plane and
    /// tagged handle.
    /// </summary>
    public virtual void createhandles(Mesh mesh, Vector3 position)
    {

        float newradius = radius;
        float squaredRadius = newradius * newradius;

        Vector3[] vertices = mesh.vertices;

        if (handles != null)
        {
            // DestroyImmediate removes them at once, so plane's child count is already lower when
            // MoveVerts2 next checks it.
            foreach (GameObject hndl in handles)
                DestroyImmediate(hndl);
        }
        if (vertices.Length > 1000)
            return;

        handles = new GameObject[vertices.Length];
        // Handles are placed in world space with plane's local-to-world matrix; MoveVerts2
        // converts back with InverseTransformPoint.
        Matrix4x4 localToWorld = plane.transform.localToWorldMatrix;
        for (int i = 0; i < vertices.Length; i++)
        {

            GameObject verthandle = new GameObject("handle");
            vertPos = localToWorld.MultiplyPoint3x4(vertices[i]);
            verthandle.transform.position = vertPos;
            verthandle.transform.parent = plane.transform;
            verthandle.tag = "handle";
            // Handle i belongs to vertex i.
            handles[i] = verthandle;
        }
    }

    /// <summary>
    /// Per-triangle UVs: each triangle's world-space corners are rotated by the rotation that looks
    /// along its face normal, and the rotated x and y become UVs. A vertex shared by several
    /// triangles keeps the value from the last triangle that writes it.
    /// </summary>
    public virtual void DoMesh(Mesh mesh)
    {
        Vector2[] UV = new Vector2[mesh.vertices.Length];
        int[] triangles = mesh.triangles;
        for (int i = 0; i < triangles.Length; i += 3)
        {

            Vector3 vertex1 = plane.transform.TransformPoint(mesh.vertices[triangles[i]]);
            Vector3 vertex2 = plane.transform.TransformPoint(mesh.vertices[triangles[i + 1]]);
            Vector3 vertex3 = plane.transform.TransformPoint(mesh.vertices[triangles[i + 2]]);
            Vector3 center = (vertex1 + vertex2 + vertex3) / 3;


            // Face normal from two edges that share the third corner; it is normalized before
            // building the rotation.
            Vector3 normal = Vector3.Cross(vertex1 - vertex3, vertex2 - vertex3).normalized;
            vertex1 = Quaternion.LookRotation(normal) * vertex1;
            vertex2 = Quaternion.LookRotation(normal) * vertex2;
            vertex3 = Quaternion.LookRotation(normal) * vertex3;


            UV[triangles[i]] = new Vector2(vertex1.x, vertex1.y);
            UV[triangles[i + 1]] = new Vector2(vertex2.x, vertex2.y);
            UV[triangles[i + 2]] = new Vector2(vertex3.x, vertex3.y);


        }



        mesh.uv = UV;
    }



    /// <summary>
    /// Box projection per triangle by dominant world normal. A normal with up or down component
    /// above 0.5 uses (x, z), one with right or left above 0.5 uses (y, z), and all others use (y,
    /// x). Example: normal (0, 0.8, 0.6) takes (x, z); normal (0, 0, 1) takes (y, x). Shared
    /// vertices keep the last triangle's value.
    /// </summary>
    public virtual void DoMesh2(Mesh mesh)
    {
        Vector2[] UV = new Vector2[mesh.vertices.Length];
        int[] triangles = mesh.triangles;
        for (int i = 0; i < triangles.Length; i += 3)
        {

            Vector3 vertex1 = plane.transform.TransformPoint(mesh.vertices[triangles[i]]);
            Vector3 vertex2 = plane.transform.TransformPoint(mesh.vertices[triangles[i + 1]]);
            Vector3 vertex3 = plane.transform.TransformPoint(mesh.vertices[triangles[i + 2]]);


            Vector3 normal = Vector3.Cross(vertex1 - vertex3, vertex2 - vertex3).normalized;

            if (Vector3.Dot(Vector3.up, normal) > .5f || Vector3.Dot(-Vector3.up, normal) > .5f)
            {
                UV[triangles[i]] = new Vector2(vertex1.x, vertex1.z);
                UV[triangles[i + 1]] = new Vector2(vertex2.x, vertex2.z);
                UV[triangles[i + 2]] = new Vector2(vertex3.x, vertex3.z);

            }
            else if (Vector3.Dot(Vector3.right, normal) > .5f || Vector3.Dot(Vector3.left, normal) > .5f)
            {
                UV[triangles[i]] = new Vector2(vertex1.y, vertex1.z);
                UV[triangles[i + 1]] = new Vector2(vertex2.y, vertex2.z);
                UV[triangles[i + 2]] = new Vector2(vertex3.y, vertex3.z);

            }
            else
            {
                UV[triangles[i]] = new Vector2(vertex1.y, vertex1.x);
                UV[triangles[i + 1]] = new Vector2(vertex2.y, vertex2.x);
                UV[triangles[i + 2]] = new Vector2(vertex3.y, vertex3.x);

            }



        }



        mesh.uv = UV;
    }

    /// <summary>
    /// Same planar projection as UnwrapUV: each UV is the vertex's x and z, ignoring height.
    /// </summary>
    public virtual void douv(Mesh mesh)
    {
        Vector3[] verts = mesh.vertices;
        Vector2[] UV = new Vector2[verts.Length];
        for (int i = 0; i < UV.Length; i++)
        {
            UV[i] = new Vector2(verts[i].x, verts[i].z);
        }
        mesh.uv = UV;
    }
}
