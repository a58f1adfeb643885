/*
 * Draws the immediate-mode GUI contents of four tool pop-ups, for building, painting, file actions
 * and brush choice; each method takes a window id, the signature Unity's GUI.Window expects for a
 * draw callback. Each method starts by setting other tool groups' toggle fields to false, so the
 * tool group whose window is drawing keeps its modes and the others' modes switch off. The methods
 * share toggle flags, the preview texture fields and the sibling PaintVertices component, whose
 * ignoringRaycast, brushSize and plane fields they read or set. The brush windows hand the chosen
 * brush texture to PaintVertices and keep the size and opacity in hSliderValue and hSliderOpacity.
 */
using System;
using UnityEngine;

public partial class Export : MonoBehaviour
{
	public virtual void DoWindowBuild(int windowID)
	{
		// The background fills the whole window, because PopMenuWindow holds the window's width
		// and height and the rect starts at the window's own origin.
		GUI.DrawTexture(new Rect(0f, 0f, PopMenuWindow.x, PopMenuWindow.y), menubackground);
		// Turns off every paint, transform and vertex toggle on each draw, so none of them stays
		// active while the build menu is open.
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
		toggleVertGrab = false;
		togglePosLock = false;
		toggleObjectSettings = false;
		toggleMoveV = false;
		togglePullPush = false;
		toggleFine = false;
		toggleDragV = false;
		toggleVertSettings = false;
		// Rows are stacked at 0.05, 0.18, 0.31 and so on of the window height, each 0.13 high, so
		// the seventh row at 0.83 ends at 0.96 of the height.
		toggleCreateSphere = GUI.Toggle(new Rect(PopMenuWindow.x * 0.1f, PopMenuWindow.y * 0.05f, PopMenuWindow.x * 0.8f, PopMenuWindow.y * 0.13f), toggleCreateSphere, createsphobj);
		toggleCreateBox = GUI.Toggle(new Rect(PopMenuWindow.x * 0.1f, PopMenuWindow.y * 0.18f, PopMenuWindow.x * 0.8f, PopMenuWindow.y * 0.13f), toggleCreateBox, createbox);
		toggleCreateRebuild = GUI.Toggle(new Rect(PopMenuWindow.x * 0.1f, PopMenuWindow.y * 0.31f, PopMenuWindow.x * 0.8f, PopMenuWindow.y * 0.13f), toggleCreateRebuild, Rebuildicon);
		toggleCreateCombine = GUI.Toggle(new Rect(PopMenuWindow.x * 0.1f, PopMenuWindow.y * 0.44f, PopMenuWindow.x * 0.8f, PopMenuWindow.y * 0.13f), toggleCreateCombine, comboicon);
		if (GUI.Button(new Rect(PopMenuWindow.x * 0.1f, PopMenuWindow.y * 0.57f, PopMenuWindow.x * 0.8f, PopMenuWindow.y * 0.13f), vertincicon))
		{
			StartCoroutine(gameObject.GetComponent<PaintVertices>().AddLayer());
		}
		toggleSmooth = GUI.Toggle(new Rect(PopMenuWindow.x * 0.1f, PopMenuWindow.y * 0.7f, PopMenuWindow.x * 0.8f, PopMenuWindow.y * 0.13f), toggleSmooth, smoothicon);
		toggleDelete = GUI.Toggle(new Rect(PopMenuWindow.x * 0.1f, PopMenuWindow.y * 0.83f, PopMenuWindow.x * 0.8f, PopMenuWindow.y * 0.13f), toggleDelete, deleteicon);
		// This block runs on every call of the window function while the box toggle stays on and
		// PaintVertices is not ignoring raycasts, not once per click.
		if (toggleCreateBox)
		{
			if (!gameObject.GetComponent<PaintVertices>().ignoringRaycast)
			{
				// The texture's name picks the action: a texture named "objfiletype" starts an OBJ
				// import through Example2 on the rebuilder's object, and any other name passes
				// creategameobject to basemodels, but only when creategameobject is set.
				if (createbox.name != "objfiletype")
				{
					if (creategameobject)
					{
						gameObject.GetComponent<PaintVertices>().basemodels(creategameobject);
					}
				}
				else if (createbox.name == "objfiletype")
				{
					rebuilder.gameObject.GetComponent<Example2>().ImportOBJ();
				}
			}
		}
		// The texture scroll component's enabled state follows toggleObj2 on every draw, so it is
		// on exactly while that flag is true.
		if (toggleObj2)
		{
			gameObject.GetComponent<GUITouchScrollJStextures>().enabled = true;
		}
		if (!toggleObj2)
		{
			gameObject.GetComponent<GUITouchScrollJStextures>().enabled = false;
		}
	}

