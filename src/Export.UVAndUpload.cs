/*
 * Part of the Export MonoBehaviour that runs several immediate-mode GUI windows and coroutines.
 * The UV window draws the plane's texture and its UV points, lets the user drag-select and move
 * UVs, and applies projection, scale, translate and rotate operations through UVEditorC. The
 * capture coroutines read the screen into a texture and post it as a PNG form to screenShotURL.
 * The rebuild coroutine exports mesh1 to a cache file and hands its path to Example2 through
 * PlayerPrefs. DoWindowUV fills windowRects for updateSelection to read, preview fills onlinetex
 * for DoWindowAgreement to send, and upload sets successwindow for DoWindowOK to clear.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
public partial class Export  :  MonoBehaviour {
	/// <summary>
	/// Window callback for the result dialog. It clears doWindowFile on every call, and its OK
	/// button clears both the success and fail flags. Only the button's x is scaled by
	/// hSliderScreenSize; its other sizes scale with the screen over Screenwidthsize and
	/// Screenheightsize.
	/// </summary>
	public virtual void DoWindowOK(int windowID) {
			doWindowFile =  false;
		if(GUI.Button(new Rect((Screen.width * 60) * hSliderScreenSize / Screenwidthsize, Screen.height * 50 / Screenheightsize, Screen.width * 80 / Screenwidthsize, Screen.height * 20 / Screenheightsize), okicon)) {
			successwindow =  false;
			failwindow =  false;
		}
	}
	/// <summary>
	/// Exports mesh1 into a "cached" folder, waits, and then rebuilds from the exported file. The
	/// progress dialog is hidden on both exit paths. The folder is under persistentDataPath on
	/// Android and under dataPath elsewhere.
	/// </summary>
	public virtual IEnumerator rebuild() {
			EtceteraAndroid.showProgressDialog(("Rebuilding"), ("Please Wait..."));
			string cachepath;
		if(Application.platform == RuntimePlatform.Android) {
			cachepath =  (Application.persistentDataPath + ("/"));
		}
		else {
			cachepath =  (Application.dataPath + ("/"));
		}
		cachepath =  (cachepath + ("cached") + ("/"));
		Directory.CreateDirectory(cachepath);
		if(mesh1) {
			EditorObjExporter2string.ExportWholeSelectionToSingle(mesh1, (cachepath + ("cachere")));
		}
		// A fixed two-second wait stands between the export call and the existence check; the
		// coroutine does not wait on the export itself.
		yield return new WaitForSeconds(2);
		// The export is given "cachere" but the check looks for "cachere.dxmd". If mesh1 is
		// missing, nothing is exported, and this branch depends only on whether that file is left
		// from an earlier export. When the file is absent, mesh1 is kept and nothing is rebuilt.
		if(File.Exists((cachepath + ("cachere.dxmd")))) {
			Destroy(mesh1);
		}
		else {
			EtceteraAndroid.hideProgressDialog();
			yield break;
		}
		// The path is stored under the "GameObj" key before Rebuild is called.
		PlayerPrefs.SetString(("GameObj"), (cachepath + ("cachere.dxmd")));
		rebuilder.gameObject.GetComponent<Example2>().Rebuild();
		toggleCreateRebuild  = false;
		EtceteraAndroid.hideProgressDialog();
	}
	/// <summary>
	/// Builds a grey map from the brightness of each source pixel. With grayscale g the output is
	/// (g,g,g,1), or (1-g,1-g,1-g,1) when invert is set; for example g = 0.25 gives 0.25, or 0.75
	/// when inverted. The source must be CPU-readable for GetPixel. The result has mipmaps and is
	/// sent to the GPU once by Apply after the loops.
	/// </summary>
	public virtual Texture2D GenerateDisplaceMap(Texture2D source, float strength, bool invert) {
			var newmap =  (new Texture2D(source.width, source.height, TextureFormat.ARGB32, true));
		for (int y = 0; y < newmap.height; y++) {
			for (int x = 0; x < newmap.width; x++) {
				Color newcolor;
				if (invert) {
					newcolor =  Color.Lerp(Color.white, Color.black, source.GetPixel(x, y).grayscale);
				}
				else {
				newcolor =  Color.Lerp(Color.black, Color.white, source.GetPixel(x, y).grayscale);
				}

				newmap.SetPixel(x, y, newcolor);
			}
		}
		newmap.Apply();
		return (newmap);
	}
	/// <summary>
	/// Captures the whole screen and posts it as a PNG. The menus are hidden, PPtransform is shrunk
	/// to zero and ads are hidden for unpaid users, so none of them show in the capture.
	/// </summary>
	public virtual IEnumerator UploadPic() {
		doScreenShot =  false;
		if(plane.GetComponent(typeof(statusholder))) 
		plane.GetComponent<statusholder>().Showmenu =  false;
		Showmenu =  false;
		gameObject.GetComponent<PaintVertices>().PPtransform.localScale =  Vector3.zero;
		if(!paid) {
			AdvertisementHandler.HideAds();
		}
		yield return new WaitForSeconds(2);
		// ReadPixels must run after the frame has finished rendering, so the coroutine waits for
		// the end of the frame after the two-second delay.
		yield return new WaitForEndOfFrame();
			var width =  Screen.width;
			var height =  Screen.height;
			var tex =  (new Texture2D(width, height, TextureFormat.RGB24, false));
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		tex.Apply();
			var bytes =  (tex.EncodeToPNG());
		// The PNG bytes are already encoded, so the capture texture is destroyed here to free it.
		Destroy(tex);
			var form =  (new WWWForm());
		form.AddField(("action"), ("Upload Image"));
		form.AddBinaryData(("fileUpload"), bytes, ("screenShot.png"), ("image/png"));
			var w =  (new WWW(screenShotURL, form));
		// Yielding the WWW suspends the coroutine until the request finishes. Only the outcome is
		// printed here; unlike upload, this path does not set successwindow.
		yield return w;
		if(w.error != null) {
			print(w.error);
		}
		else {
			print(("Finished Uploading Screenshot"));
		}
		// Menus and ads come back two seconds after the request finishes. PPtransform's scale is
		// not restored here.
		yield return new WaitForSeconds(2);
		Showmenu =  true;
		if(!paid) {
			AdvertisementHandler.ShowAds();
		}
		if(plane.GetComponent(typeof(statusholder))) 
		plane.GetComponent<statusholder>().Showmenu =  true;
	}
	/// <summary>
	/// Asks the user whether to submit the texture that preview captured into onlinetex. Either
	/// button destroys onlinetex and closes the dialog, so preview has to run again before the next
	/// submission.
	/// </summary>
	public virtual void DoWindowAgreement(int windowID) {
		GUI.Label(new Rect((Screen.width * 10) * hSliderScreenSize / Screenwidthsize, Screen.height * 20 / Screenheightsize, (Screen.width * 190) * hSliderScreenSize / Screenwidthsize, Screen.height * 100 / Screenheightsize), onlinetex);
		GUI.Label(new Rect((Screen.width * 10) * hSliderScreenSize / Screenwidthsize, Screen.height * 130 / Screenheightsize, (Screen.width * 190) * hSliderScreenSize / Screenwidthsize, Screen.height * 20 / Screenheightsize), ("Submit Your ArtWork?"));
		Texture2D uploadtexture;
		if(GUI.Button(new Rect((Screen.width * 40) * hSliderScreenSize / Screenwidthsize, Screen.height * 150 / Screenheightsize, (Screen.width * 50) * hSliderScreenSize / Screenwidthsize, Screen.height * 30 / Screenheightsize), ("Yes"))) {
			uploadtexture =  onlinetex;
				// The texture is encoded to PNG before it is destroyed, because the bytes must be
				// taken while it still exists. The send itself runs in the upload coroutine.
				var bytes =  uploadtexture.EncodeToPNG();
			Destroy(uploadtexture);
				var form =  (new WWWForm());
			form.AddField(("action"), ("Upload Image"));
			form.AddBinaryData(("fileUpload"), bytes, ("screenShot.png"), ("image/png"));
			StartCoroutine(upload(form));
			doAgreement  = false;
		}
		if(GUI.Button(new Rect((Screen.width * 130) * hSliderScreenSize / Screenwidthsize, Screen.height * 150 / Screenheightsize, (Screen.width * 50) * hSliderScreenSize / Screenwidthsize, Screen.height * 30 / Screenheightsize), ("No"))) {
			uploadtexture =  onlinetex;
			Destroy(uploadtexture);
			doAgreement  = false;
		}
	}
	/// <summary>
	/// Draws the UV editor. Each call rebuilds the marker rectangles from the mesh UVs, handles the
	/// mouse events for box selection and dragging, and draws the projection, tiling and transform
	/// controls inside a scroll view.
	/// </summary>
	public virtual void DoWindowUV(int windowID) {
		GUI.skin =  ExtraSkin;
		// Only the button font size is compared, and it gates every other skin change. For
		// example, a 1920x1080 screen gives 1080/28 = 38 by integer division.
		if(GUI.skin.button.fontSize != Mathf.Min(Screen.width, Screen.height) / (28)) {
			GUI.skin.button.fontSize =  Mathf.Min(Screen.width, Screen.height) / (28);
			GUI.skin.button.wordWrap =  true;
			GUI.skin.label.wordWrap =  true;
			GUI.skin.box.wordWrap =  true;
			GUI.skin.toggle.wordWrap =  true;
			GUI.skin.textArea.fontSize =  Mathf.Min(Screen.width, Screen.height) / (28);
			GUI.skin.box.fontSize =  Mathf.Min(Screen.width, Screen.height) / (28);
			GUI.skin.window.fontSize =  Mathf.Min(Screen.width, Screen.height) / (28);
			GUI.skin.toggle.fontSize =  Mathf.Min(Screen.width, Screen.height) / (28);
			GUI.skin.label.fontSize =  Mathf.Min(Screen.width, Screen.height) / (28);
		}
		toggleColorpaintsrc  = false;
		toggleTexturepaintsrc  = false;
			Mesh mesh;
		// MeshFilter.mesh gives this renderer its own mesh, and mesh.uv returns a copy of the
		// array. Edits to uvmap take effect only when they are assigned back, as the drag branch
		// does.
		mesh =  (plane.GetComponent<MeshFilter>().mesh);
			var uvmap =  (mesh.uv);
		// The array is reallocated on every call with one rect per UV. Entries are filled only
		// while drawUV is on; otherwise they stay zero rects, and updateSelection tests only the
		// 5% offset point for each of them.
		windowRects = new Rect[(uvmap.Length)];
		if(style == null) {
			style = new GUIStyle();
			style.normal.textColor = Color.yellow;
			style.hover.textColor =  Color.red;
			style.onHover.textColor =  Color.red;
			style.fontSize = 24;
		}
		if(plane.renderer.material.mainTexture) {
			GUI.DrawTexture(new Rect(PopWindow.x * (0.04f), PopWindow.y * (0.065f), PopWindow.x * (0.9f), PopWindow.y * (0.6f)), plane.renderer.material.mainTexture);
		}
		GUI.color =  Color.red;
		if(drawUV) {
			for (var i = 0; i < (uvmap.Length); i++) {
				// Maps each UV to window pixels. v is flipped because GUI y grows downward. For
				// example, with PopWindow (500,400), uv (0.5,0.25) gives x = 225 and y = 0.75 *
				// 240 = 180.
				windowRects[i] = new Rect(uvmap[i].x * (PopWindow.x * (0.9f)), (1 - uvmap[i].y) * (PopWindow.y * (0.6f)), PopWindow.x * (0.1f), PopWindow.y * (0.1f));
				GUI.Label(windowRects[i], ("*"));
			}
		}
		GUI.color =  Color.white;
		// onetime keeps later MouseDown events from resetting the anchor until MouseUp. Positions
		// are divided by 512 to turn pixels into UV units, with y flipped against the screen
		// height, so dragging 51.2 pixels moves a UV by 0.1.
		if(Event.current.rawType == EventType.MouseDown && !onetime) {
			if(selection.Count == 0) {
				selection.Clear();
			}
			startX =  Event.current.mousePosition.x;
			startY =  Event.current.mousePosition.y;
			endY =  startY;
			endX =  startX;
			endpos1.x =  Event.current.mousePosition.x / (512);
			endpos1.y =  (Screen.height - Event.current.mousePosition.y) / (512);
			startpos1 =  endpos1;
			onetime  = true;
		}
		if(Event.current.rawType == EventType.MouseDrag) {
			endX =  Event.current.mousePosition.x;
			endY =  Event.current.mousePosition.y;
			moveresults =  Vector2.zero;
			endpos1.x =  Event.current.mousePosition.x / (512);
			endpos1.y =  (Screen.height - Event.current.mousePosition.y) / (512);
			// startpos1 is moved up to endpos1 after every move, so each drag event adds only the
			// movement since the last event, not the total since MouseDown.
			if(startpos1 != endpos1) {
			moveresults =  (endpos1 - startpos1);
			}
			if(selection.Count > 0) {
				for (var i = 0; i < (selection.Count); i++) {
						int j;
						j =  selection[i];
					uvmap[j] = (uvmap[j] + moveresults);
				}
				// While UVs are being moved the box coordinates are zeroed, so no selection box is
				// drawn.
				startX =  startY =  endX =  endY =  0;
				startpos1 =  endpos1;
				mesh.uv = uvmap;
			}
		}
		// Both branches can run on one release. After a move, the selection is cleared and
		// updateSelection then runs with the coordinates already zeroed. Without a selection, the
		// dragged box picks the UVs, and the next drag moves them.
		if(Event.current.rawType == EventType.MouseUp) {
			if(selection.Count > 0) {
				selection.Clear();
				startX =  startY =  endX =  endY =  0;
			}
			if(selection.Count == 0) {
				updateSelection();
				startX =  startY =  endX =  endY =  0;
			}
			if(onetime) {
				onetime  = false;
			}
		}
		if(selectionRect == null) {
			selectionRect = new Texture2D(1, 1);
		}
		// The 1x1 texture is created once but recoloured and uploaded on every call. It is
		// stretched over the selection box with half alpha.
		selectionRect.SetPixel(0, 0, new Color(0.3f, 0.3f, 0.5f, 0.5f));
		selectionRect.Apply();
		GUI.DrawTexture(getSelectionBox(), selectionRect);
		// The cast throws if the main texture is not a Texture2D.
		if(plane.renderer.material.mainTexture && UVEditorC.texsize != plane.renderer.material.mainTexture) {
		UVEditorC.texsize =  (Texture2D)(plane.renderer.material.mainTexture);
		}
		Rect scrollViewRect;
		scrollViewRect =  new Rect(PopWindow.x * (0.05f), PopWindow.y * (0.6f), PopWindow.x * (0.9f), PopWindow.y * (0.3f));
		Rect viewAreaRect;
		viewAreaRect =  new Rect(0, 0, PopWindow.x * (1.2f), PopWindow.y * (1.3f));
		scrollPosition3 =  GUI.BeginScrollView(scrollViewRect, scrollPosition3, viewAreaRect, (false), (false));
		// The checker button shows only while the current texture's name differs from checkuv's.
		// It keeps a copy of the current texture in textureholder and puts on a copy of checkuv.
		// "(Clone)" is removed so the names match on the next call, which shows the restore button
		// below in the same rect instead.
		if(plane.renderer.material.mainTexture && (checkuv.name != plane.renderer.material.mainTexture.name) && GUI.Button(new Rect(PopWindow.x * (1.2f) * (0.4f), PopWindow.y * (0), PopWindow.x * (0.2f), PopWindow.y * (0.2f)), checkuv)) {
		textureholder = (Texture2D)(Instantiate(plane.renderer.material.mainTexture));
		plane.renderer.material.mainTexture = (Texture2D)(Instantiate(checkuv));
		plane.renderer.material.mainTexture.name =  plane.renderer.material.mainTexture.name.Replace(("(Clone)"),"");
		}
		drawUV =  GUI.Toggle(new Rect(PopWindow.x * (1.2f) * (0.6f), PopWindow.y * (0), PopWindow.x * (0.2f), PopWindow.y * (0.2f)), drawUV, onoff);
		// Restores the saved copy and clears textureholder. Only one of the two buttons in this
		// rect is drawn at a time.
		if(plane.renderer.material.mainTexture && (checkuv.name == plane.renderer.material.mainTexture.name) && GUI.Button(new Rect(PopWindow.x * (1.2f) * (0.4f), PopWindow.y * (0), PopWindow.x * (0.2f), PopWindow.y * (0.2f)), textureholder)) {
		plane.renderer.material.mainTexture = (Texture2D)(Instantiate(textureholder));
		textureholder = null;
		plane.renderer.material.mainTexture.name =  plane.renderer.material.mainTexture.name.Replace(("(Clone)"),"");
		}
		if(GUI.Button(new Rect(PopWindow.x * (1.2f) * (0), PopWindow.y * (0), PopWindow.x * (0.2f), PopWindow.y * (0.2f)), restoreuv)) {
			mesh =  (plane.GetComponent<MeshFilter>().mesh);
			uvmap =  (plane.GetComponent<statusholder>().origUV);
			mesh.uv = uvmap;
		}
		if(GUI.Button(new Rect(PopWindow.x * (1.2f) * (0.2f), PopWindow.y * (0), PopWindow.x * (0.2f), PopWindow.y * (0.2f)), unwrapicon)) {
			gameObject.GetComponent<PaintVertices>().Unwrap(mesh);
		}
		if(GUI.Button(new Rect(PopWindow.x * (1.2f) * (0), PopWindow.y * (0.2f), PopWindow.x * (0.2f), PopWindow.y * (0.2f)), cubeuv)) {
			EtceteraAndroid.showProgressDialog(("Modifying UV"), ("Please Wait..."));
			// The per-axis scale is the reciprocal of the bounds size; for example, bounds of
			// 2x4x1 give (0.5,0.25,1). A zero-size axis gives float infinity, not an exception.
			// The progress dialog is shown and hidden within the same call.
			UVEditorC.MakeCubic((plane.GetComponent<MeshFilter>().mesh), new Vector3((1 / mesh.bounds.size.x), (1 / mesh.bounds.size.y), (1) / mesh.bounds.size.z));
			EtceteraAndroid.hideProgressDialog();
		}
		if(GUI.Button(new Rect(PopWindow.x * (1.2f) * (0.2f), PopWindow.y * (0.2f), PopWindow.x * (0.2f), PopWindow.y * (0.2f)), planaruv)) {
			EtceteraAndroid.showProgressDialog(("Modifying UV"), ("Please Wait..."));
			UVEditorC.MakePlanar(mesh);
			EtceteraAndroid.hideProgressDialog();
		}
		if(GUI.Button(new Rect(PopWindow.x * (1.2f) * (0.4f), PopWindow.y * (0.2f), PopWindow.x * (0.2f), PopWindow.y * (0.2f)), sphereuv)) {
			EtceteraAndroid.showProgressDialog(("Modifying UV"), ("Please Wait..."));
			UVEditorC.MakeSpherical((plane.GetComponent<MeshFilter>().mesh), 1);
			EtceteraAndroid.hideProgressDialog();
		}
		// When tiling is off, the tile is reset to 1x1 on every call, so tile counts last only
		// while tiling is on.
		tiling =  GUI.Toggle(new Rect(PopWindow.x * (1.2f) * (0), PopWindow.y * (0.4f), PopWindow.x * (0.2f), PopWindow.y * (0.1f)), tiling, tilingicon);
		if(tiling) {
		plane.renderer.material.SetTextureScale(("_MainTex"), new Vector2(tile.x, tile.y));
		plane.renderer.material.SetTextureScale(("_BumpMap"), new Vector2(tile.x, tile.y));
		plane.renderer.material.mainTextureScale =  tile;
		}
		else{
		tile.x =  tile.y =  1;
		plane.renderer.material.SetTextureScale(("_MainTex"), new Vector2(tile.x, tile.y));
		plane.renderer.material.SetTextureScale(("_BumpMap"), new Vector2(tile.x, tile.y));
		}
		GUI.Box(new Rect(PopWindow.x * (1.2f) * (0.2f), PopWindow.y * (0.4f), PopWindow.x * (0.2f), PopWindow.y * (0.08f)), ("X:") + tile.x);
		GUI.Box(new Rect(PopWindow.x * (1.2f) * (0.4f), PopWindow.y * (0.4f), PopWindow.x * (0.2f), PopWindow.y * (0.08f)), ("Y:") + tile.y);
		translating =  GUI.Toggle(new Rect(PopWindow.x * (1.2f) * (0), PopWindow.y * (0.5f), PopWindow.x * (0.2f), PopWindow.y * (0.1f)), translating, ("Translate"));
		GUI.Box(new Rect(PopWindow.x * (1.2f) * (0.2f), PopWindow.y * (0.5f), PopWindow.x * (0.2f), PopWindow.y * (0.08f)), ("X:") + trans.x);
		GUI.Box(new Rect(PopWindow.x * (1.2f) * (0.4f), PopWindow.y * (0.5f), PopWindow.x * (0.2f), PopWindow.y * (0.08f)), ("Y:") + trans.y);
		scaling =  GUI.Toggle(new Rect(PopWindow.x * (1.2f) * (0), PopWindow.y * (0.6f), PopWindow.x * (0.2f), PopWindow.y * (0.1f)), scaling, ("Scale"));
		GUI.Box(new Rect(PopWindow.x * (1.2f) * (0.2f), PopWindow.y * (0.6f), PopWindow.x * (0.2f), PopWindow.y * (0.08f)), ("X:") + scale.x);
		GUI.Box(new Rect(PopWindow.x * (1.2f) * (0.4f), PopWindow.y * (0.6f), PopWindow.x * (0.2f), PopWindow.y * (0.08f)), ("Y:") + scale.y);
		rotating =  GUI.Toggle(new Rect(PopWindow.x * (1.2f) * (0), PopWindow.y * (0.7f), PopWindow.x * (0.2f), PopWindow.y * (0.1f)), rotating, ("Rotate"));
		GUI.Box(new Rect(PopWindow.x * (1.2f) * (0.2f), PopWindow.y * (0.7f), PopWindow.x * (0.2f), PopWindow.y * (0.08f)), ("X:") + rotate.x);
		GUI.Box(new Rect(PopWindow.x * (1.2f) * (0.4f), PopWindow.y * (0.7f), PopWindow.x * (0.2f), PopWindow.y * (0.08f)), ("Y:") + rotate.y);
		if(rotating) {
		GUI.Box(new Rect(PopWindow.x * (1.2f) * (0.6f), PopWindow.y * (0.7f), PopWindow.x * (0.2f), PopWindow.y * (0.08f)), ("Z:") + rotate.z);
		}
		// The x-axis minus button; the x plus button sits to its left. Tile x never drops below 1.
		// Scale and translate send one-step values (0.8 and -1) and then zero them, so their boxes
		// show 0 afterwards. Rotation instead accumulates in 5-degree steps and sends the running
		// totals.
		if(GUI.Button(new Rect(PopWindow.x * (1.2f) * (0.3f), PopWindow.y * (0.78f), PopWindow.x * (0.1f), PopWindow.y * (0.2f)), minus)) {
			if(tiling && tile.x > 1) {
			tile.x = tile.x - 1;
			}
			if(scaling) {
				scale.x = 0.8f;
				scale.y = 1;
				UVEditorC.ScaleUV((plane.GetComponent<MeshFilter>().mesh), scale.x, scale.y);
				scale =  Vector2.zero;
			}
			if(translating) {
			trans.x = trans.x - 1;
			trans.y = 0;
			UVEditorC.TranslateUV((plane.GetComponent<MeshFilter>().mesh), trans.x, trans.y);
			trans =  Vector2.zero;
			}
			if(rotating) {
			rotate.x = rotate.x - 5;
			UVEditorC.RotateUV((plane.GetComponent<MeshFilter>().mesh), rotate.x, rotate.y, rotate.z);
			}
		}
		// The x-axis plus button. Tile x has no upper bound here, and scaling uses 1.2 on x and 1
		// on y.
		if(GUI.Button(new Rect(PopWindow.x * (1.2f) * (0.2f), PopWindow.y * (0.78f), PopWindow.x * (0.1f), PopWindow.y * (0.2f)), plus)) {
			if(tiling) {
			tile.x = tile.x + 1;
			}
			if(scaling) {
				scale.x = 1.2f;
				scale.y = 1;
				UVEditorC.ScaleUV((plane.GetComponent<MeshFilter>().mesh), scale.x, scale.y);
				scale =  Vector2.zero;
			}
			if(translating) {
			trans.x = trans.x + 1;
			trans.y = 0;
			UVEditorC.TranslateUV((plane.GetComponent<MeshFilter>().mesh), trans.x, trans.y);
			trans =  Vector2.zero;
			}
			if(rotating) {
			rotate.x = rotate.x + 5;
			UVEditorC.RotateUV((plane.GetComponent<MeshFilter>().mesh), rotate.x, rotate.y, rotate.z);
			}
		}
		// The y-axis minus button, which mirrors the x buttons with the roles of x and y swapped.
		// Tile y never drops below 1.
		if(GUI.Button(new Rect(PopWindow.x * (1.2f) * (0.5f), PopWindow.y * (0.78f), PopWindow.x * (0.1f), PopWindow.y * (0.2f)), minus)) {
			if(tiling && tile.y > 1) {
			tile.y = tile.y - 1;
			}
			if(scaling) {
				scale.y = 0.8f;
				scale.x = 1;
				UVEditorC.ScaleUV((plane.GetComponent<MeshFilter>().mesh), scale.x, scale.y);
				scale =  Vector2.zero;
			}
			if(translating) {
			trans.y = trans.y - 1;
			trans.x = 0;
			UVEditorC.TranslateUV((plane.GetComponent<MeshFilter>().mesh), trans.x, trans.y);
			trans =  Vector2.zero;
			}
			if(rotating) {
			rotate.y = rotate.y - 5;
			UVEditorC.RotateUV((plane.GetComponent<MeshFilter>().mesh), rotate.x, rotate.y, rotate.z);
			}
		}
		// The y-axis plus button, which also sits left of its minus button.
		if(GUI.Button(new Rect(PopWindow.x * (1.2f) * (0.4f), PopWindow.y * (0.78f), PopWindow.x * (0.1f), PopWindow.y * (0.2f)), plus)) {
			if(tiling) {
			tile.y = tile.y + 1;
			}
			if(scaling) {
				scale.y = 1.2f;
				scale.x = 1;
				UVEditorC.ScaleUV((plane.GetComponent<MeshFilter>().mesh), scale.x, scale.y);
				scale =  Vector2.zero;
			}
			if(translating) {
			trans.y = trans.y + 1;
			trans.x = 0;
			UVEditorC.TranslateUV((plane.GetComponent<MeshFilter>().mesh), trans.x, trans.y);
			trans =  Vector2.zero;
			}
			if(rotating) {
			rotate.y = rotate.y + 5;
			UVEditorC.RotateUV((plane.GetComponent<MeshFilter>().mesh), rotate.x, rotate.y, rotate.z);
			}
		}
		// The z rotation buttons exist only while rotating is on. They change rotate.z by 5 and
		// send all three running totals.
		if(rotating) {
			if(GUI.Button(new Rect(PopWindow.x * (1.2f) * (0.7f), PopWindow.y * (0.78f), PopWindow.x * (0.1f), PopWindow.y * (0.2f)), minus) && rotating) {
				rotate.z = rotate.z - 5;
				UVEditorC.RotateUV((plane.GetComponent<MeshFilter>().mesh), rotate.x, rotate.y, rotate.z);
			}
			if(GUI.Button(new Rect(PopWindow.x * (1.2f) * (0.6f), PopWindow.y * (0.78f), PopWindow.x * (0.1f), PopWindow.y * (0.2f)), plus) && rotating) {
				rotate.z = rotate.z + 5;
				UVEditorC.RotateUV((plane.GetComponent<MeshFilter>().mesh), rotate.x, rotate.y, rotate.z);
			}
		}
		toggleAddT =  GUI.Toggle(new Rect(PopWindow.x * (1.2f) * (0.05f), PopWindow.y * (0.98f), PopWindow.x * (0.2f), PopWindow.y * (0.2f)), toggleAddT, Tplus);
		toggleDrag =  GUI.Toggle(new Rect(PopWindow.x * (1.2f) * (0.25f), PopWindow.y * (0.98f), PopWindow.x * (0.2f), PopWindow.y * (0.2f)), toggleDrag, selecticon);
		toggleRemT =  GUI.Toggle(new Rect(PopWindow.x * (1.2f) * (0.45f), PopWindow.y * (0.98f), PopWindow.x * (0.2f), PopWindow.y * (0.2f)), toggleRemT, Tmin);
		GUI.EndScrollView();
	}
	/// <summary>
	/// Makes the whole window area a drag handle.
	/// </summary>
	public virtual void DoWindowPop(int id) {
		GUI.DragWindow();
	}
	/// <summary>
	/// Captures the screen into onlinetex for the agreement dialog, with the menus hidden. Unlike
	/// UploadPic, it leaves ads alone and does not upload.
	/// </summary>
	public virtual IEnumerator preview() {
		if(plane.GetComponent(typeof(statusholder))) 
		plane.GetComponent<statusholder>().Showmenu =  false;
		Showmenu =  false;
		gameObject.GetComponent<PaintVertices>().PPtransform.localScale =  Vector3.zero;
		yield return new WaitForSeconds(2);
		yield return new WaitForEndOfFrame();
			var width =  Screen.width;
			var height =  Screen.height;
		onlinetex =  (new Texture2D(width, height, TextureFormat.RGB24, false));
		onlinetex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		onlinetex.Apply();
		// Wider captures are resized to a fixed 1024x600 whatever their aspect ratio; for example,
		// 1920x1080 becomes 1024x600.
		if(onlinetex.width > 1024) {
			TextureScale.Bilinear(onlinetex, 1024, 600);
		}
		yield return new WaitForSeconds(2);
		Showmenu =  true;
		if(plane.GetComponent(typeof(statusholder))) 
		plane.GetComponent<statusholder>().Showmenu =  true;
	}
	/// <summary>
	/// Sends the prepared form. On success it sets successwindow, which DoWindowOK clears. An error
	/// is only printed, and failwindow is not set here.
	/// </summary>
	public virtual IEnumerator upload(WWWForm form) {
			var w =  (new WWW(screenShotURL, form));
		yield return w;
		if(w.error != null) {
			print(w.error);
		}
		else {
			successwindow  = true;
			print(("Finished Uploading Screenshot"));
		}
	}
	/// <summary>
	/// Shows msg in red for five seconds after Fixedtime, so it must be called repeatedly for the
	/// text to hide. For example, with Fixedtime 10 the text shows at 12 and hides at 15.5. At
	/// exactly 15 neither branch runs.
	/// </summary>
	public virtual void Note(string msg) {
		if(Time.time < (Fixedtime + 5)) {
			loadingText.active =  true;
			loadingText.guiText.material.color = Color.red;
			loadingText.guiText.fontSize = Mathf.Min(Screen.width, Screen.height) / (24);
			loadingText.guiText.text = msg;
		}
		if(Time.time > (Fixedtime + 5)) {
			loadingText.guiText.text = ("");
			loadingText.active =  false;
		}
	}
	/// <summary>
	/// Adds every UV whose marker corner, offset by 5% of PopWindow, lies inside the selection box.
	/// It is called only when the selection is empty, so no index is added twice.
	/// </summary>
	public virtual void updateSelection() {
			Rect myRect;
		myRect =  getSelectionBox();
		for (var i = 0; i < (windowRects.Length); i++) {
			if(myRect.Contains(new Vector2(windowRects[i].x + (PopWindow.x * (0.05f)), windowRects[i].y + (PopWindow.y * (0.05f))))) {
				selection.Add(i);
			}
		}
		noselect =  true;
	}
}
