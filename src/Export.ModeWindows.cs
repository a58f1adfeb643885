using UnityEngine;
using System.IO;

public partial class Export : MonoBehaviour {

    /// <summary>
    /// Draws the contents of the export dialog on each GUI pass. Positions are fractions of
    /// PopSettingsWindowMed, so with a 400-wide window, x*0.1f puts the field 40 pixels in. Save
    /// and eMail run the same steps: turn off vertex grab, clear PaintVertices handles, store the
    /// name, call exportobj, then close. The only difference is that eMail sets email first.
    /// </summary>
    public void DoWindowExport(int windowID) {
        	// The TextField caps input at 25 characters. Its return value has to be assigned back
        	// to InputName, or typed text is lost on the next pass.
        	InputName = GUI.TextField(new Rect(PopSettingsWindowMed.x*0.1f, PopSettingsWindowMed.y * 0.1f, PopSettingsWindowMed.x*0.8f, PopSettingsWindowMed.y * 0.2f), InputName,25);
			// Shows the string stored under the "Default" key, the same key the screenshot code
			// below uses as the folder for saved files.
			GUI.Label(new Rect(PopSettingsWindowMed.x*0, PopSettingsWindowMed.y * 0.3f, PopSettingsWindowMed.x, PopSettingsWindowMed.y * 0.2f), PlayerPrefs.GetString("Default"));

			// The name test comes after GUI.Button, so the button is still drawn and still takes
			// the click when the field is empty. The click then does nothing.
			if (GUI.Button (new Rect(PopSettingsWindowMed.x*0.1f, PopSettingsWindowMed.y * 0.5f, PopSettingsWindowMed.x*0.4f, PopSettingsWindowMed.y * 0.2f), "Save") && InputName != string.Empty) {
				// The grab toggle and the vertex handles are reset before exportobj is called, so
				// the export runs with no grab state active.
				toggleVertGrab = false;
				gameObject.GetComponent<PaintVertices>().clearhandles();
				// exportobj receives the name through PlayerPrefs under "ExportName", not as an
				// argument, so this must be stored before the call.
				PlayerPrefs.SetString("ExportName", InputName);
				exportobj ();
				// InputName is cleared before doWindowExport is flipped, so the next time the
				// dialog opens the field starts empty.
				InputName = string.Empty;
				doWindowExport = !doWindowExport;
			}

        	// Sits below Save. It sets email = true before exportobj runs, and that is the only
        	// step that differs from Save.
        	if (GUI.Button (new Rect(PopSettingsWindowMed.x*0.1f, PopSettingsWindowMed.y * 0.7f, PopSettingsWindowMed.x*0.4f, PopSettingsWindowMed.y * 0.2f), "eMail") && InputName != string.Empty) {
				email = true;
				toggleVertGrab = false;
				gameObject.GetComponent<PaintVertices>().clearhandles();
				PlayerPrefs.SetString("ExportName", InputName);
				exportobj ();
				InputName = string.Empty;
				doWindowExport = !doWindowExport;
			}

			// Cancel has no name test, so it closes the dialog even with an empty field.
			if (GUI.Button (new Rect(PopSettingsWindowMed.x*0.5f, PopSettingsWindowMed.y * 0.5f, PopSettingsWindowMed.x*0.4f, PopSettingsWindowMed.y * 0.2f), "Cancel")) {
				InputName = string.Empty;
            	doWindowExport = !doWindowExport;
			}
	}
		