	public virtual void DoWindowPaint(int windowID)
	{
		GUI.DrawTexture(new Rect(0f, 0f, PopMenuWindow.x, PopMenuWindow.y), menubackground);
		// Turns off the transform, vertex and create toggles, so only paint-related modes survive
		// while this window draws.
		toggleMoveT = false;
		toggleRotateT = false;
		toggleScaleT = false;
		toggleMove = false;
		toggleRotate = false;
		toggleScale = false;
		toggleObjectSettings = false;
		toggleMoveV = false;
		togglePullPush = false;
		toggleFine = false;
		toggleVertGrab = false;
		togglePosLock = false;
		toggleVertSettings = false;
		toggleCreateCombine = false;
		toggleCreateSettings = false;
		toggleCreateSphere = false;
		toggleCreateBox = false;
		toggleCreateRebuild = false;
		toggleSplit = false;
		toggleDetach = false;
		toggleClone = false;
		toggleDragV = false;
		togglePolypainting = GUI.Toggle(new Rect(PopMenuWindow.x * 0.1f, PopMenuWindow.y * 0f, PopMenuWindow.x * 0.8f, PopMenuWindow.y * 0.1f), togglePolypainting, PicSprayicon);
		toggleTexture = GUI.Toggle(new Rect(PopMenuWindow.x * 0.1f, PopMenuWindow.y * 0.1f, PopMenuWindow.x * 0.8f, PopMenuWindow.y * 0.23f), toggleTexture, stexture);
		// The texture source toggle takes precedence over the color source, the texture-paint
		// source and the object texture, which are cleared together.
		if (toggleTexture)
		{
			toggleColorpaintsrc = false;
			toggleTexturepaintsrc = false;
			toggleObj = false;
		}
		// showtexture decides which branch manages the preview textures: the first recopies when
		// the source changes, and the second only fills in a missing preview.
		if (showtexture)
		{
			toggleColorpaint2 = GUI.Toggle(new Rect(PopMenuWindow.x * 0.1f, PopMenuWindow.y * 0.33f, PopMenuWindow.x * 0.8f, PopMenuWindow.y * 0.13f), toggleColorpaint2, Changeicon);
			if (toggleTexturepaint)
			{
				togglePickColor = false;
				toggleColorpaint = false;
			}
			if (toggleTexturepaintsrc)
			{
				toggleColorpaintsrc = false;
				toggleTexture = false;
				toggleObj = false;
			}
			if (toggleTexturepaint2)
			{
				if (!toggleColorpaint)
				{
					// The normal-map preview follows texturepaintBump. It is cleared when there is
					// no bump map and copied when the bump map has changed or the preview is gone,
					// so the preview is a copy and not the source asset.
					if (!texturepaintBump)
					{
						Previewnormalmap = null;
					}
					if (texturepaintBump && (texturepaintBump != Previewnormalmapsource || !Previewnormalmap))
					{
						Previewnormalmap = (Texture2D)UnityEngine.Object.Instantiate(texturepaintBump);
						Previewnormalmapsource = texturepaintBump;
					}
				}
				// A new copy is made only when the source texture differs from the one the preview
				// was copied from, or the preview is gone. Each copy is a new texture object.
				if (!toggleColorpaint && texturepaint && (texturepaint != Previewtexturepaintsource || !Previewtexturepaint))
				{
					Previewtexturepaint = (Texture2D)UnityEngine.Object.Instantiate(texturepaint);
					Previewtexturepaintsource = texturepaint;
				}
				toggleColorpaintsrc = false;
				toggleTexturepaintsrc = false;
			}
		}
		else
		{
			toggleColorpaint2 = GUI.Toggle(new Rect(PopMenuWindow.x * 0.1f, PopMenuWindow.y * 0.33f, PopMenuWindow.x * 0.8f, PopMenuWindow.y * 0.13f), toggleColorpaint2, Changeicon);
			GUI.contentColor = colorp;
			Color color = GUI.contentColor;
			color.a = 1f;
			GUI.contentColor = color;
			if (toggleColorpaint2)
			{
				// Unlike the other branch, these copies are made only when the preview is missing;
				// a changed source is not recopied here, and the source fields are not updated.
				if (!toggleColorpaint && texturepaintBump && !Previewnormalmap)
				{
					Previewnormalmap = (Texture2D)UnityEngine.Object.Instantiate(texturepaintBump);
				}
				if (texturepaint && !Previewtexturepaint)
				{
					Previewtexturepaint = (Texture2D)UnityEngine.Object.Instantiate(texturepaint);
				}
				// Color change mode excludes texture paint and color picking, and when it is off,
				// color picking excludes both change modes.
				toggleTexturepaint2 = false;
				togglePickColor = false;
				toggleColorpaintsrc = false;
				toggleTexturepaintsrc = false;
			}
			else if (togglePickColor)
			{
				toggleTexturepaint2 = false;
				toggleColorpaint2 = false;
				toggleColorpaintsrc = false;
				toggleTexturepaintsrc = false;
			}
			if (toggleColorpaintsrc)
			{
				toggleTexture = false;
				toggleObj = false;
				toggleTexturepaintsrc = false;
			}
		}
		// Restores white content color so the controls drawn after this point are not tinted.
		GUI.contentColor = Color.white;
		if (GUI.Button(new Rect(PopMenuWindow.x * 0.1f, PopMenuWindow.y * 0.46f, PopMenuWindow.x * 0.8f, PopMenuWindow.y * 0.1f), gameObject.GetComponent<PaintVertices>().plane.name))
		{
		}
		// The object texture path reuses existing textures directly: the preview normal map
		// becomes the plane's generatedNormal itself, not a copy, and objtexture fills the paint
		// preview only when that preview is null.
		toggleObj = GUI.Toggle(new Rect(PopMenuWindow.x * 0.1f, PopMenuWindow.y * 0.56f, PopMenuWindow.x * 0.8f, PopMenuWindow.y * 0.23f), toggleObj, objtexture);
		if (toggleObj)
		{
			if (!toggleColorpaint)
			{
				if (!plane.GetComponent<statusholder>().generatedNormal)
				{
					Previewnormalmap = null;
				}
				if (plane.GetComponent<statusholder>().generatedNormal && plane.GetComponent<statusholder>().generatedNormal != Previewnormalmap)
				{
					Previewnormalmap = plane.GetComponent<statusholder>().generatedNormal;
				}
			}
			if (!toggleColorpaint && objtexture && Previewtexturepaint == null)
			{
				Previewtexturepaint = objtexture;
			}
			toggleTexture = false;
			toggleTexturepaintsrc = false;
			toggleColorpaintsrc = false;
		}
		// The brush toggle shows PaintVertices.brushSize, the texture chosen in a brush window, as
		// its icon.
		toggleBrush = GUI.Toggle(new Rect(PopMenuWindow.x * 0.1f, PopMenuWindow.y * 0.79f, PopMenuWindow.x * 0.8f, PopMenuWindow.y * 0.2f), toggleBrush, gameObject.GetComponent<PaintVertices>().brushSize);
		// While color paint is on, PaintVertices is told to ignore raycasts.
		if (toggleColorpaint)
		{
			gameObject.GetComponent<PaintVertices>().ignoringRaycast = true;
		}
	}

