/*
 * Draws the main tool window as a strip of six screen-wide pages inside a horizontal scroll view.
 * The pages are file actions, vertex tools, triangle tools, painting, object transforms and
 * building. Each frame, every control reads and writes the shared toggle fields of this partial
 * class, so the toggle state persists between frames. Active tools post a hint through Note.
 * Buttons either flip window flags, load another scene, or call into the PaintVertices,
 * statusholder and ExtrudeMeshC components. A few fixed labels, a mute toggle and a help button
 * sit outside the scroll view and stay visible whichever page is showing.
 */
using System;
using UnityEngine;

public partial class Export : MonoBehaviour {
    /// <summary>
    /// Has the GUI.Window callback signature, but windowID is not read. Because this is called on
    /// every IMGUI event, every assignment below runs many times per second.
    /// </summary>
    public virtual void DoWindowMainGUI(int windowID) {
        // Font sizes follow the shorter screen side divided by 28 with integer division, so a
        // 1080x1920 screen gives 38. Only the button size is compared, so the whole block runs
        // once after a resolution or orientation change and is skipped on the other frames.
        if (GUI.skin.button.fontSize != Mathf.Min(Screen.width, Screen.height) / 28) {
            GUI.skin.button.fontSize = Mathf.Min(Screen.width, Screen.height) / 28;
            GUI.skin.button.wordWrap = true;
            GUI.skin.label.wordWrap = true;
            GUI.skin.box.wordWrap = true;
            GUI.skin.toggle.wordWrap = true;
            GUI.skin.textArea.fontSize = Mathf.Min(Screen.width, Screen.height) / 28;
            GUI.skin.box.fontSize = Mathf.Min(Screen.width, Screen.height) / 28;
            GUI.skin.window.fontSize = Mathf.Min(Screen.width, Screen.height) / 28;
            GUI.skin.toggle.fontSize = Mathf.Min(Screen.width, Screen.height) / 28;
            GUI.skin.label.fontSize = Mathf.Min(Screen.width, Screen.height) / 28;
        }
        // These two flags are set on every draw, so they stay on for as long as this window is
        // being drawn.
        polyon = true;
        gameObject.GetComponent<PaintVertices>().ignoringRaycast = true;
        // The view is one screen wide, while the content below is six screens wide. Each page
        // therefore starts at a multiple of Screen.width, and the scroll x offset decides which
        // page is visible.
        Rect viewRect = new Rect(Screen.width * 0, Screen.height * 0, Screen.width, Screen.height * 260 / Screenheightsize);
        Rect contentRect = new Rect(0, 0, Screen.width * 6, Screen.height * 260 / Screenheightsize);
        // Each active vertex tool posts its hint on every frame. When several toggles are on at
        // once, Note is called once for each of them.
        if (togglePullPush) this.Note("Push or Pull Vertices");
        if (toggleVertGrab) this.Note("Grab and Move Vertices");
        if (toggleMoveV) this.Note("Move Vertices on XYZ axis");
        if (togglePosLock) this.Note("Lock Posiion");
        if (toggleObjLock) this.Note("Object Lock");
        // Positions and sizes scale from a reference layout through Screenwidthsize and
        // Screenheightsize. For example, if Screenheightsize were 320 on a 640-pixel-high screen,
        // the y value of 10 would become 20 pixels.
        GUI.Label(new Rect(Screen.width * 0 + Screen.width * 0, Screen.height * 10 / Screenheightsize, Screen.width * 100 / Screenwidthsize, Screen.height * 20 / Screenheightsize), "- Modes -");
        GUI.Label(new Rect(Screen.width * 0 + Screen.width * 0, Screen.height * 30 / Screenheightsize, Screen.width * 100 / Screenwidthsize, Screen.height * 20 / Screenheightsize), swipehorizontal);
        GUI.Label(new Rect(Screen.width * 0 + Screen.width * 0, Screen.height * 60 / Screenheightsize, Screen.width * 100 / Screenwidthsize, Screen.height * 20 / Screenheightsize), "- Close Menu -");
        GUI.Label(new Rect(Screen.width * 0 + Screen.width * 0, Screen.height * 80 / Screenheightsize, Screen.width * 100 / Screenwidthsize, Screen.height * 30 / Screenheightsize), swipeup);
        // The toggle writes straight into audio.mute, so the click takes effect at once. The
        // PlayerPrefs value is mirrored below.
        audio.mute = GUI.Toggle(new Rect(Screen.width * 0 + Screen.width * 0.05f, Screen.height * 120 / Screenheightsize, Screen.width * 50 / Screenwidthsize, Screen.height * 30 / Screenheightsize), audio.mute, muteicon);
        if (audio.mute) {
            // The preference is written only when the stored value differs, which avoids a
            // PlayerPrefs write on every frame. A missing key reads as 0, so the unmuted branch
            // writes nothing until the user mutes at least once.
            if (PlayerPrefs.GetInt("Mute") != 1) PlayerPrefs.SetInt("Mute", 1);
        } else {
            if (PlayerPrefs.GetInt("Mute") != 0) PlayerPrefs.SetInt("Mute", 0);
        }
        // This flips the same doWindowInstruct flag as the legend button on page 0, so both
        // buttons open and close the same window.
        if (GUI.Button(new Rect(Screen.width * 0 + Screen.width * 0.1f, Screen.height * 170 / Screenheightsize, Screen.width * 50 / Screenwidthsize, Screen.height * 30 / Screenheightsize), helpmenuicon)) doWindowInstruct = !doWindowInstruct;
        // Both scrollbar flags are false, so no bar is forced on. From here to EndScrollView, all
        // rectangles are in content coordinates, not window coordinates.
        scrollPosition2 = GUI.BeginScrollView(viewRect, scrollPosition2, contentRect, false, false);
        // This is page 0, which holds the file and app actions.
        GUI.Label(new Rect(Screen.width * 0 + Screen.width / 2, 0, Screen.width * 50 / Screenwidthsize, Screen.height * 30 / Screenheightsize), fileicon);
        if (GUI.Button(new Rect(Screen.width * 0 + Screen.width / 4, Screen.height * 30 / Screenheightsize, Screen.width * 90 / Screenwidthsize, Screen.height * 30 / Screenheightsize), newicon)) Application.LoadLevel("sidescrollselect");
        // NewScene is set to 0 before the level load, so the stored value is already in place when
        // the objexport scene starts.
        if (GUI.Button(new Rect(Screen.width * 0 + Screen.width / 2, Screen.height * 30 / Screenheightsize, Screen.width * 90 / Screenwidthsize, Screen.height * 30 / Screenheightsize), loadicon)) {
            PlayerPrefs.SetInt("NewScene", 0);
            Application.LoadLevel("objexport");
        }
        if (GUI.Button(new Rect(Screen.width * 0 + Screen.width / 4, Screen.height * 60 / Screenheightsize, Screen.width * 90 / Screenwidthsize, Screen.height * 30 / Screenheightsize), importicon)) {
            // The view jumps straight to page 5, the build page, and selects the base-model tool
            // there. The note at the end of this method shows that tool's hint on the next draw.
            scrollPosition2.x = Screen.width * 5;
            toggleCreateSphere = true;
        }
        if (GUI.Button(new Rect(Screen.width * 0 + Screen.width / 2, Screen.height * 60 / Screenheightsize, Screen.width * 90 / Screenwidthsize, Screen.height * 30 / Screenheightsize), exporticon)) {
            // The two tests are on the same unchanged flag, so exactly one of them runs. Paid
            // users toggle the export window, and everyone else toggles the purchase window.
            if (paid) doWindowExport = !doWindowExport;
            if (!paid) buywindow = !buywindow;
        }
        if (GUI.Button(new Rect(Screen.width * 0 + Screen.width / 4, Screen.height * 90 / Screenheightsize, Screen.width * 90 / Screenwidthsize, Screen.height * 30 / Screenheightsize), camicon)) doWindowSettings = !doWindowSettings;
        if (GUI.Button(new Rect(Screen.width * 0 + Screen.width / 2, Screen.height * 90 / Screenheightsize, Screen.width * 90 / Screenwidthsize, Screen.height * 30 / Screenheightsize), Findicon)) toggleGameObjectList = !toggleGameObjectList;
        if (GUI.Button(new Rect(Screen.width * 0 + Screen.width / 4, Screen.height * 130 / Screenheightsize, Screen.width * 90 / Screenwidthsize, Screen.height * 30 / Screenheightsize), snapicon)) doScreenShot = !doScreenShot;
        if (GUI.Button(new Rect(Screen.width * 0 + Screen.width / 2, Screen.height * 130 / Screenheightsize, Screen.width * 90 / Screenwidthsize, Screen.height * 30 / Screenheightsize), legendicon)) doWindowInstruct = !doWindowInstruct;
        // The exit confirmation flag lives on PaintVertices rather than on this class, so the
        // component must be present on this GameObject.
        if (GUI.Button(new Rect(Screen.width * 0 + Screen.width * 0.4f, Screen.height * 170 / Screenheightsize, Screen.width * 90 / Screenwidthsize, Screen.height * 30 / Screenheightsize), exiticon)) gameObject.GetComponent<PaintVertices>().exitwindow = !gameObject.GetComponent<PaintVertices>().exitwindow;
        // This is page 1, the vertex tools. Nothing in this method clears one vertex toggle when
        // another is switched on, so several can be active at the same time.
        GUI.Label(new Rect(Screen.width * 1 + Screen.width / 2, 0, Screen.width * 100 / Screenwidthsize, Screen.height * 30 / Screenheightsize), vertmode);
        toggleMoveV = GUI.Toggle(new Rect(Screen.width * 1 + Screen.width * 0.2f, Screen.height * 40 / Screenheightsize, Screen.width * 80 / Screenwidthsize, Screen.height * 30 / Screenheightsize), toggleMoveV, MoveVicon);
        toggleVertGrab = GUI.Toggle(new Rect(Screen.width * 1 + Screen.width * 0.4f, Screen.height * 40 / Screenheightsize, Screen.width * 80 / Screenwidthsize, Screen.height * 30 / Screenheightsize), toggleVertGrab, VertGrabicon);
        togglePullPush = GUI.Toggle(new Rect(Screen.width * 1 + Screen.width * 0.6f, Screen.height * 40 / Screenheightsize, Screen.width * 80 / Screenwidthsize, Screen.height * 30 / Screenheightsize), togglePullPush, PushPullicon);
        toggleVertSettings = GUI.Toggle(new Rect(Screen.width * 1 + Screen.width * 0.4f, Screen.height * 70 / Screenheightsize, Screen.width * 80 / Screenwidthsize, Screen.height * 30 / Screenheightsize), toggleVertSettings, settingsVicon);
        // This button calls the same instantrebuild as the add-layer button on page 2.
        if (GUI.Button(new Rect(Screen.width * 1 + Screen.width * 0.4f, Screen.height * 100 / Screenheightsize, Screen.width * 80 / Screenwidthsize, Screen.height * 30 / Screenheightsize), addlayericon)) gameObject.GetComponent<PaintVertices>().instantrebuild();
        togglePosLock = GUI.Toggle(new Rect(Screen.width * 1 + Screen.width * 0.25f, Screen.height * 130 / Screenheightsize, Screen.width * 80 / Screenwidthsize, Screen.height * 30 / Screenheightsize), togglePosLock, lockpos);
        toggleObjLock = GUI.Toggle(new Rect(Screen.width * 1 + Screen.width * 0.5f, Screen.height * 130 / Screenheightsize, Screen.width * 80 / Screenwidthsize, Screen.height * 30 / Screenheightsize), toggleObjLock, lockcubeicon);
        // This is page 2, the triangle tools. The add, select and remove tools are reset by each
        // action button below.
        GUI.Label(new Rect(Screen.width * 2 + Screen.width / 2, 0, Screen.width * 100 / Screenwidthsize, Screen.height * 30 / Screenheightsize), trimode);
        toggleAddT = GUI.Toggle(new Rect(Screen.width * 2 + Screen.width * 0.2f, Screen.height * 40 / Screenheightsize, Screen.width * 80 / Screenwidthsize, Screen.height * 30/ Screenheightsize), toggleAddT, Tplus);
        toggleDrag = GUI.Toggle(new Rect(Screen.width * 2 + Screen.width * 0.4f, Screen.height * 40 / Screenheightsize, Screen.width * 80 / Screenwidthsize, Screen.height * 30 / Screenheightsize), toggleDrag, selecticon);
        toggleRemT = GUI.Toggle(new Rect(Screen.width * 2 + Screen.width * 0.6f, Screen.height * 40 / Screenheightsize, Screen.width * 80 / Screenwidthsize, Screen.height * 30 / Screenheightsize), toggleRemT, Tmin);
        toggleMoveT = GUI.Toggle(new Rect(Screen.width * 2 + Screen.width * 0.2f, Screen.height * 70 / Screenheightsize, Screen.width * 80 / Screenwidthsize, Screen.height * 30 / Screenheightsize), toggleMoveT, Tmove);
        toggleRotateT = GUI.Toggle(new Rect(Screen.width * 2 + Screen.width * 0.4f, Screen.height * 70 / Screenheightsize, Screen.width * 80 / Screenwidthsize, Screen.height * 30 / Screenheightsize), toggleRotateT, Trotate);
        toggleScaleT = GUI.Toggle(new Rect(Screen.width * 2 + Screen.width * 0.6f, Screen.height * 70 / Screenheightsize, Screen.width * 80 / Screenwidthsize, Screen.height * 30 / Screenheightsize), toggleScaleT, Tscale);
        if (toggleAddT) this.Note("Add Triangles");
        if (toggleRemT) this.Note("Remove Triangles");
        if (toggleMoveT) this.Note("Move Selected Triangles");
        if (toggleRotateT) this.Note("Rotate Selected Triangles");
        if (toggleScaleT) this.Note("Scale Selected Triangles");
        // The extrude runs on the statusholder component of plane. The add, remove and select
        // toggles are then cleared and the triangle handles are removed. The move, rotate and
        // scale toggles are left as they are.
        if (GUI.Button(new Rect(Screen.width * 2 + Screen.width * 0.4f, Screen.height * 100 / Screenheightsize, Screen.width * 80 / Screenwidthsize, Screen.height * 30 / Screenheightsize), Textrude)) {
            this.Note("Extrude Selected Triangles");
            plane.GetComponent<statusholder>().ExtrudeSelection();
            toggleAddT = false;
            toggleRemT = false;
            toggleDrag = false;
            gameObject.GetComponent<PaintVertices>().cleartrihandles();
        }
        // This button rebuilds the mesh through PaintVertices.instantrebuild and then drops the
        // add, remove and select tools.
        if (GUI.Button(new Rect(Screen.width * 2 + Screen.width / 4, Screen.height * 130 / Screenheightsize, Screen.width * 80 / Screenwidthsize, Screen.height * 30 / Screenheightsize), addlayericon)) {
            this.Note("Add New Layer");
            gameObject.GetComponent<PaintVertices>().instantrebuild();
            toggleAddT = false;
            toggleRemT = false;
            toggleDrag = false;
        }
        // This subdivides per triangle with autosubdivideTri and then clears the same three
        // triangle toggles as the buttons above.
        if (GUI.Button(new Rect(Screen.width * 2 + Screen.width / 2, Screen.height * 130 / Screenheightsize, Screen.width * 80 / Screenwidthsize, Screen.height * 30 / Screenheightsize), vertincicon)) {
            this.Note("Subdivide by Triangle");
            gameObject.GetComponent<PaintVertices>().autosubdivideTri();
            toggleAddT = false;
            toggleRemT = false;
            toggleDrag = false;
        }
        // The toggles are cleared before the pivot is recentred. The pivot acts on the plane field
        // of PaintVertices, not on the plane field of this class.
        if (GUI.Button(new Rect(Screen.width * 2 + Screen.width * 0.4f, Screen.height * 160 / Screenheightsize, Screen.width * 80 / Screenwidthsize, Screen.height * 30 / Screenheightsize), centericon)) {
            this.Note("Center Pivot");
            toggleAddT = false;
            toggleRemT = false;
            toggleDrag = false;
            ExtrudeMeshC.CenterObjectPivot(gameObject.GetComponent<PaintVertices>().plane);
        }
        // This is page 3, the painting tools.
        GUI.Label(new Rect(Screen.width * 3 + Screen.width / 2, 0, Screen.width * 100 / Screenwidthsize, Screen.height * 30 / Screenheightsize), paintmode);
        toggleColorpaint2 = GUI.Toggle(new Rect(Screen.width * 3 + Screen.width * 0.5f, Screen.height * 40 / Screenheightsize, Screen.width * 90 / Screenwidthsize, Screen.height * 28 / Screenheightsize), toggleColorpaint2, Changeicon);
        if (toggleColorpaint2) this.Note("Change Color or Texture");
        togglePickColor = GUI.Toggle(new Rect(Screen.width * 3 + Screen.width * 0.25f, Screen.height * 40 / Screenheightsize, Screen.width * 90 / Screenwidthsize, Screen.height * 20 / Screenheightsize), togglePickColor, droppericon);
        if (togglePickColor) this.Note("Pick Color From Object");
        // The colour-paint icon is tinted with the current paint colour colorp.
        GUI.contentColor = colorp;
        int alpha = 1;
        Color tint = GUI.contentColor;
        float tintAlpha;
        // Alpha is forced to 1, so a transparent colorp still shows a fully opaque swatch on the
        // icon.
        tint.a = tintAlpha = alpha;
        Color appliedColor;
        GUI.contentColor = appliedColor = tint;
        toggleColorpaintsrc = GUI.Toggle(new Rect(Screen.width * 3 + Screen.width * 0.25f, Screen.height * 70 / Screenheightsize, Screen.width * 90 / Screenwidthsize, Screen.height * 50 / Screenheightsize), toggleColorpaintsrc, Colorpaint);
        // Resetting to white stops the paint tint from spilling into every control drawn after
        // this point.
        GUI.contentColor = Color.white;
        if (toggleColorpaintsrc) this.Note("Color Painting");
        toggleTexturepaintsrc = GUI.Toggle(new Rect(Screen.width * 3 + Screen.width * 0.5f, Screen.height * 70 / Screenheightsize, Screen.width * 90 / Screenwidthsize, Screen.height * 50 / Screenheightsize), toggleTexturepaintsrc, texturepaint);
        if (toggleTexturepaintsrc) this.Note("Texture Painting");
        togglePolypainting = GUI.Toggle(new Rect(Screen.width * 3 + Screen.width * 0.4f, Screen.height * 120 / Screenheightsize, Screen.width * 90 / Screenwidthsize, Screen.height * 35 / Screenheightsize), togglePolypainting, PicSprayicon);
        if (togglePolypainting) this.Note("Poly Painting");
        toggleBrush = GUI.Toggle(new Rect(Screen.width * 3 + Screen.width * 0.4f, Screen.height * 160 / Screenheightsize, Screen.width * 90 / Screenwidthsize, Screen.height * 35 / Screenheightsize), toggleBrush, BrushIcon);
        if (toggleBrush) this.Note("Change Brush Texture, Size and Opacity");
        // This is page 4, the object transform tools.
        GUI.Label(new Rect(Screen.width * 4 + Screen.width / 2, 0, Screen.width * 100 / Screenwidthsize, Screen.height * 30 / Screenheightsize), objmode);
        toggleMove = GUI.Toggle(new Rect(Screen.width * 4 + Screen.width * 0.2f, Screen.height * 40 / Screenheightsize, Screen.width * 80 / Screenwidthsize, Screen.height * 30 / Screenheightsize), toggleMove, Moveicon);
        toggleRotate = GUI.Toggle(new Rect(Screen.width * 4 + Screen.width * 0.4f, Screen.height * 40 / Screenheightsize, Screen.width * 80 / Screenwidthsize, Screen.height * 30 / Screenheightsize), toggleRotate, Rotateicon);
        toggleScale = GUI.Toggle(new Rect(Screen.width * 4 + Screen.width * 0.6f, Screen.height * 40 / Screenheightsize, Screen.width * 80 / Screenwidthsize, Screen.height * 30 / Screenheightsize), toggleScale, Scaleicon);
        toggleObjectSettings = GUI.Toggle(new Rect(Screen.width * 4 + Screen.width * 0.4f, Screen.height * 70 / Screenheightsize, Screen.width * 80 / Screenwidthsize, Screen.height * 30 / Screenheightsize), toggleObjectSettings, SettingIcon);
        if (toggleMove) this.Note("Move Object on XYZ axis");
        if (toggleRotate) this.Note("Rotate Object on XYZ axis");
        if (toggleScale) this.Note("Scale Object on XYZ axis");
        // This is page 5, the build page. The import button on page 0 scrolls here and selects the
        // sphere or base-model toggle.
        GUI.Label(new Rect(Screen.width * 5 + Screen.width / 2, 0, Screen.width * 60 / Screenwidthsize, Screen.height * 30 / Screenheightsize), buildmodeicon);
        toggleCreateSphere = GUI.Toggle(new Rect(Screen.width * 5 + Screen.width * 0.25f, Screen.height * 40 / Screenheightsize, Screen.width * 80 / Screenwidthsize, Screen.height * 30 / Screenheightsize), toggleCreateSphere, createsphobj);
        toggleCreateBox = GUI.Toggle(new Rect(Screen.width * 5 + Screen.width * 0.5f, Screen.height * 40 / Screenheightsize, Screen.width * 80 / Screenwidthsize, Screen.height * 30 / Screenheightsize), toggleCreateBox, createbox);
        toggleClone = GUI.Toggle(new Rect(Screen.width * 5 + Screen.width * 0.75f, Screen.height * 40 / Screenheightsize, Screen.width * 80 / Screenwidthsize, Screen.height * 30 / Screenheightsize), toggleClone, cloneicon);
        toggleCreateRebuild = GUI.Toggle(new Rect(Screen.width * 5 + Screen.width * 0.25f, Screen.height * 70 / Screenheightsize, Screen.width * 80 / Screenwidthsize, Screen.height * 30 / Screenheightsize), toggleCreateRebuild, Rebuildicon);
        toggleSplit = GUI.Toggle(new Rect(Screen.width * 5 + Screen.width * 0.5f, Screen.height * 70 / Screenheightsize, Screen.width * 80 / Screenwidthsize, Screen.height * 30 / Screenheightsize), toggleSplit, spliticon);
        toggleCreateCombine = GUI.Toggle(new Rect(Screen.width * 5 + Screen.width * 0.25f, Screen.height * 100 / Screenheightsize, Screen.width * 80 / Screenwidthsize, Screen.height * 30 / Screenheightsize), toggleCreateCombine, comboicon);
        toggleDetach = GUI.Toggle(new Rect(Screen.width * 5 + Screen.width * 0.5f, Screen.height * 100 / Screenheightsize, Screen.width * 80 / Screenwidthsize, Screen.height * 30 / Screenheightsize), toggleDetach, detachicon);
        // As on the other pages, each build toggle that is on posts its own hint every frame.
        if (toggleCreateSphere) this.Note("Select Base Model or Import OBJ");
        if (toggleCreateBox) this.Note("Point and Hold to Import Object");
        if (toggleCreateRebuild) this.Note("Select and Rebuild Object");
        if (toggleCreateCombine) this.Note("Select Child for Parent and Combine");
        if (toggleDetach) this.Note("Detach Object");
        if (GUI.Button(new Rect(Screen.width * 5 + Screen.width * 0.25f, Screen.height * 130 / Screenheightsize, Screen.width * 80 / Screenwidthsize, Screen.height * 30 / Screenheightsize), vertincicon)) {
            this.Note("Subdivide Entire Object");
            // AddLayer runs as a coroutine started on this component, so the subdivision continues
            // over later frames. Another click starts a second run alongside the first.
            StartCoroutine(gameObject.GetComponent<PaintVertices>().AddLayer());
        }
        toggleSmooth = GUI.Toggle(new Rect(Screen.width * 5 + Screen.width * 0.5f, Screen.height * 130 / Screenheightsize, Screen.width * 80 / Screenwidthsize, Screen.height * 30 / Screenheightsize), toggleSmooth, smoothicon);
        // The texture scroller component is enabled or disabled on every draw to match toggleObj2.
        // No control in this method changes toggleObj2.
        if (toggleObj2) gameObject.GetComponent<GUITouchScrollJStextures>().enabled = true;
        if (!toggleObj2) gameObject.GetComponent<GUITouchScrollJStextures>().enabled = false;
        // This closes the BeginScrollView call above. The two must stay paired, or later GUI
        // layout in this window breaks.
        GUI.EndScrollView();
    }
}