	/// <summary>
	/// Draws the same dialog, but positions are scaled from the screen rather than from a window
	/// size. Each coordinate is Screen.width*n/Screenwidthsize: with Screen.width 1080 and
	/// Screenwidthsize 540, x 10 becomes 20 pixels. Unlike DoWindowExport, this version does not
	/// clear vertex grab or handles, has no eMail button and never sets email.
	/// </summary>
	public void DoWindowExportFree(int windowID) {
		InputName = GUI.TextField(new Rect(Screen.width*10/Screenwidthsize, Screen.height*20/Screenheightsize, Screen.width*180/Screenwidthsize, Screen.height*20/Screenheightsize), InputName,25);
		GUI.Label(new Rect(Screen.width*10/Screenwidthsize, Screen.height*70/Screenheightsize, Screen.width*200/Screenwidthsize, Screen.height*20/Screenheightsize), PlayerPrefs.GetString("Default"));
			if (GUI.Button (new Rect(Screen.width*10/Screenwidthsize, Screen.height*50/Screenheightsize, Screen.width*80/Screenwidthsize, Screen.height*20/Screenheightsize), "Save") && InputName != string.Empty) {
				PlayerPrefs.SetString("ExportName", InputName);
				exportobj ();
				InputName = string.Empty;
				doWindowExport = !doWindowExport;
			}

			if (GUI.Button (new Rect(Screen.width*100/Screenwidthsize, Screen.height*50/Screenheightsize, Screen.width*80/Screenwidthsize, Screen.height*20/Screenheightsize), "Cancel")) {
				InputName = string.Empty;
				doWindowExport = !doWindowExport;
			}
	}

	/// <summary>
	/// Sets ignoringRaycast on PaintVertices on every pass while the window is drawn, and this
	/// method never sets it back. Either button closes the window by clearing buywindow; the first
	/// one also opens the store page.
	/// </summary>
	public void DoWindowBuy(int windowID) {
        gameObject.GetComponent<PaintVertices>().ignoringRaycast = true;
		if (GUI.Button (new Rect(PopSettingsWindowSmall.x*0.1f, PopSettingsWindowSmall.y*0.2f, PopSettingsWindowSmall.x*0.8f, PopSettingsWindowSmall.y * 0.4f), buynowicon)){
			Application.OpenURL("http://play.google.com/store/apps/details?id=com.alvadex.d3D");
			buywindow = false;
		}
        if (GUI.Button(new Rect(PopSettingsWindowSmall.x * 0.1f, PopSettingsWindowSmall.y * 0.6f, PopSettingsWindowSmall.x * 0.8f, PopSettingsWindowSmall.y * 0.3f), okicon))
            buywindow = false;
	}

	/// <summary>
	/// Draws only a Close button, placed with the same screen-scaled formula as the Cancel button
	/// in DoWindowExportFree. Pressing it flips doWindow2.
	/// </summary>
	public void DoWindow2(int windowID){
		if(!string.IsNullOrEmpty(PlayerPrefs.GetString("DirPath") + "/" + PlayerPrefs.GetString("GameObj")))
			if (GUI.Button (new Rect(Screen.width*100/Screenwidthsize, Screen.height*50/Screenheightsize, Screen.width*80/Screenwidthsize, Screen.height*20/Screenheightsize), "Close")) doWindow2 = !doWindow2;
	}

	public void DoWindow3(int windowID){
		// Uses fixed pixel rectangles, unlike the other windows here, so these buttons do not
		// scale with screen size.
		if(GUI.Button (new Rect(5, 10, 40, 20),"M")){}
		if(GUI.Button (new Rect(5, 40, 40, 20),"R")){}
		if(GUI.Button (new Rect(5, 70, 40, 20),"S")){}
	}