	public virtual void DoWindowFile(int windowID)
	{
		// Each draw of the file menu sets polyon and makes PaintVertices ignore raycasts.
		polyon = true;
		gameObject.GetComponent<PaintVertices>().ignoringRaycast = true;
		// Buttons are placed in units scaled by Screen size over Screenwidthsize and
		// Screenheightsize; they sit 40 units apart and are 30 high, leaving a 10-unit gap. When
		// Screen.height equals Screenheightsize, the first button's top is 10 pixels.
		if (GUI.Button(new Rect(Screen.width * 5 / Screenwidthsize, Screen.height * 10 / Screenheightsize, Screen.width * 90 / Screenwidthsize, Screen.height * 30 / Screenheightsize), importicon))
		{
			// Import leaves the editor and loads the "sidescrollselect" scene.
			Application.LoadLevel("sidescrollselect");
		}
		if (GUI.Button(new Rect(Screen.width * 5 / Screenwidthsize, Screen.height * 50 / Screenheightsize, Screen.width * 90 / Screenwidthsize, Screen.height * 30 / Screenheightsize), exporticon))
		{
			// paid decides which window Export opens: the export window when true, the buy window
			// when false.
			if (paid)
			{
				doWindowExport = !doWindowExport;
			}
			if (!paid)
			{
				buywindow = !buywindow;
			}
		}
		if (GUI.Button(new Rect(Screen.width * 5 / Screenwidthsize, Screen.height * 90 / Screenheightsize, Screen.width * 90 / Screenwidthsize, Screen.height * 30 / Screenheightsize), camicon))
		{
			doWindowSettings = !doWindowSettings;
		}
		if (GUI.Button(new Rect(Screen.width * 5 / Screenwidthsize, Screen.height * 130 / Screenheightsize, Screen.width * 90 / Screenwidthsize, Screen.height * 30 / Screenheightsize), Findicon))
		{
			toggleGameObjectList = !toggleGameObjectList;
		}
		if (GUI.Button(new Rect(Screen.width * 5 / Screenwidthsize, Screen.height * 170 / Screenheightsize, Screen.width * 90 / Screenwidthsize, Screen.height * 30 / Screenheightsize), snapicon))
		{
			doScreenShot = !doScreenShot;
		}
		if (GUI.Button(new Rect(Screen.width * 5 / Screenwidthsize, Screen.height * 210 / Screenheightsize, Screen.width * 90 / Screenwidthsize, Screen.height * 30 / Screenheightsize), legendicon))
		{
			doWindowInstruct = !doWindowInstruct;
		}
		if (GUI.Button(new Rect(Screen.width * 5 / Screenwidthsize, Screen.height * 250 / Screenheightsize, Screen.width * 90 / Screenwidthsize, Screen.height * 30 / Screenheightsize), exiticon))
		{
			((AudioSource)audio).Stop();
			// Exit stops this object's audio and flips PaintVertices.exitwindow, so a second press
			// hides the exit window again.
			gameObject.GetComponent<PaintVertices>().exitwindow = !gameObject.GetComponent<PaintVertices>().exitwindow;
		}
	}

