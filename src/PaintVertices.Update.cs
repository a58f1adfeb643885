/*
 * Drives a sculpting and painting brush once per frame. Update reads slider values from the Export
 * component and places the brush (PPtransform) and an optional mirrored brush under the cursor or
 * joystick. It then raycasts onto the target object, chooses which object is the current `plane`,
 * and sizes the brush from camera distance. Depending on the Export toggles, it paints, deforms,
 * moves vertices or rotates the object, and a series of early returns decides how far each frame
 * gets. MoveObject and RotateObject turn a one-finger drag into a damped translation or rotation
 * of the hit object, or of its parent when it has one.
 */
using UnityEngine;

public partial class PaintVertices : MonoBehaviour {

    public virtual void Update () {

        // The brush goes on layer 8, and `layerMask` below (256 = 1 << 8, inverted) excludes that
        // layer, so the rays cast here never hit the brush itself.
        PPtransform.gameObject.layer = 8;

        if (ignoringRaycast)
            return;


        var HandleScriptedit = gameObject.GetComponent<Export>();
        // Fields such as `radius`, `pull` and `opacity` are refreshed from the Export sliders
        // every frame, before any early return, so other methods of the class see current values.
        radius = HandleScriptedit.hSliderValue;

        var HandleScriptMove = gameObject.GetComponent<Export>();
        float move = HandleScriptMove.hSliderMove;

        var HandleScriptRot = gameObject.GetComponent<Export>();
        float rot = HandleScriptRot.hSliderRotate;

        var HandleScriptScale = gameObject.GetComponent<Export>();
        float scale = HandleScriptScale.hSliderScale;

        var HandleScriptPull = gameObject.GetComponent<Export>();
        pull = HandleScriptPull.hSliderPull;

        var HandleScriptOpacity = gameObject.GetComponent<Export>();
        opacity = HandleScriptOpacity.hSliderOpacity;


        float howmanyFaces = ((512.0f / brushSize.width) *512);
        int howmanyBricks = (brushSize.width / brushSize.height);

            // The brush is tinted green and then its alpha is set to 0.5, so it is drawn as a
            // half-transparent green marker.
            PPtransform.renderer.material.color = Color.green;
            Vector3 normal = Vector3.zero;
            Vector3 pointDown = Vector3.zero;
            Vector2 localHitPos = new Vector2 (0.0f, 0.0f);
            Vector3 hitVert = Vector3.zero;
            Vector3 screenPos = Vector3.zero;

            Color c = PPtransform.renderer.material.color;
        
            c.a = 0.5f;

            PPtransform.renderer.material.color = c;

        // While the export window is open, nothing past this point runs: the brush is not moved
        // and nothing is painted or edited.
        if( gameObject.GetComponent<Export>().doWindowExport)
            return;

        int layerMask = 256;
        layerMask = ~layerMask;

        int layerMask2 = 512;
        layerMask2 = ~layerMask2;

        // The first matching branch wins. Texture mode with `polyon` set shows the joystick. Fine
        // mode and scale mode also set `polyon` and show the joystick, and only fine mode shows
        // the Apply button. The file window only sets `polyon`. Any other state hides both
        // controls and clears `polyon`.
        if( gameObject.GetComponent<Export>().polyon && gameObject.GetComponent<Export>().toggleTexture )
            moveJoystick.gui.enabled = true;
        else if( gameObject.GetComponent<Export>().toggleFine ) {
            gameObject.GetComponent<Export>().polyon = true;
            moveJoystick.gui.enabled = true;
            ApplyButton.gui.enabled = true;
        }
        else if( gameObject.GetComponent<Export>().toggleScale ) {
            gameObject.GetComponent<Export>().polyon = true;
            moveJoystick.gui.enabled = true;
        }
        else if( gameObject.GetComponent<Export>().doWindowFile ) 
            gameObject.GetComponent<Export>().polyon = true;
        else  {
            moveJoystick.gui.enabled = false;
            ApplyButton.gui.enabled = false;
            gameObject.GetComponent<Export>().polyon = false;
        }

        // Each touch overwrites `Istouch`, so it ends up reflecting only the last touch in the
        // list. With no touches it keeps its value from the previous frame.
        for (var i = 0; i < Input.touchCount; ++i) {
                    touch = Input.touches[i];
           
            if(moveJoystick.gui.HitTest(touch.position))
                Istouch = true;

            else if(ApplyButton.gui.HitTest(touch.position))
                Istouch = true;
            else
                Istouch = false;
        }

        // In fine mode the joystick nudges the brush by 1% of its deflection per frame. For
        // example, a joystick x of 0.5 moves it 0.005 units right each frame.
        if( gameObject.GetComponent<Export>().toggleFine )
        {
            Vector3 t = PPtransform.position;
            t.x = PPtransform.position.x + (moveJoystick.position.x * 0.01f);
            PPtransform.position = t;

            Vector3 t2 = PPtransform.position;
            t2.y = PPtransform.position.y + (moveJoystick.position.y * 0.01f);
            PPtransform.position = t2;
        }


        else
        {
               // Otherwise the brush follows the mouse, at the plane's screen depth minus
               // `zDistance`. If no plane is set, `screenPoint2` keeps its last value.
               if(plane)
               screenPoint2 =  Camera.main.WorldToScreenPoint (plane.transform.position);
                PPtransform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y, screenPoint2.z -zDistance));
                if(plane)
                PPtransform.LookAt( plane.transform.position);
        }

        // `zDistance` is set after the brush has been placed, so a change takes effect on the next
        // frame. A value of 0 also enables the side-ray fallback used when the mouse ray misses.
        if( gameObject.GetComponent<Export>().toggleView )
            zDistance = 0;
        else
            zDistance = 1;





        // The mirror brush is created on demand as a copy of the brush and placed at the
        // horizontally mirrored screen point. On a 1080-wide screen, a mouse x of 200 gives 880.
        if(symmetry) {
            if(!PPtransformSym)
                PPtransformSym = (Transform)Instantiate(PPtransform);


            PPtransformSym.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width - Input.mousePosition.x, Input.mousePosition.y, screenPoint2.z -zDistance));
            if(plane)
            PPtransformSym.LookAt( plane.transform.position);
            PPtransformSym.localScale= PPtransform.localScale;

        }

        // Turning symmetry off destroys the mirror brush, so the check on `PPtransformSym` below
        // is false again.
        if(!symmetry)
            if(PPtransformSym)
                Destroy(PPtransformSym.gameObject);

        // The settings window stops the frame after both brushes are placed, before any painting
        // or editing.
        if( gameObject.GetComponent<Export>().doWindowSettings )
            return;

        if(symmetry) {
            // This mirrored screen point is what the symmetric texture and colour painting calls
            // use later.
            screenPos = new Vector3(Screen.width - Input.mousePosition.x, Input.mousePosition.y , Input.mousePosition.z);
        }




        // In paint mode, a plane with no texture gets its own instantiated copy of
        // `newbackgroundsize2`, and Export.objtexture is kept pointing at the plane's current
        // texture.
        if( gameObject.GetComponent<Export>().doWindowPaint ) {
            if(plane.renderer.material.mainTexture == null)
                plane.renderer.material.mainTexture = (Texture2D)Instantiate(newbackgroundsize2);

            if(gameObject.GetComponent<Export>().objtexture != plane.renderer.material.mainTexture )
                gameObject.GetComponent<Export>().objtexture = (Texture2D) plane.renderer.material.mainTexture;

        }


        // Colour picking and texture painting run here, before the mode checks below that return
        // early.
        if( gameObject.GetComponent<Export>().togglePickColor )
            PaintontexturePickColor();

        if( gameObject.GetComponent<Export>().toggleTexture )
            Paintontexture();


        // These modes handle their own input elsewhere, so surface raycasting and mesh editing are
        // skipped.
        if( gameObject.GetComponent<Export>().toggleObj )
            return;

        if( gameObject.GetComponent<Export>().toggleObj2 )
            return;

        if( gameObject.GetComponent<Export>().toggleTexturepaint2 )
            return;

        if( gameObject.GetComponent<Export>().togglePolypainting )
            return;

        if( gameObject.GetComponent<Export>().toggleDrag )
            return;


        // These directions are in this object's local space. The left, right, up and down ones
        // serve as fallback ray directions when the screen ray misses.
        Vector3 forward = transform.TransformDirection(new Vector3(0, 0, 1));

        Vector3 right = transform.TransformDirection(new Vector3(1, 0, 0));
        Vector3 left = transform.TransformDirection(new Vector3(-1, 0, 0));

        Vector3 up = transform.TransformDirection(new Vector3(0, 1, 0));
        Vector3 down = transform.TransformDirection(new Vector3(0, -1, 0));

        Vector3 upright = transform.TransformDirection(new Vector3(1, 1, 0));
        Vector3 upleft = transform.TransformDirection(new Vector3(-1, 1, 0));

        Vector3 downright = transform.TransformDirection(new Vector3(1, -1, 0));
        Vector3 downleft = transform.TransformDirection(new Vector3(-1, -1, 0));

        Vector3 forwardFwd = transform.TransformDirection(Vector3.forward);

        Ray ray = Camera.main.ScreenPointToRay (new Vector3 (Input.mousePosition.x,Input.mousePosition.y,Input.mousePosition.z));
        Ray raySym = new Ray();

        // `raySym` is only aimed when a mirror brush exists, and it uses the same mirrored x as
        // the mirror brush.
        if(PPtransformSym)
        raySym = Camera.main.ScreenPointToRay (new Vector3 (Screen.width - Input.mousePosition.x,Input.mousePosition.y,Input.mousePosition.z));

        RaycastHit hitSym = new RaycastHit();


        // If the mirrored screen ray misses, rays are cast left, right, up and down from the
        // mirror brush. If all four miss, the whole frame ends here.
        if(symmetry && !Physics.Raycast (raySym, out hitSym, Mathf.Infinity,layerMask))
        {
            if(Physics.Raycast (PPtransformSym.position, left, out hitSym, Mathf.Infinity, layerMask))
                print ("hit2");
            else if(Physics.Raycast (PPtransformSym.position, right, out hitSym, Mathf.Infinity, layerMask))
                print ("hit2");
            else if(Physics.Raycast (PPtransformSym.position, up, out hitSym, Mathf.Infinity, layerMask))
                print ("hit2");
            else if(Physics.Raycast (PPtransformSym.position, down, out hitSym, Mathf.Infinity, layerMask))
                print ("hit2");
            else return;
        }
        if(symmetry)
        {
            // The mirror brush moves to the hit point and is pushed along z by `radius`, away from
            // z = 0. With radius 0.3, a hit at z -2 gives -2.3 and a hit at z 1 gives 1.3. The
            // branch is chosen by the hit's z, because the position was just set to the hit point.
            PPtransformSym.position = hitSym.point;
            if(PPtransformSym.position.z < 0 )
            {
                float t = hitSym.point.z - radius;
                Vector3 t2 = PPtransformSym.position;
                t2.z = t;
                PPtransformSym.position = t2;
            }
            else
            {
                float t = hitSym.point.z + radius;
                Vector3 t2 = PPtransformSym.position;
                t2.z = t;
                PPtransformSym.position = t2;
            }
            // The brush faces along the surface normal.
            PPtransformSym.rotation = Quaternion.LookRotation (hitSym.normal);
        }

        // While a finger is on the joystick or the Apply button, the ray is cast forward from the
        // brush instead of from the mouse.
        if(Istouch)
            if(!Physics.Raycast (PPtransform.position, forward, out hit, Mathf.Infinity, layerMask))
                return;
        // The side-ray fallback is used only when `zDistance` is 0. Otherwise a missed mouse ray
        // ends the frame.
        if(!Istouch)
            if (!Physics.Raycast (ray, out hit, Mathf.Infinity,layerMask)){
                if(zDistance == 0) {
                    if(Physics.Raycast (PPtransform.position, left, out hit, Mathf.Infinity, layerMask))
                        print ("hit yea");
                    else if(Physics.Raycast (PPtransform.position, right, out hit, Mathf.Infinity, layerMask))
                        print ("hit yea");
                    else if(Physics.Raycast (PPtransform.position, up, out hit, Mathf.Infinity, layerMask))
                        print ("hit yea");
                    else if(Physics.Raycast (PPtransform.position, down, out hit, Mathf.Infinity, layerMask))
                        print ("hit yea");
                    else return;
                }
                else return;
            }



                if( !hit.transform.gameObject )
                    return;

                pointDown = hit.point;
                hitVert = hit.point;
                normal = hit.normal;


                // The first object hit becomes the plane, unless it is named GameDrawManager.
                if( !plane && hit.transform.gameObject.name != "GameDrawManager" )
                    plane = hit.transform.gameObject;

                // When the hit is neither a handle nor the current plane, and create/combine mode
                // is off: with the gizmo on, the old plane is reset to white and the new one,
                // unless the object lock is on, is tinted red. With the gizmo off, the old plane
                // is whitened. `mesh1` records the hit object's parent, or the object itself when
                // it has no parent.
                if (hit.transform.tag != "handle" && hit.transform.gameObject != plane) {

                    if(!gameObject.GetComponent<Export>().toggleCreateCombine) {
                        if( gameObject.GetComponent<Export>().toggleGizmo ) {
                            plane.renderer.material.color = Color.white;

                            if ( !gameObject.GetComponent<Export>().toggleObjLock )
                                plane = hit.transform.gameObject;

                            plane.renderer.material.color = Color.red;
                        }
                        else
                            plane.renderer.material.color = Color.white;

                        if ( !gameObject.GetComponent<Export>().toggleObjLock && hit.transform.gameObject.name != "GameDrawManager" )
                            plane = hit.transform.gameObject;
                    }


                    if(hit.transform.gameObject.name != "GameDrawManager")
                        if( hit.transform.parent )
                            gameObject.GetComponent<Export>().mesh1 = hit.transform.parent.gameObject;
                        else    
                            gameObject.GetComponent<Export>().mesh1 = hit.transform.gameObject;
                }

                // Any object hit that is not tagged build or handle is moved to layer 9 and tagged
                // Target. Objects already on layer 9 are left alone.
                if(hit.transform.gameObject.layer != 9 && hit.transform.tag != "build" && hit.transform.tag != "handle") {
                    hit.transform.gameObject.layer = 9;
                    hit.transform.tag = "Target";
                }


                // In paint mode, hitting an object tagged build shows the rebuild notice, and any
                // other hit hides it.
                if( gameObject.GetComponent<Export>().doWindowPaint )
                    if(hit.transform.tag == "build") {
                        loadingText.active = true;
                        loadingText.guiText.text = "Must Rebuild Object";
                    }
                    else
                        loadingText.active = false;

                // The brush scales with camera distance and with the square of the radius, and the
                // pull strength scales with distance, pull and radius. For example, distance 10,
                // radius 0.5 and pull 0.2 give newsize 2.5 and newpull 1.0.
                cameradist = (this.transform.position - plane.transform.position).magnitude;


                float newsize = cameradist * radius * radius;
                float newpull = cameradist * pull * radius;

                PPtransform.localScale = new Vector3( newsize,newsize, newsize);

                // Both branches end with the brush at the hit's x and y, offset along z by
                // `radius`, and facing the normal. The z sign test reads the brush's z from before
                // this step, not the hit's z.
                if( !gameObject.GetComponent<Export>().toggleFine )
                {
                    Vector3 t = PPtransform.position;
                    t.x = pointDown.x;
                    PPtransform.position = t;

                    Vector3 t2 = PPtransform.position;
                    t2.y = pointDown.y;
                    PPtransform.position = t2;

                    if(PPtransform.position.z < 0 )
                    {
                        float t3 = pointDown.z - radius;
                        Vector3 t4 = PPtransform.position;
                        t4.z = t3;
                        PPtransform.position = t4;
                    }
                    else
                    {
                        float t3 = pointDown.z + radius;
                        Vector3 t4 = PPtransform.position;
                        t4.z = t3;
                        PPtransform.position = t4;
                    }
                    PPtransform.rotation = Quaternion.LookRotation (normal);
                }
                else
                {
                    PPtransform.rotation = Quaternion.LookRotation (normal);
                    Vector3 t = PPtransform.position;
                    t.x = pointDown.x;
                    PPtransform.position = t;

                    Vector3 t2 = PPtransform.position;
                    t2.y = pointDown.y;
                    PPtransform.position = t2;

                    if(PPtransform.position.z < 0 )
                    {
                        float t3 = pointDown.z - radius;
                        Vector3 t4 = PPtransform.position;
                        t4.z = t3;
                        PPtransform.position = t4;
                    }
                    else
                    {
                        float t3 = pointDown.z + radius;
                        Vector3 t4 = PPtransform.position;
                        t4.z = t3;
                        PPtransform.position = t4;
                    }
                }


                // Fine mode forces Export.toggleSymmetry off and disables the zoom component, and
                // any other mode re-enables zoom.
                if( gameObject.GetComponent<Export>().toggleFine ) {
                    gameObject.GetComponent<Export>().toggleSymmetry = false;
                    gameObject.GetComponent<zoom>().enabled = false;
                }
                else
                    gameObject.GetComponent<zoom>().enabled = true;


                MeshFilter filter  = hit.collider.GetComponent<MeshFilter>();

                MeshFilter filter2  = null;

                if(hitSym.collider)
                    filter2  = hitSym.collider.GetComponent<MeshFilter>();

                // This is the hit in the mesh's local space. The mirrored copy flips x, so (0.4,
                // 1, 0.2) becomes (-0.4, 1, 0.2) and is used when both hits land on the same mesh.
                Vector3 localHitPos2 = filter.transform.InverseTransformPoint(hit.point);
                Vector3 localHitPos2sym = new Vector3(-localHitPos2.x,localHitPos2.y,localHitPos2.z);
                // Vertex-grab mode stops here, after the brush has been placed and sized.
                if( gameObject.GetComponent<Export>().toggleVertGrab )
                    return;

                // While the button is up, `startpos` and `endpos` both track the hovered point.
                if(!Input.GetMouseButton(0)) {
                    startpos = endpos = localHitPos2;
                }    

                // Edits need the left mouse button held in normal mode, and an Apply tap count of
                // exactly 1 in fine mode.
                if(gameObject.GetComponent<Export>().toggleFine==false)
                    if(!Input.GetMouseButton(0))
                        return;

                if(gameObject.GetComponent<Export>().toggleFine==true)
                    if(ApplyButton.tapCount != 1)
                        return;


                if (filter)
                {

                    if(filter != unappliedMesh)
                        unappliedMesh = filter;



                    // On Android, editing stops when more than two touches are down in fine mode,
                    // or more than one in any other mode.
                    if(Application.platform == RuntimePlatform.Android) {
                        if(gameObject.GetComponent<Export>().toggleFine==true)
                            if(Input.touchCount >2)
                                return;

                        if(gameObject.GetComponent<Export>().toggleFine==false)
                            if(Input.touchCount >1)
                                return;
                    }

                    // From here on `normal` no longer holds a normal. It holds the mirror hit in
                    // the second mesh's local space and is passed as a position to DeformMesh and
                    // MoveVerts.
                    if (filter2)
                        normal = filter2.transform.InverseTransformPoint(hitSym.point);

                    // Both the hit object's group and the mirror hit's group back up their meshes
                    // before the deform.
                    if(gameObject.GetComponent<Export>().togglePullPush || gameObject.GetComponent<Export>().toggleErase){
                        // Every sibling under the object's parent, or a parentless object itself,
                        // backs up its mesh before the deform so the change can be reverted.
                        if(!plane.transform.parent) plane.GetComponent<statusholder>().backupmesh(); else
                        for(int q = 0; q < plane.transform.parent.gameObject.transform.childCount;q++)
                            plane.transform.parent.gameObject.transform.GetChild(q).gameObject.GetComponent<statusholder>().backupmesh();

                        if(symmetry && filter2 && hitSym.transform.gameObject)
                        {
                            for(int q = 0; q < hitSym.transform.parent.gameObject.transform.childCount;q++)
                                hitSym.transform.parent.gameObject.transform.GetChild(q).gameObject.GetComponent<statusholder>().backupmesh();

                        }


                        // AddLayer is started only for meshes under 3000 vertices, and at most
                        // once every 10 seconds, as tracked by `FixedTime`.
                        if( filter.mesh.vertexCount < 3000)
                            if(Time.time > FixedTime)
                        {
                            StartCoroutine(AddLayer());
                            FixedTime = Time.time + 10;
                        }

                        endpos = filter.transform.InverseTransformPoint(hit.point);
                        // The strength is scaled by frame time, so the deform rate does not depend
                        // on frame rate. For example, newpull 1.0 at 60 fps gives about 0.0167 per
                        // frame.
                        DeformMesh(filter.mesh, localHitPos2, newpull * Time.deltaTime, newsize, hit.triangleIndex);
                        startpos = filter.transform.InverseTransformPoint(hit.point);

                        // When both hits are on one mesh, the mirrored local point deforms that
                        // same mesh. Otherwise the second mesh is deformed at its own local hit.
                        if (symmetry) {
                            if(filter == filter2)
                                DeformMesh(filter.mesh, localHitPos2sym, newpull * Time.deltaTime, newsize, hit.triangleIndex);
                            else if(filter2)
                                DeformMesh(filter2.mesh, normal, newpull * Time.deltaTime, newsize, hit.triangleIndex);
                        }
                        autosubdivide();
                    }
                    // Texture and colour painting take screen positions, and use the mirrored
                    // screen point for the symmetric stroke.
                    if(gameObject.GetComponent<Export>().toggleTexturepaintsrc) {
                        Paintontextureonly(Input.mousePosition);
                        if(symmetry)
                            Paintontextureonly(screenPos);
                    }


                    if(gameObject.GetComponent<Export>().toggleColorpaintsrc) {
                        PaintontextureColoronly(Input.mousePosition);
                        if(symmetry)
                            PaintontextureColoronly(screenPos); }


                    if( gameObject.GetComponent<Export>().toggleMoveV )
                    {
                        if(!plane.transform.parent) plane.GetComponent<statusholder>().backupmesh(); else
                        for(int q = 0; q < plane.transform.parent.gameObject.transform.childCount;q++)
                            plane.transform.parent.gameObject.transform.GetChild(q).gameObject.GetComponent<statusholder>().backupmesh();
                        if(symmetry && filter2 && hitSym.transform.gameObject)
                        {
                            for(int q = 0; q < hitSym.transform.parent.gameObject.transform.childCount;q++)
                                hitSym.transform.parent.gameObject.transform.GetChild(q).gameObject.GetComponent<statusholder>().backupmesh();
                        }

                        // The mesh, its local centre, strength and radius are stored in fields.
                        // When Export.locked is true, `holmeshpos` keeps its earlier value, so the
                        // drag stays anchored to where it started.
                        holdmesh = filter.mesh;
                        if(gameObject.GetComponent<Export>().locked == false)
                            holmeshpos = localHitPos2;
                        if( filter.mesh.vertexCount < 3000 )
                            if(Time.time > FixedTime) {
                            StartCoroutine(AddLayer());
                            FixedTime = Time.time +10;
                        }
                        // When both hits land on one mesh, the mirror brush is scaled to zero,
                        // hiding it while that mesh's mirrored point is moved.
                        if(filter == filter2){
                            holmeshpos2 = localHitPos2sym;
                            PPtransformSym.localScale = new Vector3(0,0,0);
                        }else if(filter2)
                            holmeshpos2 = normal;

                        holdmeshpower = newpull * Time.deltaTime;
                        holdmeshradius = newsize;
                        MoveVerts(holdmesh, holmeshpos,holdmeshpower,holdmeshradius,false);
                        if(symmetry == true)
                            MoveVerts(filter2 && filter2 != filter ? filter2.mesh : holdmesh,holmeshpos2,holdmeshpower,holdmeshradius,true);
                    }

                    // Move and rotate modes back up the object's position first. Only rotate mode
                    // applies a change here, through RotateObject on the hit mesh's transform.
                    if( gameObject.GetComponent<Export>().toggleMove )
                        plane.GetComponent<statusholder>().backupposition();

                    if( gameObject.GetComponent<Export>().toggleRotate ) {
                        plane.GetComponent<statusholder>().backupposition();
                        RotateSlowdown = filter.transform;
                        RotateObject(RotateSlowdown); }
                }
     
    }

    /// <summary>
    /// Translates `hit`, or its parent when it has one, in local space. With no touches, the
    /// velocity eases to zero through SmoothDamp. With one touch, Began and Stationary zero it and
    /// Moved sets it to the drag delta over 100, with z as the sum of x and y. A delta of (20, -10)
    /// gives (0.2, -0.1, 0.1), which the move slider then scales. With two or more touches the last
    /// velocity is kept. Axes that are toggled off are zeroed first. The `xVelocity`, `yVelocity`
    /// and `zVelocity` damping fields are shared with RotateObject.
    /// </summary>
    public virtual void MoveObject (Transform hit) {


        if(Input.touchCount <1){
            MoveVelocity.x = Mathf.SmoothDamp( MoveVelocity.x, 0, ref xVelocity, Time.deltaTime * 5 );
            MoveVelocity.y = Mathf.SmoothDamp( MoveVelocity.y, 0, ref yVelocity, Time.deltaTime * 5 );
            MoveVelocity.z = Mathf.SmoothDamp( MoveVelocity.z, 0, ref zVelocity, Time.deltaTime * 5 );
        }

        if (Input.touchCount == 1) {
                    touch = Input.touches[0];
            if( touch.phase == TouchPhase.Began ) {
                MoveVelocity.x = 0;
                MoveVelocity.y = 0;
                MoveVelocity.z = 0;
            }
            else if( touch.phase == TouchPhase.Canceled ) {}

            else if( touch.phase == TouchPhase.Moved ) {
                MoveVelocity.x = touch.deltaPosition.x/100;
                MoveVelocity.y = touch.deltaPosition.y/100;
                MoveVelocity.z = (touch.deltaPosition.x/100) + (touch.deltaPosition.y/100);
                // While no axis is chosen, each Moved frame starts another SelectAxis coroutine.
                if( gameObject.GetComponent<Export>().noaxisselected )
                    StartCoroutine(SelectAxis());
            }
            else if( touch.phase == TouchPhase.Stationary ) {
                MoveVelocity.x = 0;
                MoveVelocity.y = 0;
                MoveVelocity.z = 0;
            }

        }



        if(gameObject.GetComponent<Export>().toggleX == false)
            MoveVelocity.x = 0;
        if(gameObject.GetComponent<Export>().toggleY == false)
            MoveVelocity.y = 0;
        if(gameObject.GetComponent<Export>().toggleZ == false)
            MoveVelocity.z = 0;

        Vector3 step = MoveVelocity * gameObject.GetComponent<Export>().hSliderMove;

        if( hit.parent )
            hit.parent.Translate(step.x, step.y, step.z);
        else    
            hit.Translate(step.x, step.y, step.z);



    }

    /// <summary>
    /// Rotates `hit`, or its parent when it has one, by Euler degrees in local space. The velocity
    /// follows the same touch rules as MoveObject, but takes the raw drag delta and damps with
    /// twice the smoothing time. A delta of (5, 3) gives (5, 3, 8), and a rotate slider of 0.5
    /// turns that into (2.5, 1.5, 4) degrees this frame. Pressing K sets the z velocity to 30
    /// before the axis toggles are applied.
    /// </summary>
    public virtual void RotateObject (Transform hit) {
        // The scroll wheel adjusts `zDistance` here, but Update sets it back to 0 or 1 on every
        // frame.
        zDistance += Input.GetAxis("Mouse ScrollWheel") * 1;

        if(Input.touchCount <1){
            RotateVelocity.x = Mathf.SmoothDamp( RotateVelocity.x, 0, ref xVelocity, Time.deltaTime * 10 );
            RotateVelocity.y = Mathf.SmoothDamp( RotateVelocity.y, 0, ref yVelocity, Time.deltaTime * 10 );
            RotateVelocity.z = Mathf.SmoothDamp( RotateVelocity.z, 0, ref zVelocity, Time.deltaTime * 10 );}

        if (Input.touchCount == 1) {
                    touch = Input.touches[0];
            if( touch.phase == TouchPhase.Began ) {
                RotateVelocity.x = 0;
                RotateVelocity.y = 0;
                RotateVelocity.z = 0;
            }
            else if( touch.phase == TouchPhase.Canceled ) {}
            else if( touch.phase == TouchPhase.Moved ) {
                RotateVelocity.x = touch.deltaPosition.x;
                RotateVelocity.y = touch.deltaPosition.y;
                RotateVelocity.z = touch.deltaPosition.y + touch.deltaPosition.x;
                if( gameObject.GetComponent<Export>().noaxisselected )
                    StartCoroutine(SelectAxis());
            }
            else if( touch.phase == TouchPhase.Stationary ) {
                RotateVelocity.x = 0;
                RotateVelocity.y = 0;
                RotateVelocity.z = 0;
            }
        }

        if (Input.GetKeyDown (KeyCode.K))
            RotateVelocity.z = 30;
                
        if(gameObject.GetComponent<Export>().toggleX == false)
            RotateVelocity.x = 0;
        if(gameObject.GetComponent<Export>().toggleY == false){
            RotateVelocity.y = 0;}
        if(gameObject.GetComponent<Export>().toggleZ == false)
            RotateVelocity.z = 0;

        Mathf.Clamp( RotateVelocity.x , 0 , 90);
        Mathf.Clamp( RotateVelocity.y , 0 , 90);
        Mathf.Clamp( RotateVelocity.z , 0 , 90);

        Vector3 step = RotateVelocity * gameObject.GetComponent<Export>().hSliderRotate;

        if( hit.parent )
            hit.parent.Rotate (step.x , step.y  , step.z );
        else
            hit.Rotate (step.x , step.y  , step.z );
    }


}