	/// <summary>
	/// Resizes the shared skin fonts, shows onlinetex as a preview and offers three buttons.
	/// SnapShot starts the Screenshot coroutine and raises doScreenShot. Save and eMail each write
	/// onlinetex as a PNG to a unique numbered file in the "Default" folder and lower doScreenShot
	/// again. Only eMail passes the file to an email composer.
	/// </summary>
	public void DoWindowScreenShot(int windowID) {
		if(GUI.skin.button.fontSize != Mathf.Min(Screen.width, Screen.height) * hSliderScreenSize / 28){
		// GUI.skin is shared, so these sizes affect every later GUI call, not just this window.
		// Example: on a 1080x1920 screen with hSliderScreenSize 1, Mathf.Min gives 1080, and 1080
		// / 24 = 45.
		GUI.skin.button.fontSize = (int)(Mathf.Min(Screen.width, Screen.height) * hSliderScreenSize /  24);
		GUI.skin.button.wordWrap = true;
		GUI.skin.label.wordWrap = true;
		GUI.skin.box.wordWrap = true;
		GUI.skin.toggle.wordWrap = true;

		GUI.skin.textArea.fontSize = (int)(Mathf.Min(Screen.width, Screen.height) *hSliderScreenSize / 24);
		GUI.skin.box.fontSize = (int)(Mathf.Min(Screen.width, Screen.height) * hSliderScreenSize / 24);
		GUI.skin.window.fontSize = (int)(Mathf.Min(Screen.width, Screen.height) * hSliderScreenSize / 24);
		GUI.skin.toggle.fontSize = (int)(Mathf.Min(Screen.width, Screen.height) * hSliderScreenSize / 24);
		GUI.skin.label.fontSize = (int)(Mathf.Min(Screen.width, Screen.height) * hSliderScreenSize / 24);
		}

		// The preview fills the top 60% of the window, and the three buttons stack below it in
		// steps of 0.1.
		GUI.DrawTexture(new Rect(PopSettingsWindow.x*0.04f, PopSettingsWindow.y*0.065f, PopSettingsWindow.x*0.9f, PopSettingsWindow.y*0.6f), onlinetex);

		if (GUI.Button (new Rect(PopSettingsWindow.x*0.04f, PopSettingsWindow.y*0.7f, PopSettingsWindow.x*0.9f, PopSettingsWindow.y * 0.1f),"SnapShot")){
			// Screenshot runs as a coroutine, so the capture can continue over later frames.
			// doScreenShot is raised here and lowered by Save or eMail.
			StartCoroutine(Screenshot());
			doScreenShot = true;
		}

		// Neither if has braces, so the inner null check belongs to this button and the else
		// belongs to that check. The toast appears only when Save is pressed while onlinetex is
		// null.
		if (GUI.Button (new Rect(PopSettingsWindow.x*0.04f, PopSettingsWindow.y*0.8f, PopSettingsWindow.x*0.9f, PopSettingsWindow.y * 0.1f), "Save"))
        if (onlinetex != null) {
				    byte[] png = onlinetex.EncodeToPNG();
				    // Example: a "Default" value of Dir, a plane named Body and piccount 3 give
				    // Dir/ScreenshotBody3.png. If that file exists, the loop tries 4, then 5, and
				    // so on.
				    string path = PlayerPrefs.GetString("Default") + "/" + "Screenshot" + plane.name + piccount + ".png";
				    // piccount is bumped past every number already saved, and it keeps its value
				    // between presses, so later saves start from the raised number.
				    while(File.Exists(path)){
				    	piccount += 1;
				    	path = PlayerPrefs.GetString("Default") + "/" + "Screenshot" + plane.name + piccount + ".png";
				    }
				    File.WriteAllBytes(path, png);
				    // successwindow is raised only by Save; the eMail path below never sets it.
				    successwindow = true;
					doScreenShot = false;
				} else EtceteraAndroid.showToast("Missing Screenshot",true);
		// Uses the same path scheme and the same piccount as Save, so numbering continues across
		// both buttons. A file written by Save pushes eMail's next number up.
		if (GUI.Button (new Rect(PopSettingsWindow.x*0.04f, PopSettingsWindow.y*0.9f, PopSettingsWindow.x*0.9f, PopSettingsWindow.y * 0.1f), "eMail"))
        if (onlinetex != null) {
				    byte[] pnge = onlinetex.EncodeToPNG();
				    string pathe = PlayerPrefs.GetString("Default") + "/" + "Screenshot" + plane.name + piccount + ".png";
				    while(File.Exists(pathe)){
				    	piccount += 1;
				    	pathe = PlayerPrefs.GetString("Default") + "/" + "Screenshot" + plane.name + piccount + ".png";
				    }
				    File.WriteAllBytes(pathe, pnge);
					// The composer gets an empty recipient and the path of the file just written
					// as its last argument, so the email refers to that saved PNG.
					EtceteraAndroid.showEmailComposer("", "d3D Sculptor", "This 3d model was made using "+"<a href='https://play.google.com/store/apps/details?id=com.alvadex.d3DFree'>d3D Sculpter</a>", true, pathe);
					doScreenShot = false;
				} else EtceteraAndroid.showToast("Missing Screenshot",true);
	}