	public virtual void DoWindowBrush2(int windowID)
	{
		// Opening a brush window clears both paint source toggles and makes PaintVertices ignore
		// raycasts until a brush is picked.
		toggleColorpaintsrc = false;
		toggleTexturepaintsrc = false;
		gameObject.GetComponent<PaintVertices>().ignoringRaycast = true;
		Texture2D texture2D = brushtexture[0];
		Texture2D texture2D2 = brushtexture[1];
		// Three fixed brush buttons 50 units wide sit at x = 10, 60 and 110, with widths scaled by
		// hSliderScreenSize. Picking one sets it as PaintVertices.brushSize, lets raycasts through
		// again and flips toggleBrush, which closes or opens the brush toggle.
		if (GUI.Button(new Rect(Screen.width * 10 / Screenwidthsize, Screen.height * 20 / Screenheightsize, Screen.width * 50 * hSliderScreenSize / Screenwidthsize, Screen.height * 50 / Screenheightsize), brushtexture[0]))
		{
			gameObject.GetComponent<PaintVertices>().brushSize = brushtexture[0];
			gameObject.GetComponent<PaintVertices>().ignoringRaycast = false;
			toggleBrush = !toggleBrush;
		}
		if (GUI.Button(new Rect(Screen.width * 60 * hSliderScreenSize / Screenwidthsize, Screen.height * 20 / Screenheightsize, Screen.width * 50 * hSliderScreenSize / Screenwidthsize, Screen.height * 50 / Screenheightsize), brushtexture[1]))
		{
			gameObject.GetComponent<PaintVertices>().brushSize = brushtexture[1];
			gameObject.GetComponent<PaintVertices>().ignoringRaycast = false;
			toggleBrush = !toggleBrush;
		}
		if (GUI.Button(new Rect(Screen.width * 110 * hSliderScreenSize / Screenwidthsize, Screen.height * 20 / Screenheightsize, Screen.width * 50 * hSliderScreenSize / Screenwidthsize, Screen.height * 50 / Screenheightsize), brushtexture[2]))
		{
			gameObject.GetComponent<PaintVertices>().brushSize = brushtexture[2];
			gameObject.GetComponent<PaintVertices>().ignoringRaycast = false;
			toggleBrush = !toggleBrush;
		}
		GUI.Label(new Rect(Screen.width * 10 / Screenwidthsize, Screen.height * 70 / Screenheightsize, Screen.width * 100 * hSliderScreenSize / Screenwidthsize, Screen.height * 20 / Screenheightsize), "Brush Size ");
		// Brush size runs from 0.01 to 1 on the slider; the text field next to it shows the same
		// value in at most 5 characters, such as "0.125".
		hSliderValue = GUI.HorizontalSlider(new Rect(Screen.width * 10 / Screenwidthsize, Screen.height * 90 / Screenheightsize, Screen.width * 150 * hSliderScreenSize / Screenwidthsize, Screen.height * 30 / Screenheightsize), hSliderValue, 0.01f, 1f);
		string sizeText = hSliderValue.ToString();
		// The field text is rebuilt from hSliderValue on every call, so a typed value is parsed
		// back into hSliderValue straight away and an empty field leaves the value unchanged.
		sizeText = GUI.TextField(new Rect(Screen.width * 110 * hSliderScreenSize / Screenwidthsize, Screen.height * 70 / Screenheightsize, Screen.width * 40 * hSliderScreenSize / Screenwidthsize, Screen.height * 20 / Screenheightsize), sizeText, 5);
		if (!string.IsNullOrEmpty(sizeText))
		{
			hSliderValue = float.Parse(sizeText);
		}
		GUI.Label(new Rect(Screen.width * 10 / Screenwidthsize, Screen.height * 130 / Screenheightsize, Screen.width * 100 * hSliderScreenSize / Screenwidthsize, Screen.height * 20 / Screenheightsize), "Opacity ");
		// Opacity uses the same slider and text pairing with a range of 0 to 1.
		hSliderOpacity = GUI.HorizontalSlider(new Rect(Screen.width * 10 / Screenwidthsize, Screen.height * 150 / Screenheightsize, Screen.width * 150 * hSliderScreenSize / Screenwidthsize, Screen.height * 30 / Screenheightsize), hSliderOpacity, 0f, 1f);
		string opacityText = hSliderOpacity.ToString();
		opacityText = GUI.TextField(new Rect(Screen.width * 110 * hSliderScreenSize / Screenwidthsize, Screen.height * 130 / Screenheightsize, Screen.width * 40 / Screenwidthsize, Screen.height * 20 / Screenheightsize), opacityText, 5);
		if (!string.IsNullOrEmpty(opacityText))
		{
			hSliderOpacity = float.Parse(opacityText);
		}
	}

