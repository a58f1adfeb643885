/*
 * Draws a help panel of rows, each pairing an icon or key name with a short description of what it
 * does, in a form that matches a GUI.Window callback. A Close button sits above a full-screen
 * scroll view. Clicking it flips doWindowInstruct and writes false to
 * PaintVertices.ignoringRaycast, and the next statement writes true to that flag on every call.
 * Inside the scroll view, a general page is drawn when scrollPosition2.x lies in [0,
 * Screen.width). Further pages are drawn for each of doWindowVertices, doWindowTriangles,
 * doWindowPaint, doWindowBuild and doWindowMoveRotateScale that is true. Every position is given
 * in design units and scaled by Screen.width over Screenwidthsize or Screen.height over
 * Screenheightsize.
 */
using UnityEngine;

public partial class Export : MonoBehaviour {
    /// <summary>
    /// The order of draws matters here. The Close button is placed before BeginScrollView, so it
    /// stays fixed in window coordinates. Everything between BeginScrollView and EndScrollView is
    /// placed in the scrolled content space and moves with the scroll offset.
    /// </summary>
    public virtual void DoWindowInstructions(int windowID)
    {
 // The x is Screen.width/2 with integer halving, so a 1281-pixel screen gives 640. The y of 230
 // and width of 80 are design units, scaled like the labels. GUI.Button returns true only on the
 // event in which a click is released over it, so the body runs once per click, not every frame.
 if (GUI.Button (new Rect (Screen.width * 0 + Screen.width / 2, Screen.height * 230 / Screenheightsize, Screen.width * 80 / Screenwidthsize, Screen.height * 20 / Screenheightsize), "Close")) 
                    {
                            // Negating rather than assigning false means each click flips the
                            // flag, whatever value it held when the window was drawn.
                            doWindowInstruct = !doWindowInstruct;
                            // GetComponent searches this same GameObject. If no PaintVertices is
                            // attached, it returns null and this field write throws a
                            // NullReferenceException.
                            gameObject.GetComponent<PaintVertices>().ignoringRaycast = false;
                    }
                    // This sits after the button check, so it runs on every call whether or not
                    // Close was clicked. It looks up PaintVertices again each time instead of
                    // caching it.
                    gameObject.GetComponent<PaintVertices>().ignoringRaycast = true;
        // The view rect covers the whole screen from the window origin, and the content rect is
        // 400 by 460 design units. A scroll bar appears on an axis only when the scaled content is
        // larger than the view. For example, with Screen.height 640 and Screenheightsize 320, the
        // content is 640*460/320 = 920 pixels tall and scrolls vertically. The returned offset
        // must be stored back into scrollPosition, because immediate-mode GUI keeps no scroll
        // state between frames.
        scrollPosition = GUI.BeginScrollView (new Rect (0, 0, Screen.width, Screen.height), scrollPosition, new Rect (0, 0, Screen.width * 400 / Screenwidthsize, Screen.height * 460 / Screenheightsize));
            
            // With Screen.width*0 equal to 0 and Screen.width*1 equal to Screen.width, the negated
            // test holds only when 0 <= scrollPosition2.x < Screen.width. The test reads
            // scrollPosition2, a field this method never assigns, not the scrollPosition returned
            // above.
            if(!(scrollPosition2.x < Screen.width*0  || scrollPosition2.x >= Screen.width*1 )){
                // Each rect uses Screen.width*N/Screenwidthsize and
                // Screen.height*N/Screenheightsize, which is left-associative, so the multiply
                // happens before the divide. That keeps precision when the operands are integers.
                // With Screen.width 1280 and Screenwidthsize 400, the name column's x of 10
                // becomes 32 pixels and its width of 100 becomes 320. The Screen.width*0 term adds
                // nothing.
                GUI.Label(new Rect(Screen.width*0 + Screen.width*10/Screenwidthsize, Screen.height*20/Screenheightsize, Screen.width*100/Screenwidthsize,Screen.height*20/Screenheightsize), "Back Key ");
                // The description column starts at 110 design units, exactly where the 100-unit
                // name column ends, and is 200 units wide. Each row therefore spans 10 to 310
                // units across. Rows are 20 units tall and step down by 20 from y 20.
                GUI.Label(new Rect(Screen.width*0 + Screen.width*110/Screenwidthsize, Screen.height*20/Screenheightsize, Screen.width*200/Screenwidthsize,Screen.height*20/Screenheightsize), "Exit the Program");
                GUI.Label(new Rect(Screen.width*0 + Screen.width*10/Screenwidthsize, Screen.height*40/Screenheightsize, Screen.width*100/Screenwidthsize,Screen.height*20/Screenheightsize), "Menu Key ");
                GUI.Label(new Rect(Screen.width*0 + Screen.width*110/Screenwidthsize, Screen.height*40/Screenheightsize, Screen.width*200/Screenwidthsize,Screen.height*20/Screenheightsize), "Toggle Show/Hide GUI");
                GUI.Label(new Rect(Screen.width*0 + Screen.width*10/Screenwidthsize, Screen.height*60/Screenheightsize, Screen.width*100/Screenwidthsize,Screen.height*20/Screenheightsize), "Zoom/Pan ");
                GUI.Label(new Rect(Screen.width*0 + Screen.width*110/Screenwidthsize, Screen.height*60/Screenheightsize, Screen.width*200/Screenwidthsize,Screen.height*20/Screenheightsize), "Use two fingers to Zoom and Pan");
                // From this row on, the left column passes fields of this class straight to
                // GUI.Label. Whether text or an image appears there depends on each field's type
                // and current value.
                GUI.Label(new Rect(Screen.width*0 + Screen.width*10/Screenwidthsize, Screen.height*80/Screenheightsize, Screen.width*100/Screenwidthsize,Screen.height*20/Screenheightsize), gizmo);
                GUI.Label(new Rect(Screen.width*0 + Screen.width*110/Screenwidthsize, Screen.height*80/Screenheightsize, Screen.width*200/Screenwidthsize,Screen.height*20/Screenheightsize), "Turn on/off Gizmo");
                GUI.Label(new Rect(Screen.width*0 + Screen.width*10/Screenwidthsize, Screen.height*100/Screenheightsize, Screen.width*100/Screenwidthsize,Screen.height*20/Screenheightsize), allanglesicon);
                GUI.Label(new Rect(Screen.width*0 + Screen.width*110/Screenwidthsize, Screen.height*100/Screenheightsize, Screen.width*200/Screenwidthsize,Screen.height*20/Screenheightsize), "Tracker on Top or All Sides");
                GUI.Label(new Rect(Screen.width*0 + Screen.width*10/Screenwidthsize, Screen.height*120/Screenheightsize, Screen.width*100/Screenwidthsize,Screen.height*20/Screenheightsize), objicon);
                GUI.Label(new Rect(Screen.width*0 + Screen.width*110/Screenwidthsize, Screen.height*120/Screenheightsize, Screen.width*200/Screenwidthsize,Screen.height*20/Screenheightsize), "Object Mode");
                GUI.Label(new Rect(Screen.width*0 + Screen.width*10/Screenwidthsize, Screen.height*140/Screenheightsize, Screen.width*100/Screenwidthsize,Screen.height*20/Screenheightsize), verticon);
                GUI.Label(new Rect(Screen.width*0 + Screen.width*110/Screenwidthsize, Screen.height*140/Screenheightsize, Screen.width*200/Screenwidthsize,Screen.height*20/Screenheightsize), "Vertices Mode");
                GUI.Label(new Rect(Screen.width*0 + Screen.width*10/Screenwidthsize, Screen.height*160/Screenheightsize, Screen.width*100/Screenwidthsize,Screen.height*20/Screenheightsize), Tri);
                GUI.Label(new Rect(Screen.width*0 + Screen.width*110/Screenwidthsize, Screen.height*160/Screenheightsize, Screen.width*200/Screenwidthsize,Screen.height*20/Screenheightsize), "Triangle Mode");
                GUI.Label(new Rect(Screen.width*0 + Screen.width*10/Screenwidthsize, Screen.height*180/Screenheightsize, Screen.width*100/Screenwidthsize,Screen.height*20/Screenheightsize), painticon);
                GUI.Label(new Rect(Screen.width*0 + Screen.width*110/Screenwidthsize, Screen.height*180/Screenheightsize, Screen.width*200/Screenwidthsize,Screen.height*20/Screenheightsize), "Paint Mode");
                GUI.Label(new Rect(Screen.width*0 + Screen.width*10/Screenwidthsize, Screen.height*200/Screenheightsize, Screen.width*100/Screenwidthsize,Screen.height*20/Screenheightsize), buildmode);
                GUI.Label(new Rect(Screen.width*0 + Screen.width*110/Screenwidthsize, Screen.height*200/Screenheightsize, Screen.width*200/Screenwidthsize,Screen.height*20/Screenheightsize), "Build Mode");
                // This is the eleventh and last general row, at y 220, so the page ends at 240
                // design units, well inside the 460-unit content height. The Close button's y of
                // 230 is measured in window space, not in this scrolled space.
                GUI.Label(new Rect(Screen.width*0 + Screen.width*10/Screenwidthsize, Screen.height*220/Screenheightsize, Screen.width*100/Screenwidthsize,Screen.height*20/Screenheightsize), SymmetryIcon);
                GUI.Label(new Rect(Screen.width*0 + Screen.width*110/Screenwidthsize, Screen.height*220/Screenheightsize, Screen.width*200/Screenwidthsize,Screen.height*20/Screenheightsize), "Toggle Symmetry");
            }
                // This block and the four after it are not exclusive with one another or with the
                // general page. Each starts at y 20 and reuses the same row slots, so when more
                // than one condition holds, their labels are drawn on top of each other. The
                // vertex page has seven rows, from y 20 to 140.
                if(doWindowVertices){
                GUI.Label(new Rect(Screen.width*0 + Screen.width*10/Screenwidthsize, Screen.height*20/Screenheightsize, Screen.width*100/Screenwidthsize,Screen.height*20/Screenheightsize), MoveVicon);
                GUI.Label(new Rect(Screen.width*0 + Screen.width*110/Screenwidthsize, Screen.height*20/Screenheightsize, Screen.width*200/Screenwidthsize,Screen.height*20/Screenheightsize), "Move Vertices on XYZ Axis");
                GUI.Label(new Rect(Screen.width*0 + Screen.width*10/Screenwidthsize, Screen.height*40/Screenheightsize, Screen.width*100/Screenwidthsize,Screen.height*20/Screenheightsize), VertGrabicon);
                GUI.Label(new Rect(Screen.width*0 + Screen.width*110/Screenwidthsize, Screen.height*40/Screenheightsize, Screen.width*200/Screenwidthsize,Screen.height*20/Screenheightsize), "Grap and Move Vertices");
                GUI.Label(new Rect(Screen.width*0 + Screen.width*10/Screenwidthsize, Screen.height*60/Screenheightsize, Screen.width*100/Screenwidthsize,Screen.height*20/Screenheightsize), PushPullicon);
                GUI.Label(new Rect(Screen.width*0 + Screen.width*110/Screenwidthsize, Screen.height*60/Screenheightsize, Screen.width*200/Screenwidthsize,Screen.height*20/Screenheightsize), "Push or Pull Vertices");
                GUI.Label(new Rect(Screen.width*0 + Screen.width*10/Screenwidthsize, Screen.height*80/Screenheightsize, Screen.width*100/Screenwidthsize,Screen.height*20/Screenheightsize), settingsVicon);
                GUI.Label(new Rect(Screen.width*0 + Screen.width*110/Screenwidthsize, Screen.height*80/Screenheightsize, Screen.width*200/Screenwidthsize,Screen.height*20/Screenheightsize), "Change Size and Strength");
                GUI.Label(new Rect(Screen.width*0 + Screen.width*10/Screenwidthsize, Screen.height*100/Screenheightsize, Screen.width*100/Screenwidthsize,Screen.height*20/Screenheightsize), addlayericon);
                GUI.Label(new Rect(Screen.width*0 + Screen.width*110/Screenwidthsize, Screen.height*100/Screenheightsize, Screen.width*200/Screenwidthsize,Screen.height*20/Screenheightsize), "Add New Layer");
                GUI.Label(new Rect(Screen.width*0 + Screen.width*10/Screenwidthsize, Screen.height*120/Screenheightsize, Screen.width*100/Screenwidthsize,Screen.height*20/Screenheightsize), lockpos);
                GUI.Label(new Rect(Screen.width*0 + Screen.width*110/Screenwidthsize, Screen.height*120/Screenheightsize, Screen.width*200/Screenwidthsize,Screen.height*20/Screenheightsize), "Lock Postion");
                GUI.Label(new Rect(Screen.width*0 + Screen.width*10/Screenwidthsize, Screen.height*140/Screenheightsize, Screen.width*100/Screenwidthsize,Screen.height*20/Screenheightsize), lockcubeicon);
                GUI.Label(new Rect(Screen.width*0 + Screen.width*110/Screenwidthsize, Screen.height*140/Screenheightsize, Screen.width*200/Screenwidthsize,Screen.height*20/Screenheightsize), "Object Lock");
            }
                // The triangle page has nine rows, from y 20 to 200.
                if(doWindowTriangles){
                GUI.Label(new Rect(Screen.width*0 + Screen.width*10/Screenwidthsize, Screen.height*20/Screenheightsize, Screen.width*100/Screenwidthsize,Screen.height*20/Screenheightsize), Tplus);
                GUI.Label(new Rect(Screen.width*0 + Screen.width*110/Screenwidthsize, Screen.height*20/Screenheightsize, Screen.width*200/Screenwidthsize,Screen.height*20/Screenheightsize), "Select Triangles");
                GUI.Label(new Rect(Screen.width*0 + Screen.width*10/Screenwidthsize, Screen.height*40/Screenheightsize, Screen.width*100/Screenwidthsize,Screen.height*20/Screenheightsize), selecticon);
                GUI.Label(new Rect(Screen.width*0 + Screen.width*110/Screenwidthsize, Screen.height*40/Screenheightsize, Screen.width*200/Screenwidthsize,Screen.height*20/Screenheightsize), "Selection Box");
                GUI.Label(new Rect(Screen.width*0 + Screen.width*10/Screenwidthsize, Screen.height*60/Screenheightsize, Screen.width*100/Screenwidthsize,Screen.height*20/Screenheightsize), Tmin);
                GUI.Label(new Rect(Screen.width*0 + Screen.width*110/Screenwidthsize, Screen.height*60/Screenheightsize, Screen.width*200/Screenwidthsize,Screen.height*20/Screenheightsize), "Deselect Triangles");
                GUI.Label(new Rect(Screen.width*0 + Screen.width*10/Screenwidthsize, Screen.height*80/Screenheightsize, Screen.width*100/Screenwidthsize,Screen.height*20/Screenheightsize), Tmove);
                GUI.Label(new Rect(Screen.width*0 + Screen.width*110/Screenwidthsize, Screen.height*80/Screenheightsize, Screen.width*200/Screenwidthsize,Screen.height*20/Screenheightsize), "Move Triangles");
                GUI.Label(new Rect(Screen.width*0 + Screen.width*10/Screenwidthsize, Screen.height*100/Screenheightsize, Screen.width*100/Screenwidthsize,Screen.height*20/Screenheightsize), Trotate);
                GUI.Label(new Rect(Screen.width*0 + Screen.width*110/Screenwidthsize, Screen.height*100/Screenheightsize, Screen.width*200/Screenwidthsize,Screen.height*20/Screenheightsize), "Rotate Triangles");
                GUI.Label(new Rect(Screen.width*0 + Screen.width*10/Screenwidthsize, Screen.height*120/Screenheightsize, Screen.width*100/Screenwidthsize,Screen.height*20/Screenheightsize), Tscale);
                GUI.Label(new Rect(Screen.width*0 + Screen.width*110/Screenwidthsize, Screen.height*120/Screenheightsize, Screen.width*200/Screenwidthsize,Screen.height*20/Screenheightsize), "Scale Triangles");
                // This uses the same addlayericon field as the vertex page's Add New Layer row, so
                // changing that field changes both pages.
                GUI.Label(new Rect(Screen.width*0 + Screen.width*10/Screenwidthsize, Screen.height*140/Screenheightsize, Screen.width*100/Screenwidthsize,Screen.height*20/Screenheightsize), addlayericon);
                GUI.Label(new Rect(Screen.width*0 + Screen.width*110/Screenwidthsize, Screen.height*140/Screenheightsize, Screen.width*200/Screenwidthsize,Screen.height*20/Screenheightsize), "Add New Layer");
                // vertincicon appears again on the build page, captioned Subdivide Entire Object,
                // while this row says Subdivide By Triangle.
                GUI.Label(new Rect(Screen.width*0 + Screen.width*10/Screenwidthsize, Screen.height*160/Screenheightsize, Screen.width*100/Screenwidthsize,Screen.height*20/Screenheightsize), vertincicon);
                GUI.Label(new Rect(Screen.width*0 + Screen.width*110/Screenwidthsize, Screen.height*160/Screenheightsize, Screen.width*200/Screenwidthsize,Screen.height*20/Screenheightsize), "Subdivide By Triangle");
                GUI.Label(new Rect(Screen.width*0 + Screen.width*10/Screenwidthsize, Screen.height*180/Screenheightsize, Screen.width*100/Screenwidthsize,Screen.height*20/Screenheightsize), centericon);
                GUI.Label(new Rect(Screen.width*0 + Screen.width*110/Screenwidthsize, Screen.height*180/Screenheightsize, Screen.width*200/Screenwidthsize,Screen.height*20/Screenheightsize), "Center Pivot");
                GUI.Label(new Rect(Screen.width*0 + Screen.width*10/Screenwidthsize, Screen.height*200/Screenheightsize, Screen.width*100/Screenwidthsize,Screen.height*20/Screenheightsize), ExtrudeLock);
                GUI.Label(new Rect(Screen.width*0 + Screen.width*110/Screenwidthsize, Screen.height*200/Screenheightsize, Screen.width*200/Screenwidthsize,Screen.height*20/Screenheightsize), "Triangles Lock");
                }
                // The paint page has six rows, from y 20 to 120. Only its third row changes the
                // GUI tint.
                if(doWindowPaint){
                GUI.Label(new Rect(Screen.width*0 + Screen.width*10/Screenwidthsize, Screen.height*20/Screenheightsize, Screen.width*100/Screenwidthsize,Screen.height*20/Screenheightsize), Changeicon);
                GUI.Label(new Rect(Screen.width*0 + Screen.width*110/Screenwidthsize, Screen.height*20/Screenheightsize, Screen.width*200/Screenwidthsize,Screen.height*20/Screenheightsize), "Change Color or Texture");
                GUI.Label(new Rect(Screen.width*0 + Screen.width*10/Screenwidthsize, Screen.height*40/Screenheightsize, Screen.width*100/Screenwidthsize,Screen.height*20/Screenheightsize), droppericon);
                GUI.Label(new Rect(Screen.width*0 + Screen.width*110/Screenwidthsize, Screen.height*40/Screenheightsize, Screen.width*200/Screenwidthsize,Screen.height*20/Screenheightsize), "Pick Color From Object");
                // Tinting contentColor with the current paint colour makes the Colorpaint entry
                // show the colour that painting would use.
                GUI.contentColor = colorp;
		// GUI.contentColor returns a Color struct by value, so its alpha can't be set on the
		// property directly. The value is copied, changed and assigned back.
		Color contentColor = GUI.contentColor;
		// Forcing alpha to 1 keeps the tinted entry fully visible even when colorp is partly or
		// fully transparent. For example, colorp (1, 0, 0, 0.2) draws as solid red.
		contentColor.a = 1;
		GUI.contentColor = contentColor;
                // Only this label is drawn with the tint applied.
                GUI.Label(new Rect(Screen.width*0 + Screen.width*10/Screenwidthsize, Screen.height*60/Screenheightsize, Screen.width*100/Screenwidthsize,Screen.height*20/Screenheightsize), Colorpaint);
                // contentColor is shared GUI state that persists for every later control in the
                // same GUI pass. Without this reset, the remaining rows and any GUI drawn after
                // this window would carry the paint colour. It sets plain white rather than any
                // earlier value.
                GUI.contentColor = Color.white;
                GUI.Label(new Rect(Screen.width*0 + Screen.width*110/Screenwidthsize, Screen.height*60/Screenheightsize, Screen.width*200/Screenwidthsize,Screen.height*20/Screenheightsize), "Color Painting");
                GUI.Label(new Rect(Screen.width*0 + Screen.width*10/Screenwidthsize, Screen.height*80/Screenheightsize, Screen.width*100/Screenwidthsize,Screen.height*20/Screenheightsize), texturepaint);
                GUI.Label(new Rect(Screen.width*0 + Screen.width*110/Screenwidthsize, Screen.height*80/Screenheightsize, Screen.width*200/Screenwidthsize,Screen.height*20/Screenheightsize), "Texture Painting");
                GUI.Label(new Rect(Screen.width*0 + Screen.width*10/Screenwidthsize, Screen.height*100/Screenheightsize, Screen.width*100/Screenwidthsize,Screen.height*20/Screenheightsize), PicSprayicon);
                GUI.Label(new Rect(Screen.width*0 + Screen.width*110/Screenwidthsize, Screen.height*100/Screenheightsize, Screen.width*200/Screenwidthsize,Screen.height*20/Screenheightsize), "Paint with Picture (Beta)");
                // This is the last paint row, at y 120, so the page's rows occupy y 20 to 140 in
                // design units.
                GUI.Label(new Rect(Screen.width*0 + Screen.width*10/Screenwidthsize, Screen.height*120/Screenheightsize, Screen.width*100/Screenwidthsize,Screen.height*20/Screenheightsize), BrushIcon);
                GUI.Label(new Rect(Screen.width*0 + Screen.width*110/Screenwidthsize, Screen.height*120/Screenheightsize, Screen.width*200/Screenwidthsize,Screen.height*20/Screenheightsize), "Change Brush, Size, and Opacity");

                }
                // The build page has nine rows, from y 20 to 200. It shares row positions with the
                // triangle page, so the two overlap exactly when both flags are true.
                if(doWindowBuild){
                // As on the other pages, the left-column field here is rendered by whatever
                // overload of GUI.Label matches its type.
                GUI.Label(new Rect(Screen.width*0 + Screen.width*10/Screenwidthsize, Screen.height*20/Screenheightsize, Screen.width*100/Screenwidthsize,Screen.height*20/Screenheightsize), createsphobj);
                GUI.Label(new Rect(Screen.width*0 + Screen.width*110/Screenwidthsize, Screen.height*20/Screenheightsize, Screen.width*200/Screenwidthsize,Screen.height*20/Screenheightsize), "Select Base Model or Import OBJ");
                GUI.Label(new Rect(Screen.width*0 + Screen.width*10/Screenwidthsize, Screen.height*40/Screenheightsize, Screen.width*100/Screenwidthsize,Screen.height*20/Screenheightsize), createbox);
                GUI.Label(new Rect(Screen.width*0 + Screen.width*110/Screenwidthsize, Screen.height*40/Screenheightsize, Screen.width*200/Screenwidthsize,Screen.height*20/Screenheightsize), "Point and Insert Object");
                GUI.Label(new Rect(Screen.width*0 + Screen.width*10/Screenwidthsize, Screen.height*60/Screenheightsize, Screen.width*100/Screenwidthsize,Screen.height*20/Screenheightsize), Rebuildicon);
                GUI.Label(new Rect(Screen.width*0 + Screen.width*110/Screenwidthsize, Screen.height*60/Screenheightsize, Screen.width*200/Screenwidthsize,Screen.height*20/Screenheightsize), "Select and Rebuild Object");
                GUI.Label(new Rect(Screen.width*0 + Screen.width*10/Screenwidthsize, Screen.height*80/Screenheightsize, Screen.width*100/Screenwidthsize,Screen.height*20/Screenheightsize), comboicon);
                GUI.Label(new Rect(Screen.width*0 + Screen.width*110/Screenwidthsize, Screen.height*80/Screenheightsize, Screen.width*200/Screenwidthsize,Screen.height*20/Screenheightsize), "Add Child to Parent");
                GUI.Label(new Rect(Screen.width*0 + Screen.width*10/Screenwidthsize, Screen.height*100/Screenheightsize, Screen.width*100/Screenwidthsize,Screen.height*20/Screenheightsize), detachicon);
                GUI.Label(new Rect(Screen.width*0 + Screen.width*110/Screenwidthsize, Screen.height*100/Screenheightsize, Screen.width*200/Screenwidthsize,Screen.height*20/Screenheightsize), "Detach Child");
                GUI.Label(new Rect(Screen.width*0 + Screen.width*10/Screenwidthsize, Screen.height*120/Screenheightsize, Screen.width*100/Screenwidthsize,Screen.height*20/Screenheightsize), vertincicon);
                GUI.Label(new Rect(Screen.width*0 + Screen.width*110/Screenwidthsize, Screen.height*120/Screenheightsize, Screen.width*200/Screenwidthsize,Screen.height*20/Screenheightsize), "Subdivide Entire Object");
                GUI.Label(new Rect(Screen.width*0 + Screen.width*10/Screenwidthsize, Screen.height*140/Screenheightsize, Screen.width*100/Screenwidthsize,Screen.height*20/Screenheightsize), smoothicon);
                GUI.Label(new Rect(Screen.width*0 + Screen.width*110/Screenwidthsize, Screen.height*140/Screenheightsize, Screen.width*200/Screenwidthsize,Screen.height*20/Screenheightsize), "Smooth Edges");
                GUI.Label(new Rect(Screen.width*0 + Screen.width*10/Screenwidthsize, Screen.height*160/Screenheightsize, Screen.width*100/Screenwidthsize,Screen.height*20/Screenheightsize), spliticon);
                GUI.Label(new Rect(Screen.width*0 + Screen.width*110/Screenwidthsize, Screen.height*160/Screenheightsize, Screen.width*200/Screenwidthsize,Screen.height*20/Screenheightsize), "Split Object");
                GUI.Label(new Rect(Screen.width*0 + Screen.width*10/Screenwidthsize, Screen.height*180/Screenheightsize, Screen.width*100/Screenwidthsize,Screen.height*20/Screenheightsize), cloneicon);
                GUI.Label(new Rect(Screen.width*0 + Screen.width*110/Screenwidthsize, Screen.height*180/Screenheightsize, Screen.width*200/Screenwidthsize,Screen.height*20/Screenheightsize), "Clone Object");
                // This is the last build row, at y 200, ending at 220 design units.
                GUI.Label(new Rect(Screen.width*0 + Screen.width*10/Screenwidthsize, Screen.height*200/Screenheightsize, Screen.width*100/Screenwidthsize,Screen.height*20/Screenheightsize), deleteicon);
                GUI.Label(new Rect(Screen.width*0 + Screen.width*110/Screenwidthsize, Screen.height*200/Screenheightsize, Screen.width*200/Screenwidthsize,Screen.height*20/Screenheightsize), "Delete Object");
                }
            
                // The move, rotate and scale page has five rows, from y 20 to 100. It is drawn
                // last, so if it overlaps another page, its labels are painted on top.
                if(doWindowMoveRotateScale){
                GUI.Label(new Rect(Screen.width*0 + Screen.width*10/Screenwidthsize, Screen.height*20/Screenheightsize, Screen.width*100/Screenwidthsize,Screen.height*20/Screenheightsize), Moveicon);
                GUI.Label(new Rect(Screen.width*0 + Screen.width*110/Screenwidthsize, Screen.height*20/Screenheightsize, Screen.width*200/Screenwidthsize,Screen.height*20/Screenheightsize), "Move Object on XYZ Axis");
                GUI.Label(new Rect(Screen.width*0 + Screen.width*10/Screenwidthsize, Screen.height*40/Screenheightsize, Screen.width*100/Screenwidthsize,Screen.height*20/Screenheightsize), Rotateicon);
                GUI.Label(new Rect(Screen.width*0 + Screen.width*110/Screenwidthsize, Screen.height*40/Screenheightsize, Screen.width*200/Screenwidthsize,Screen.height*20/Screenheightsize), "Rotate Object on XYZ Axis");
                GUI.Label(new Rect(Screen.width*0 + Screen.width*10/Screenwidthsize, Screen.height*60/Screenheightsize, Screen.width*100/Screenwidthsize,Screen.height*20/Screenheightsize), Scaleicon);
                GUI.Label(new Rect(Screen.width*0 + Screen.width*110/Screenwidthsize, Screen.height*60/Screenheightsize, Screen.width*200/Screenwidthsize,Screen.height*20/Screenheightsize), "Scale Object on XYZ Axis");
                GUI.Label(new Rect(Screen.width*0 + Screen.width*10/Screenwidthsize, Screen.height*80/Screenheightsize, Screen.width*100/Screenwidthsize,Screen.height*20/Screenheightsize), SettingIcon);
                GUI.Label(new Rect(Screen.width*0 + Screen.width*110/Screenwidthsize, Screen.height*80/Screenheightsize, Screen.width*200/Screenwidthsize,Screen.height*20/Screenheightsize), "Adjust Speed Rate");
                // This final row is at y 100, so the page covers y 20 to 120 in design units.
                GUI.Label(new Rect(Screen.width*0 + Screen.width*10/Screenwidthsize, Screen.height*100/Screenheightsize, Screen.width*100/Screenwidthsize,Screen.height*20/Screenheightsize), spinnericon);
                GUI.Label(new Rect(Screen.width*0 + Screen.width*110/Screenwidthsize, Screen.height*100/Screenheightsize, Screen.width*200/Screenwidthsize,Screen.height*20/Screenheightsize), "Constant Spin");
                }
        // Every BeginScrollView needs a matching EndScrollView in the same call. Without it, the
        // GUI clip stack is left unbalanced and later controls are placed in the wrong space. It
        // comes after every page block, so nothing drawn inside those blocks escapes the scroll
        // area.
        GUI.EndScrollView();
    }
}