	/// <summary>
	/// The three axis toggles are independent, so any combination can be on at once.
	/// DoWindowMoveRotateScale rotates about every axis that is set.
	/// </summary>
	public void DoWindowXYZ(int windowID) {
        GUI.DrawTexture(new Rect(0, 0, PopTopMenuWindow.x, PopTopMenuWindow.y), menubackground, ScaleMode.StretchToFill);
        toggleX = GUI.Toggle(new Rect(PopTopMenuWindow.x * 0.05f, PopTopMenuWindow.y * 0, PopTopMenuWindow.x * 0.3f, PopTopMenuWindow.y * 0.7f), toggleX, xicon);
        toggleY = GUI.Toggle(new Rect(PopTopMenuWindow.x * 0.35f, PopTopMenuWindow.y * 0, PopTopMenuWindow.x * 0.3f, PopTopMenuWindow.y * 0.7f), toggleY, yicon);
        toggleZ = GUI.Toggle(new Rect(PopTopMenuWindow.x * 0.65f, PopTopMenuWindow.y * 0, PopTopMenuWindow.x * 0.3f, PopTopMenuWindow.y * 0.7f), toggleZ, zicon);
        toggleView = GUI.Toggle(new Rect(PopTopMenuWindow.x * 0.1f, PopTopMenuWindow.y * 0.7f, PopTopMenuWindow.x * 0.8f, PopTopMenuWindow.y * 0.25f), toggleView, allanglesicon);
        // noaxisselected is recomputed on each pass. It is true only when none of X, Y or Z is on;
        // toggleView has no effect on it.
        if (!toggleX && !toggleY && !toggleZ) noaxisselected = true; else noaxisselected = false;
    }