	public virtual void DoWindowBrush(int windowID)
	{
		toggleColorpaintsrc = false;
		toggleTexturepaintsrc = false;
		toggleCreateSphere = false;
		// Each brush cell is 0.4 of the window width and 0.25 of its height, while the scroll view
		// shows 0.8 of the width, so two brushes are visible at once. With PopSettingsWindowMed.x
		// = 500, cells are 200 wide and the view is 400.
		rowSize.x = PopSettingsWindowMed.x * 0.4f;
		rowSize.y = PopSettingsWindowMed.y * 0.25f;
		PWindowsize.y = Screen.height;
		PWindowsize.x = Screen.width;
		Windowsize.y = Screen.height;
		int length = brushtexture.Length;
		// The window size and margin fields are recomputed from the screen size on every draw, and
		// Windowsize.x grows by 360 scaled units for each brush texture.
		Windowsize.x = Screen.width * brushtexture.Length * 360 / Screenwidthsize;
		Windowmargin.x = -Screen.width * 150 / Screenheightsize;
		Texture2D texture2D = brushtexture[0];
		Texture2D texture2D2 = brushtexture[1];
		Rect position = new Rect(PopSettingsWindowMed.x * 0.1f, PopSettingsWindowMed.y * 0.1f, PopSettingsWindowMed.x * 0.8f, PopSettingsWindowMed.y * 0.33f);
		// The scrollable content is one row as wide as all brushes together; five brushes give 5 ×
		// 0.4 = 2.0 window widths.
		Rect viewRect = new Rect(0f, 0f, length * rowSize.x, rowSize.y);
		// rScrolltouch keeps this draw's scroll area rect.
		rScrolltouch = position;
		scrollPosition4 = GUI.BeginScrollView(position, scrollPosition4, viewRect, false, false);
		gameObject.GetComponent<PaintVertices>().ignoringRaycast = true;
		Rect brushButton = new Rect(0f, 0f, rowSize.x, rowSize.y);
		for (int i = 0; i < brushtexture.Length; i++)
		{
			// Picking a brush works as in DoWindowBrush2: it becomes PaintVertices.brushSize,
			// raycasts are enabled and toggleBrush flips.
			if (GUI.Button(brushButton, brushtexture[i]))
			{
				gameObject.GetComponent<PaintVertices>().brushSize = brushtexture[i];
				gameObject.GetComponent<PaintVertices>().ignoringRaycast = false;
				toggleBrush = !toggleBrush;
			}
			// Each button is placed one cell width to the right of the previous one inside the
			// scroll content.
			brushButton.x += rowSize.x;
		}
		GUI.EndScrollView();
		GUI.Label(new Rect(PopSettingsWindowMed.x * 0.1f, PopSettingsWindowMed.y * 0.5f, PopSettingsWindowMed.x * 0.8f, PopSettingsWindowMed.y * 0.1f), "Brush Size ");
		hSliderValue = GUI.HorizontalSlider(new Rect(PopSettingsWindowMed.x * 0.1f, PopSettingsWindowMed.y * 0.63f, PopSettingsWindowMed.x * 0.8f, PopSettingsWindowMed.y * 0.1f), hSliderValue, 0.01f, 1f);
		string sizeText = hSliderValue.ToString();
		// The size and opacity text fields sit in the right 0.2 of the window, level with their
		// labels; they are rebuilt from the slider values and parsed back in the same way as in
		// DoWindowBrush2.
		sizeText = GUI.TextField(new Rect(PopSettingsWindowMed.x * 0.75f, PopSettingsWindowMed.y * 0.5f, PopSettingsWindowMed.x * 0.2f, PopSettingsWindowMed.y * 0.1f), sizeText, 5);
		if (!string.IsNullOrEmpty(sizeText))
		{
			hSliderValue = float.Parse(sizeText);
		}
		GUI.Label(new Rect(PopSettingsWindowMed.x * 0.1f, PopSettingsWindowMed.y * 0.73f, PopSettingsWindowMed.x * 0.8f, PopSettingsWindowMed.y * 0.1f), "Opacity ");
		hSliderOpacity = GUI.HorizontalSlider(new Rect(PopSettingsWindowMed.x * 0.1f, PopSettingsWindowMed.y * 0.86f, PopSettingsWindowMed.x * 0.8f, PopSettingsWindowMed.y * 0.1f), hSliderOpacity, 0f, 1f);
		string opacityText = hSliderOpacity.ToString();
		opacityText = GUI.TextField(new Rect(PopSettingsWindowMed.x * 0.75f, PopSettingsWindowMed.y * 0.73f, PopSettingsWindowMed.x * 0.2f, PopSettingsWindowMed.y * 0.1f), opacityText, 5);
		if (!string.IsNullOrEmpty(opacityText))
		{
			hSliderOpacity = float.Parse(opacityText);
		}
	}
}