    public void DoWindowPolyXYZ(int windowID) {
        GUI.DrawTexture(new Rect(0, 0, PopSettingsWindowSmall.x, PopSettingsWindowSmall.y * 1.2f), menubackground, ScaleMode.StretchToFill);
        // Raycast ignoring is recomputed on each pass from whether the pointer is over Polybox, so
        // it switches off again as soon as the pointer leaves.
        if (Polybox.HitTest(Input.mousePosition)) gameObject.GetComponent<PaintVertices>().ignoringRaycast = true; else gameObject.GetComponent<PaintVertices>().ignoringRaycast = false;
        togglePolyFront = GUI.Toggle(new Rect(PopSettingsWindowSmall.x * 0, PopSettingsWindowSmall.y * 0.3f, PopSettingsWindowSmall.x * 0.3f, PopSettingsWindowSmall.y * 0.3f), togglePolyFront, "F/B");
        togglePolyMove = GUI.Toggle(new Rect(PopSettingsWindowSmall.x * 0, PopSettingsWindowSmall.y * 0.05f, PopSettingsWindowSmall.x * 0.3f, PopSettingsWindowSmall.y * 0.3f), togglePolyMove, Moveicon);
        togglePolyRotate = GUI.Toggle(new Rect(PopSettingsWindowSmall.x * 0.3f, PopSettingsWindowSmall.y * 0.05f, PopSettingsWindowSmall.x * 0.3f, PopSettingsWindowSmall.y * 0.3f), togglePolyRotate, Rotateicon);
        togglePolyScale = GUI.Toggle(new Rect(PopSettingsWindowSmall.x * 0.6f, PopSettingsWindowSmall.y * 0.05f, PopSettingsWindowSmall.x * 0.3f, PopSettingsWindowSmall.y * 0.3f), togglePolyScale, Scaleicon);
        toggleReset = GUI.Toggle(new Rect(PopSettingsWindowSmall.x * 0.6f, PopSettingsWindowSmall.y * 0.3f, PopSettingsWindowSmall.x * 0.3f, PopSettingsWindowSmall.y * 0.3f), toggleReset, "Reset");

        // Keeps at most one of Front, Move, Rotate and Scale on, in that priority order. Example:
        // Move is on and the user clicks Rotate, so both are true on this pass. The Move branch
        // then clears Rotate, which means a lower-priority toggle cannot take over while a higher
        // one is set. toggleReset is outside this group.
        if (togglePolyFront) {
            togglePolyMove = false;
            togglePolyRotate = false;
            togglePolyScale = false;
        } else if (togglePolyMove) {
            togglePolyRotate = false;
            togglePolyScale = false;
            togglePolyFront = false;
        } else if (togglePolyRotate) {
            togglePolyMove = false;
            togglePolyScale = false;
            togglePolyFront = false;
        } else if (togglePolyScale) {
            togglePolyMove = false;
            togglePolyRotate = false;
            togglePolyFront = false;
        } else {
            togglePolyMove = false;
            togglePolyRotate = false;
            togglePolyScale = false;
            togglePolyFront = false;
        }
        GUI.Label(new Rect(PopSettingsWindowSmall.x * 0.05f, PopSettingsWindowSmall.y * 0.6f, PopSettingsWindowSmall.x * 0.8f, PopSettingsWindowSmall.y * 0.2f), "Speed");
        // The left value is 100 and the right value is 1, so dragging toward the right lowers the
        // speed. The range stays within 1 to 100.
        PolySpeedValue = GUI.HorizontalSlider(new Rect(PopSettingsWindowSmall.x * 0.05f, PopSettingsWindowSmall.y * 0.8f, PopSettingsWindowSmall.x * 0.8f, PopSettingsWindowSmall.y * 0.1f), PolySpeedValue, 100, 1);
        GUI.Label(new Rect(PopSettingsWindowSmall.x * 0.05f, PopSettingsWindowSmall.y * 0.85f, PopSettingsWindowSmall.x * 0.8f, PopSettingsWindowSmall.y * 0.2f), "Transparency");
        // The lower bound of 0.01 keeps PolyAlpha above zero.
        PolyAlpha = GUI.HorizontalSlider(new Rect(PopSettingsWindowSmall.x * 0.05f, PopSettingsWindowSmall.y * 1.05f, PopSettingsWindowSmall.x * 0.8f, PopSettingsWindowSmall.y * 0.1f), PolyAlpha, 0.01f, 1);
    }

    /// <summary>
    /// Clears the toggles of other modes on every pass, so while this window is drawn those tools
    /// stay off. toggleMove, toggleRotate, toggleScale and toggleDrag are left alone. The rotate
    /// buttons appear only when toggleRotate is set.
    /// </summary>
    public void DoWindowMoveRotateScale(int windowID) {
        GUI.DrawTexture(new Rect(0, 0, PopMenuWindow.x, PopMenuWindow.y), menubackground, ScaleMode.StretchToFill);
        toggleAddT = false;
        toggleRemT = false;
        toggleMoveT = false;
        toggleRotateT = false;
        toggleScaleT = false;
        togglePolypainting = false;
        toggleDragV = false;
        toggleTexture = false;
        toggleTexturepaint2 = false;
        toggleTexturepaintsrc = false;
        toggleColorpaint2 = false;
        togglePickColor = false;
        toggleBrush = false;
        toggleObj = false;
        toggleColorpaintsrc = false;
        toggleColorpaint = false;
        toggleVertGrab = false;
        togglePosLock = false;
        toggleMoveV = false;
        togglePullPush = false;
        toggleFine = false;
        toggleVertSettings = false;
        toggleCreateCombine = false;
        toggleCreateSettings = false;
        toggleCreateSphere = false;
        toggleCreateBox = false;
        toggleCreateRebuild = false;
        toggleSplit = false;
        toggleDetach = false;
        toggleClone = false;

        toggleObjectSettings = GUI.Toggle(new Rect(PopMenuWindow.x * 0.1f, PopMenuWindow.y * 0.05f, PopMenuWindow.x * 0.8f, PopMenuWindow.y * 0.12f), toggleObjectSettings, SettingIcon);
        toggleSpin = GUI.Toggle(new Rect(PopMenuWindow.x * 0.1f, PopMenuWindow.y * 0.2f, PopMenuWindow.x * 0.8f, PopMenuWindow.y * 0.1f), toggleSpin, spinnericon);
        if (toggleRotate) {
            if (GUI.Button(new Rect(PopMenuWindow.x * 0.1f, PopMenuWindow.y * 0.3f, PopMenuWindow.x * 0.8f, PopMenuWindow.y * 0.1f), rotate90icon)) {
                // The checks run in order X, Y, Z, so with X and Y both on, one press applies the
                // X turn and then the Y turn. Each turn uses Transform.Rotate's default local
                // space, so the Y turn is taken about the already-rotated axis.
                if (toggleX) plane.transform.parent.Rotate(90, 0, 0);
                if (toggleY) plane.transform.parent.Rotate(0, 90, 0);
                if (toggleZ) plane.transform.parent.Rotate(0, 0, 90);
            }
            if (GUI.Button(new Rect(PopMenuWindow.x * 0.1f, PopMenuWindow.y * 0.4f, PopMenuWindow.x * 0.8f, PopMenuWindow.y * 0.1f), rotateop90icon)) {
                if (toggleX) plane.transform.parent.Rotate(-90, 0, 0);
                if (toggleY) plane.transform.parent.Rotate(0, -90, 0);
                if (toggleZ) plane.transform.parent.Rotate(0, 0, -90);
            }
            // Reset sets the parent's world rotation straight to identity, undoing every turn at
            // once regardless of which axes are selected.
            if (GUI.Button(new Rect(PopMenuWindow.x * 0.1f, PopMenuWindow.y * 0.5f, PopMenuWindow.x * 0.8f, PopMenuWindow.y * 0.1f), Reseticon))
                plane.transform.parent.rotation = Quaternion.identity;
        }
    }

    /// <summary>
    /// Clears the toggles of other modes on every pass. Vertex tools such as toggleVertGrab,
    /// toggleMoveV, togglePullPush, toggleFine and toggleDragV are left as they are, so they
    /// survive while this window is shown.
    /// </summary>
    public void DoWindowVertices(int windowID) {
        GUI.DrawTexture(new Rect(0, 0, PopMenuWindow.x, PopMenuWindow.y), menubackground, ScaleMode.StretchToFill);
        toggleAddT = false;
        toggleRemT = false;
        toggleDrag = false;
        toggleMoveT = false;
        toggleRotateT = false;
        toggleScaleT = false;
        togglePolypainting = false;
        toggleTexture = false;
        toggleTexturepaint2 = false;
        toggleTexturepaintsrc = false;
        toggleColorpaint2 = false;
        togglePickColor = false;
        toggleBrush = false;
        toggleObj = false;
        toggleColorpaintsrc = false;
        toggleColorpaint = false;
        toggleMove = false;
        toggleRotate = false;
        toggleScale = false;
        toggleObjectSettings = false;
        toggleCreateCombine = false;
        toggleCreateSettings = false;
        toggleCreateSphere = false;
        toggleCreateBox = false;
        toggleCreateRebuild = false;
        toggleSplit = false;
        toggleDetach = false;
        toggleClone = false;

        toggleVertSettings = GUI.Toggle(new Rect(PopMenuWindow.x * 0.1f, PopMenuWindow.y * 0.05f, PopMenuWindow.x * 0.8f, PopMenuWindow.y * 0.22f), toggleVertSettings, settingsVicon);
        if (GUI.Button(new Rect(PopMenuWindow.x * 0.1f, PopMenuWindow.y * 0.27f, PopMenuWindow.x * 0.8f, PopMenuWindow.y * 0.22f), addlayericon)) gameObject.GetComponent<PaintVertices>().instantrebuild();
        togglePosLock = GUI.Toggle(new Rect(PopMenuWindow.x * 0.1f, PopMenuWindow.y * 0.49f, PopMenuWindow.x * 0.8f, PopMenuWindow.y * 0.22f), togglePosLock, lockpos);
        toggleObjLock = GUI.Toggle(new Rect(PopMenuWindow.x * 0.1f, PopMenuWindow.y * 0.71f, PopMenuWindow.x * 0.8f, PopMenuWindow.y * 0.22f), toggleObjLock, lockcubeicon);

    }
    /// <summary>
    /// Clears non-triangle toggles on every pass but keeps toggleAddT, toggleRemT, toggleDrag and
    /// the move, rotate and scale T toggles. Each action button also clears Add, Rem and Drag after
    /// it runs.
    /// </summary>
    public void DoWindowTriangles(int windowID) {
        GUI.DrawTexture(new Rect(0, 0, PopMenuWindow.x, PopMenuWindow.y), menubackground, ScaleMode.StretchToFill);
        togglePolypainting = false;
        toggleTexture = false;
        toggleTexturepaint2 = false;
        toggleTexturepaintsrc = false;
        toggleColorpaint2 = false;
        togglePickColor = false;
        toggleBrush = false;
        toggleObj = false;
        toggleDragV = false;
        toggleColorpaintsrc = false;
        toggleColorpaint = false;
        toggleMove = false;
        toggleRotate = false;
        toggleScale = false;
        toggleObjectSettings = false;
        toggleCreateCombine = false;
        toggleCreateSettings = false;
        toggleCreateSphere = false;
        toggleCreateBox = false;
        toggleCreateRebuild = false;
        toggleVertGrab = false;
        togglePosLock = false;
        toggleMoveV = false;
        togglePullPush = false;
        toggleFine = false;
        toggleVertSettings = false;
        toggleSplit = false;
        toggleDetach = false;
        toggleClone = false;

        if (GUI.Button(new Rect(PopMenuWindow.x * 0.1f, PopMenuWindow.y * 0.05f, PopMenuWindow.x * 0.8f, PopMenuWindow.y * 0.22f), Textrude)) {
            // After the extrude, the triangle handles are cleared through PaintVertices.
            plane.GetComponent<statusholder>().ExtrudeSelection();
            toggleAddT = false;
            toggleRemT = false;
            toggleDrag = false;
            gameObject.GetComponent<PaintVertices>().cleartrihandles();
        }
        if (GUI.Button(new Rect(PopMenuWindow.x * 0.1f, PopMenuWindow.y * 0.27f, PopMenuWindow.x * 0.8f, PopMenuWindow.y * 0.22f), addlayericon)) {
            gameObject.GetComponent<PaintVertices>().instantrebuild();
            toggleAddT = false;
            toggleRemT = false;
            toggleDrag = false;
        }
        if (GUI.Button(new Rect(PopMenuWindow.x * 0.1f, PopMenuWindow.y * 0.49f, PopMenuWindow.x * 0.8f, PopMenuWindow.y * 0.22f), vertincicon)) {
            gameObject.GetComponent<PaintVertices>().autosubdivideTri();
            toggleAddT = false;
            toggleRemT = false;
            toggleDrag = false;
        }

        if (plane)
            GUI.Toggle(new Rect(PopMenuWindow.x * 0.1f, PopMenuWindow.y * 0.71f, PopMenuWindow.x * 0.8f, PopMenuWindow.y * 0.22f), plane.GetComponent<statusholder>().extruded, ExtrudeLock);

        // Move, rotate and scale T override Add, Rem and Drag. Among those three, Add beats Rem
        // and Rem beats Drag. Example: with Add and Rem both true, the Add block clears Rem and
        // Drag, and the Rem block is then skipped. None of these toggles is drawn in this method.
        if (toggleMoveT || toggleRotateT || toggleScaleT) {
            toggleAddT = false;
            toggleRemT = false;
            toggleDrag = false;
        }
        if (toggleAddT) {
            toggleRemT = false;
            toggleDrag = false;
        }
        if (toggleRemT) {
            toggleAddT = false;
            toggleDrag = false;
        }
        if (toggleDrag) {
            toggleAddT = false;
            toggleRemT = false;
        }
    }
}
