/*
 * Draws the contents of Unity immediate-mode GUI windows for an editing tool: a scrolling row of
 * shapes to create, sliders for sculpting, transform and camera settings, and a colour and texture
 * picker. Each DoWindow method has the signature of a GUI window function, so it runs again on
 * every GUI event and reads and writes fields of Export that the rest of the class shares. All
 * DoWindow methods except DoWindowColor set PaintVertices.ignoringRaycast while drawing. The
 * settings windows pair each slider with a text field that writes a parsed number back into the
 * same field. DoWindowColor keeps an HSB colour and two hex strings in step through RGBToHex and
 * HexToRGB, which are built on GetHex and HexToInt.
 */
using UnityEngine;
using System;

public partial class Export : MonoBehaviour
{

/// <summary>
/// Lays the entries of createsph out as one horizontal row of buttons in a scroll view. Each button
/// is half the window's width and 70% of its height, so the content is rows times that width. For
/// example, a 400-wide window gives 200-wide buttons, and 5 entries give a 1000-wide strip that
/// scrolls sideways.
/// </summary>
public void DoWindowPrim (int windowID){

// Showing this window switches off the box and brush tools on every draw.
toggleCreateBox=false;
toggleBrush=false;
int rows = createsph.Length;
rowSize.x = PopSettingsWindowMed.x*.5f;
rowSize.y = PopSettingsWindowMed.y*.7f;
Rect rScroll = new Rect(PopSettingsWindowMed.x*.1f ,PopSettingsWindowMed.y*.1f,PopSettingsWindowMed.x*.8f,PopSettingsWindowMed.y*.8f);
rScrolltouch = rScroll;
Rect rContent = new Rect(0, 0,  rows * rowSize.x,  rowSize.y);
GUI.skin = MainSkin;
scrollPosition4 = GUI.BeginScrollView(rScroll, scrollPosition4, rContent, false, false);
// Clicking on the buttons should not also paint the mesh behind them; a chosen entry clears this
// flag again below.
gameObject.GetComponent<PaintVertices>().ignoringRaycast=true;
Rect rButton = new Rect(0, 0,  rowSize.x,  rowSize.y);

	for (int ib = 0; ib < createsph.Length; ib++) {
		
		// The button index also indexes PaintVertices.basemesh, so basemesh needs at least as many
		// entries as createsph for every entry other than the obj one.
		if (GUI.Button(rButton,createsph[ib])){
		
			createbox = createsph[ib]; 
			if(createbox.name!="objfiletype"){
			
			
				GetComponent<PaintVertices>().onetime = false;
				creategameobject=GetComponent<PaintVertices>().basemesh[ib];
			
				GetComponent<PaintVertices>().ignoringRaycast = false;
				toggleCreateSphere = !toggleCreateSphere;
			}
			// The entry named "objfiletype" takes a separate path: it rearms Example2.once on the
			// rebuilder and raises toggleObj2 instead of picking a base mesh. Both paths flip
			// toggleCreateSphere.
			if(createbox.name=="objfiletype"){
			
				rebuilder.gameObject.GetComponent<Example2>().once = false;
				toggleObj2 = true;
			
				GetComponent<PaintVertices>().ignoringRaycast = false;
				toggleCreateSphere = !toggleCreateSphere;
			}
		
		}
		
		// Steps the button rectangle one width to the right for the next entry.
		rButton.x += rowSize.x;
	}
GUI.EndScrollView();
}

/// <summary>
/// Draws five labelled sliders for sculpting: pull/push power (-2 to 2), pointer radius (0.01 to
/// 1), move speed (0 to 2), move strength (0 to 2) and growth speed (0.1 to 2). Each slider has a
/// text field of up to five characters beside it.
/// </summary>
public void DoWindowVertSettings (int windowID){
float parsed;
gameObject.GetComponent<PaintVertices>().ignoringRaycast=true;

GUI.Label(new Rect(PopSettingsWindow.x*.1f ,PopSettingsWindow.y*.05f ,PopSettingsWindow.x*.8f, PopSettingsWindow.y*.1f), "Pull/Push Power ");

hSliderPull = GUI.HorizontalSlider(new Rect(PopSettingsWindow.x*.1f ,PopSettingsWindow.y*.15f,PopSettingsWindow.x*.8f, PopSettingsWindow.y*.1f), hSliderPull,-2.0f, 2.0f);


// The text field is rebuilt from the current value on every draw, and only a string that parses
// replaces the value. Text that does not parse is dropped on the next draw, and a parsed number is
// not clamped to the slider's range. For example, typing 3 sets hSliderPull to 3 even though the
// slider stops at 2.
string pullStr = hSliderPull.ToString();
pullStr = GUI.TextField(new Rect(PopSettingsWindow.x*.75f ,PopSettingsWindow.y*.05f,PopSettingsWindow.x*.2f, PopSettingsWindow.y*.1f),pullStr, 5);
if (!string.IsNullOrEmpty(pullStr) && float.TryParse(pullStr, out parsed)) hSliderPull = parsed;


GUI.Label(new Rect(PopSettingsWindow.x*.1f ,PopSettingsWindow.y*.23f,PopSettingsWindow.x*.8f ,PopSettingsWindow.y*.1f), "Pointer Radius " );
hSliderValue = GUI.HorizontalSlider(new Rect(PopSettingsWindow.x*.1f ,PopSettingsWindow.y*.33f,PopSettingsWindow.x*.8f, PopSettingsWindow.y*.1f), hSliderValue, 0.01f, 1.0f);


string radiusStr = hSliderValue.ToString();
radiusStr = GUI.TextField(new Rect(PopSettingsWindow.x*.75f ,PopSettingsWindow.y*.23f,PopSettingsWindow.x*.2f, PopSettingsWindow.y*.1f),radiusStr, 5);
if (!string.IsNullOrEmpty(radiusStr) && float.TryParse(radiusStr, out parsed)) hSliderValue = parsed;



GUI.Label(new Rect(PopSettingsWindow.x*.1f ,PopSettingsWindow.y*.41f,PopSettingsWindow.x*.8f ,PopSettingsWindow.y*.1f), "Move Speed " );
hSliderMove = GUI.HorizontalSlider(new Rect(PopSettingsWindow.x*.1f ,PopSettingsWindow.y*.51f,PopSettingsWindow.x*.8f, PopSettingsWindow.y*.1f), hSliderMove, 0.0f, 2.0f);

string MoveStr = hSliderMove.ToString();
MoveStr = GUI.TextField(new Rect(PopSettingsWindow.x*.75f ,PopSettingsWindow.y*.41f,PopSettingsWindow.x*.2f, PopSettingsWindow.y*.1f),MoveStr, 5);
if (!string.IsNullOrEmpty(MoveStr) && float.TryParse(MoveStr, out parsed)) hSliderMove = parsed;


GUI.Label(new Rect(PopSettingsWindow.x*.1f ,PopSettingsWindow.y*.59f,PopSettingsWindow.x*.8f ,PopSettingsWindow.y*.1f), "Move Strength " );
hSliderMoveStr = GUI.HorizontalSlider(new Rect(PopSettingsWindow.x*.1f ,PopSettingsWindow.y*.69f,PopSettingsWindow.x*.8f, PopSettingsWindow.y*.1f), hSliderMoveStr, 0.0f, 2.0f);


string MoveStrStr = hSliderMoveStr.ToString();
MoveStrStr = GUI.TextField(new Rect(PopSettingsWindow.x*.75f ,PopSettingsWindow.y*.59f,PopSettingsWindow.x*.2f, PopSettingsWindow.y*.1f),MoveStrStr, 5);
if (!string.IsNullOrEmpty(MoveStrStr) && float.TryParse(MoveStrStr, out parsed)) hSliderMoveStr = parsed;


GUI.Label(new Rect(PopSettingsWindow.x*.1f ,PopSettingsWindow.y*.77f,PopSettingsWindow.x*.8f ,PopSettingsWindow.y*.1f), "Growth Speed " );
hSliderTime = GUI.HorizontalSlider(new Rect(PopSettingsWindow.x*.1f ,PopSettingsWindow.y*.87f,PopSettingsWindow.x*.8f, PopSettingsWindow.y*.1f), hSliderTime, 0.1f, 2.0f);


string timeStr = hSliderTime.ToString();
timeStr = GUI.TextField(new Rect(PopSettingsWindow.x*.75f ,PopSettingsWindow.y*.77f,PopSettingsWindow.x*.2f, PopSettingsWindow.y*.1f),timeStr, 5);
if (!string.IsNullOrEmpty(timeStr) && float.TryParse(timeStr, out parsed)) hSliderTime = parsed;


}

/// <summary>
/// Casts a ray from the mouse through the camera and returns the hit's texture coordinate scaled to
/// pixels of tex. It returns (0,0) when nothing on layerMask is hit or the hit object's tag is not
/// target. For example, a UV of (0.25, 0.5) on a 512×256 texture gives (128, 128). The hit argument
/// is a struct passed by value, so the caller's copy is not filled in.
/// </summary>
public Vector2 rayhit(RaycastHit hit ,Texture2D tex ,string target ,int layerMask){

Vector2 pixelUV = new Vector2();
if (Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity, layerMask)) {
		if (hit.transform.tag != target)
			return pixelUV;
		// textureCoord is only meaningful when the hit collider is a MeshCollider.
		pixelUV = hit.textureCoord;
		pixelUV.x *= tex.width;
		pixelUV.y *= tex.height;
		return pixelUV;
		}
		
		return pixelUV;
}
/// <summary>
/// Draws the sliders for move speed (0 to 2), rotate speed (0 to 2) and scale rate (0.1 to 1),
/// using the same slider and text-field pairing as DoWindowVertSettings. Move speed shares
/// hSliderMove with that window.
/// </summary>
public void DoWindowMoveSettings(int windowID){
float parsed;

// While this window is open, the move, rotate and scale tools are switched off on every draw.
toggleMove = false;
toggleRotate =false;
toggleScale = false;
gameObject.GetComponent<PaintVertices>().ignoringRaycast=true;
GUI.Label(new Rect(PopSettingsWindowMed.x*.1f ,PopSettingsWindowMed.y*.2f ,PopSettingsWindowMed.x*.8f, PopSettingsWindowMed.y*.1f), "Move Speed " );
hSliderMove = GUI.HorizontalSlider(new Rect(PopSettingsWindowMed.x*.1f ,PopSettingsWindowMed.y*.3f,PopSettingsWindowMed.x*.8f, PopSettingsWindowMed.y*.1f), hSliderMove, 0.0f, 2.0f);


string radiusStr = hSliderMove.ToString();
radiusStr = GUI.TextField(new Rect(PopSettingsWindowMed.x*.75f ,PopSettingsWindowMed.y*.2f,PopSettingsWindowMed.x*.2f, PopSettingsWindowMed.y*.1f),radiusStr, 5);
if (!string.IsNullOrEmpty(radiusStr) && float.TryParse(radiusStr, out parsed)) hSliderMove = parsed;


GUI.Label(new Rect(PopSettingsWindowMed.x*.1f ,PopSettingsWindowMed.y*.4f,PopSettingsWindowMed.x*.8f ,PopSettingsWindowMed.y*.1f), "Rotate Speed " );
hSliderRotate = GUI.HorizontalSlider(new Rect(PopSettingsWindowMed.x*.1f ,PopSettingsWindowMed.y*.5f,PopSettingsWindowMed.x*.8f, PopSettingsWindowMed.y*.1f), hSliderRotate, 0.0f, 2.0f);


string radiusStr2 = hSliderRotate.ToString();
radiusStr2 = GUI.TextField(new Rect(PopSettingsWindowMed.x*.75f ,PopSettingsWindowMed.y*.4f,PopSettingsWindowMed.x*.2f, PopSettingsWindowMed.y*.1f),radiusStr2, 5);
if (!string.IsNullOrEmpty(radiusStr2) && float.TryParse(radiusStr2, out parsed)) hSliderRotate = parsed;


GUI.Label(new Rect(PopSettingsWindowMed.x*.1f ,PopSettingsWindowMed.y*.6f,PopSettingsWindowMed.x*.8f,PopSettingsWindowMed.y*.1f), "Scale Rate " );
hSliderScale = GUI.HorizontalSlider(new Rect(PopSettingsWindowMed.x*.1f ,PopSettingsWindowMed.y*.7f,PopSettingsWindowMed.x*.8f, PopSettingsWindowMed.y*.1f), hSliderScale, 0.1f, 1.0f);


string radiusStr3 = hSliderScale.ToString();
radiusStr3 = GUI.TextField(new Rect(PopSettingsWindowMed.x*.75f ,PopSettingsWindowMed.y*.6f,PopSettingsWindowMed.x*.2f, PopSettingsWindowMed.y*.1f),radiusStr3, 5);
if (!string.IsNullOrEmpty(radiusStr3) && float.TryParse(radiusStr3, out parsed)) hSliderScale = parsed;

}


/// <summary>
/// Draws the camera zoom speed, a camera reset, a portrait/landscape switch and the GUI scale
/// slider, and stores the orientation and scale in PlayerPrefs.
/// </summary>
public void DoWindowSettings(int windowID){
float parsed;


gameObject.GetComponent<PaintVertices>().ignoringRaycast=true;
GUI.Label(new Rect(PopSettingsWindow.x*.1f ,PopSettingsWindow.y*.05f,PopSettingsWindow.x*.8f ,PopSettingsWindow.y*.1f), "Zoom Speed " );
hSliderCamera = GUI.HorizontalSlider(new Rect(PopSettingsWindow.x*.1f ,PopSettingsWindow.y*.15f,PopSettingsWindow.x*.8f, PopSettingsWindow.y*.1f), hSliderCamera, 0.0f, 5.0f);

string camLabel = hSliderCamera.ToString();
camLabel = GUI.TextField(new Rect(PopSettingsWindow.x*.75f ,PopSettingsWindow.y*.05f,PopSettingsWindow.x*.2f, PopSettingsWindow.y*.1f),camLabel, 5);
if (!string.IsNullOrEmpty(camLabel) && float.TryParse(camLabel, out parsed)) hSliderCamera = parsed;


// Resets the rotation of this object's transform.
if (GUI.Button(new Rect(PopSettingsWindow.x*.1f ,PopSettingsWindow.y*.25f,PopSettingsWindow.x*.8f, PopSettingsWindow.y*.1f), "Reset Camera"))
	transform.rotation =  Quaternion.identity;

GUI.Label(new Rect(PopSettingsWindow.x*.1f ,PopSettingsWindow.y*.35f,PopSettingsWindow.x*.8f ,PopSettingsWindow.y*.1f), "Orientation" );


	// Only one of the two orientation buttons is drawn on any pass, chosen by ScreenOrientation1,
	// so the same rectangle acts as a toggle. Each change resets the horizontal scroll of
	// scrollPosition2.
	if(!ScreenOrientation1 && GUI.Button(new Rect(PopSettingsWindow.x*.1f ,PopSettingsWindow.y*.45f,PopSettingsWindow.x*.8f, PopSettingsWindow.y*.1f), "Portrait")){
		ScreenOrientation1 = true;
		scrollPosition2.x =0;
	
	}
	if(ScreenOrientation1&& GUI.Button(new Rect(PopSettingsWindow.x*.1f ,PopSettingsWindow.y*.45f,PopSettingsWindow.x*.8f, PopSettingsWindow.y*.1f), "Landscape")) {
		ScreenOrientation1 = false;
		scrollPosition2.x =0;
	
	}
	
// Runs on every draw. PlayerPrefs "Orientation" is written only when it differs (1 for portrait, 0
// for landscape), but Screen.orientation is assigned every time.
if(	ScreenOrientation1 ) {
 if(PlayerPrefs.GetInt("Orientation")!=1)
     PlayerPrefs.SetInt ("Orientation",1);

	Screen.orientation = ScreenOrientation.Portrait;
}
else{
if(PlayerPrefs.GetInt("Orientation")!=0)
    PlayerPrefs.SetInt ("Orientation",0);
Screen.orientation = ScreenOrientation.LandscapeLeft;
}



GUI.Label(new Rect(PopSettingsWindow.x*.1f ,PopSettingsWindow.y*.55f,PopSettingsWindow.x*.8f ,PopSettingsWindow.y*.1f), "Screen Size " );
// hSliderScreenSize scales the GUI font sizes computed in DoWindowColor, within 0.5 to 1.0.
hSliderScreenSize = GUI.HorizontalSlider(new Rect(PopSettingsWindow.x*.1f ,PopSettingsWindow.y*.65f,PopSettingsWindow.x*.8f, PopSettingsWindow.y*.1f), hSliderScreenSize, 0.5f, 1.0f);

GUI.Label(new Rect(PopSettingsWindow.x*.75f ,PopSettingsWindow.y*.55f,PopSettingsWindow.x*.2f, PopSettingsWindow.y*.1f),hSliderScreenSize.ToString() );
if (GUI.Button(new Rect(PopSettingsWindow.x*.25f ,PopSettingsWindow.y*.85f,PopSettingsWindow.x*.5f, PopSettingsWindow.y*.1f), "Default")){
	hSliderScreenSize =1;
	PlayerPrefs.SetFloat  ("hScreenSlide",1);
}


	 // Saves the scale to PlayerPrefs on every draw, not only when it changes, so the Default
	 // button's own save is overwritten with the same value right after.
	 PlayerPrefs.SetFloat  ("hScreenSlide",hSliderScreenSize);
}



public void LateUpdate () {

}


/// <summary>
/// Draws the colour picker and the texture and normal-map picker. Two radio-style toggles choose
/// which of them Apply uses. This window swaps GUI.skin to AltSkin and restores MainSkin at the
/// end.
/// </summary>
public void DoWindowColor(int windowID){

GUI.skin = AltSkin;
// Font sizes are one 24th of the shorter screen side times the GUI scale. For example, a
// 1080-pixel short side at scale 1.0 gives 45.
if(GUI.skin.button.fontSize!=(Mathf.Min (Screen.width, Screen.height)*hSliderScreenSize )/28){



GUI.skin.button.fontSize= (int)((Mathf.Min (Screen.width,Screen.height)*hSliderScreenSize )/24);
GUI.skin.button.wordWrap =true;
GUI.skin.label.wordWrap  =true;
GUI.skin.box.wordWrap  =true;
GUI.skin.toggle.wordWrap  =true;
GUI.skin.textArea.fontSize   =(int)((Mathf.Min (Screen.width, Screen.height)*hSliderScreenSize )/24);
GUI.skin.box.fontSize        =(int)((Mathf.Min (Screen.width,Screen.height)*hSliderScreenSize)/24);
GUI.skin.window.fontSize	 =(int)((Mathf.Min (Screen.width,Screen.height)*hSliderScreenSize)/24);
GUI.skin.toggle.fontSize     =(int)((Mathf.Min (Screen.width,Screen.height)*hSliderScreenSize)/24);
GUI.skin.label.fontSize    	 =(int)((Mathf.Min (Screen.width,Screen.height)*hSliderScreenSize)/24);
}

int posx = (int)( PopWindow.x*.15f );
int posy = (int)( PopWindow.y*.03f );
int width = (int)(PopWindow.x *.6f);
int height = (int)(PopWindow.y*.4f);
// The radio toggle for the colour branch of Apply.
toggleColorRadio = GUI.Toggle (new Rect (PopWindow.x*.02f,PopWindow.y*.05f, PopWindow.x*.1f, PopWindow.y*.1f), toggleColorRadio, "");

// RepeatButton reports true on every frame the picker image is held, so dragging samples colour
// continuously.
if (GUI.RepeatButton (new Rect (posx, posy, width, height), colorPicker))
		{
			Vector2 mousePos = Event.current.mousePosition;
			// The mouse position becomes a 0..1 fraction of the picker rectangle. y is negated
			// because GUI y grows downward while texture v grows upward, and the texture's wrap
			// mode resolves the negative value. For example, a point a quarter of the way down
			// gives -0.25.
			Vector2 colorCoord = new Vector2( ( mousePos.x - posx) / width, -( mousePos.y - posy) / height);
			Color newColor = colorPicker.GetPixelBilinear(colorCoord.x, colorCoord.y);
			hsb = HSBColor.FromColor(newColor);
			stringToEdit = RGBToHex(newColor);
			stringToEdit2=stringToEdit;
		}
 
 		// The slider edits only the brightness of the HSB colour, so hue and saturation come from
 		// the picker or the hex field.
 		hsb.b = GUI.HorizontalSlider (new Rect (PopWindow.x*.15f, PopWindow.y*.45f, PopWindow.x*.6f, PopWindow.y*.1f ), hsb.b, 0f, 1f);

		string newString = RGBToHex(hsb.ToColor());
	
		// When the HSB colour no longer matches the last hex string, both strings are refreshed.
		// Text typed into the hex field is replaced only when the colour changes.
		if (!string.IsNullOrEmpty(newString) && stringToEdit != newString)
		{
			stringToEdit = newString;
		
			stringToEdit2 = stringToEdit;
		
		}
 
    	
    
    	// The hex field accepts at most six characters. Enter converts it only when exactly six
    	// are present, because HexToRGB reads characters 0 to 5.
    	stringToEdit2 = GUI.TextField(new Rect (PopWindow.x*.76f, PopWindow.y*.3f, PopWindow.x*.2f, PopWindow.y*.1f), stringToEdit2, 6);
    	if(GUI.Button (new Rect (PopWindow.x*.76f, PopWindow.y*.4f, PopWindow.x*.2f, PopWindow.y*.1f), "Enter") && stringToEdit2.Length == 6) {
		
    	
		Color newColored = HexToRGB(stringToEdit2);
		hsb = HSBColor.FromColor(newColored);
		// After Enter, the next draw may rewrite stringToEdit from hsb. RGBToHex produces
		// uppercase with rounded channels, so "ff8000" becomes "FF8000".
		stringToEdit = stringToEdit2;
		}
	
// Tints the swatch label with the chosen colour at full opacity. contentColor is reset to white
// afterwards so later controls are not tinted.
GUI.contentColor = hsb.ToColor();
int alph=1;
Color contentCol = GUI.contentColor;
contentCol.a = alph;
GUI.contentColor = contentCol;
GUI.Label (new Rect (PopWindow.x*.76f ,PopWindow.y*.1f ,PopWindow.x*.2f, PopWindow.y*.2f), Colorpaint);
GUI.contentColor = Color.white;

toggleTexureRadio = GUI.Toggle (new Rect (PopWindow.x*.02f,PopWindow.y*.6f, PopWindow.x*.1f, PopWindow.y*.1f), toggleTexureRadio, "");



// Off Android, the two preview images act as on/off toggles. On Android they are buttons that
// raise the matching flag and open AndroidMediaBrowser's image picker.
if(Application.platform!=RuntimePlatform.Android){

	toggleTexturepaint = GUI.Toggle (new Rect (PopWindow.x*.15f,PopWindow.y*.6f, PopWindow.x*.4f, PopWindow.y*.25f), toggleTexturepaint,  Previewtexturepaint);
	toggleTexturenormal = GUI.Toggle(new Rect (PopWindow.x*.55f,PopWindow.y*.6f, PopWindow.x*.4f, PopWindow.y*.25f), toggleTexturenormal,Previewnormalmap);
	}

if(Application.platform==RuntimePlatform.Android){
if(GUI.Button (new Rect (PopWindow.x*.15f,PopWindow.y*.6f, PopWindow.x*.4f, PopWindow.y*.25f), Previewtexturepaint)) {
toggleTexturepaint=true;
AndroidMediaBrowser.ImageBrowser.Pick();
   }
   
if(GUI.Button (new Rect (PopWindow.x*.55f,PopWindow.y*.6f, PopWindow.x*.4f, PopWindow.y*.25f),Previewnormalmap)){
toggleTexturenormal=true;
AndroidMediaBrowser.ImageBrowser.Pick();
}	
   
}

if(Previewtexturepaint) {
	GUI.Box(new Rect (PopWindow.x*.15f,PopWindow.y*.55f, PopWindow.x*.4f, PopWindow.y*.05f), Previewtexturepaint.width.ToString());
	}
// The generate and remove buttons share one rectangle, and only one is drawn, depending on whether
// a preview normal map exists. Generation also requires a preview texture; it builds the map from
// that texture with contrast and treshold.
if(!Previewnormalmap&&GUI.Button (new Rect (PopWindow.x*.55f,PopWindow.y*.55f, PopWindow.x*.4f, PopWindow.y*.05f), generatebumpicon)){ if(Previewtexturepaint)
	Previewnormalmap = GrayScaleToNormalMap.CreateDOT3(Previewtexturepaint, contrast, treshold);}


if(Previewnormalmap&&GUI.Button (new Rect (PopWindow.x*.55f,PopWindow.y*.55f, PopWindow.x*.4f, PopWindow.y*.05f), removeicon)){
	Previewnormalmap = null	;
	
	}

// Apply commits the selection, then destroys both previews and clears the mode flags. The texture
// branch therefore assigns Instantiate copies rather than the previews themselves.
// toggleColorpaint is flipped here.
if(GUI.Button (new Rect (PopWindow.x*.25f,PopWindow.y*.85f, PopWindow.x*.5f, PopWindow.y*.14f), "Apply")) {
if(toggleColorRadio){
		// A six-digit hex typed but not confirmed with Enter is still applied here; a shorter one
		// leaves the last confirmed colour.
		if(stringToEdit2!=stringToEdit && stringToEdit2.Length == 6) {
   	 	colorp = HexToRGB(stringToEdit2);
   	 	hsb = HSBColor.FromColor(colorp);
   	 	}
   	 	else
   	 	colorp = HexToRGB(stringToEdit);
   	 	
   	 	// toggleObj and togglePolypainting push the colour through PaintVertices.applycolor. The
   	 	// two texture-paint modes instead turn showtexture off.
   	 	if(toggleObj)
   	 	(gameObject.GetComponent("PaintVertices") as PaintVertices).applycolor();
   	 	if(toggleTexturepaint2 )
   	 	showtexture=false;
   	 	if(toggleColorpaint2)
   	 	showtexture=false;
   	 	if(togglePolypainting)
   	 	(gameObject.GetComponent("PaintVertices") as PaintVertices).applycolor();
   	 	
   	 	
   	}
// Each painting mode copies the preview into its own target. A missing normal map clears
// texturepaintBump, or on the plane clears the bumpy flag, the stored normal and the material's
// _BumpMap.
if(toggleTexureRadio){

   	 	if(toggleTexturepaint2 && Previewtexturepaint){
   	 	this.texturepaint = (Texture2D) UnityEngine.Object.Instantiate(Previewtexturepaint);
   	 	
   	 	if(Previewnormalmap)
   	 	texturepaintBump =(Texture2D) UnityEngine.Object.Instantiate(Previewnormalmap);
   	 	else texturepaintBump = null;
   	 	
   	 	showtexture=true;
   	 	}
   	 	if(toggleColorpaint2 && Previewtexturepaint){
   	 	this.texturepaint = (Texture2D) UnityEngine.Object.Instantiate(Previewtexturepaint);
   	 	
   	 	if(Previewnormalmap)
   	 	texturepaintBump = (Texture2D) UnityEngine.Object.Instantiate(Previewnormalmap);
   	 	else texturepaintBump = null;
   	 	showtexture=true;
   	 	
   	 	}
   	 	if(togglePolypainting && Previewtexturepaint){
   	 	stexture = (Texture2D) UnityEngine.Object.Instantiate(Previewtexturepaint);
   	 	
   	 	if(Previewnormalmap)
   	 	texturepaintBump =(Texture2D) UnityEngine.Object.Instantiate(Previewnormalmap);
   	 	else texturepaintBump = null;
   	 	
   	 	}
   	 	 if(toggleObj && Previewtexturepaint){
   	 	plane.renderer.material.mainTexture = (Texture2D) UnityEngine.Object.Instantiate(Previewtexturepaint);
   	 	
   	 	if(Previewnormalmap){
   	 	((plane.GetComponent("statusholder")) as statusholder).bumpy=true;
		((plane.GetComponent("statusholder")) as statusholder).generatedNormal=(Texture2D) UnityEngine.Object.Instantiate(Previewnormalmap);
		
		}
	
		if(!Previewnormalmap){
		((plane.GetComponent("statusholder")) as statusholder).bumpy=false;
		((plane.GetComponent("statusholder")) as statusholder).generatedNormal=null;
		plane.renderer.material.SetTexture("_BumpMap",null);
		}
		}
	}
	UnityEngine.Object.Destroy(Previewnormalmap);
   	 UnityEngine.Object.Destroy(Previewtexturepaint);
   	 toggleColorRadio = false;
   	 toggleTexureRadio = false;
   	toggleColorpaint =!toggleColorpaint;
   	toggleObj=false;
   	toggleTexturepaint2= false;
   	togglePolypainting = false;
   	toggleColorpaint2=false;
   	
   	
}

// Makes the two radio toggles exclusive after drawing. If both end up true, the colour one wins,
// because it is checked first and clears the texture one.
if (toggleColorRadio)
	toggleTexureRadio = false;
if (toggleTexureRadio)
	toggleColorRadio = false;
	
	
	
	
	GUI.skin = MainSkin;

}

/// <summary>
/// Returns the single hex digit for 0 to 15 and null for 16 and above. For example, 11 gives "B".
/// </summary>
public string GetHex (int decimal1){
string hex = "0123456789ABCDEF";
string returnStr=null;

    if (decimal1 < 16)
        returnStr =  "" + hex[decimal1];
        
    return returnStr;
}
 
/// <summary>
/// Maps one hex digit to its value, upper or lower case. Any other character gives 0, so "G" gives
/// 0.
/// </summary>
public int HexToInt (char hexChar){

        string hexStr = ""+hexChar;

        switch (hexStr) {
            case "0":
                return 0;
            case "1":
                return 1;
            case "2":
                return 2;
            case "3":
                return 3;
            case "4":
                return 4;
            case "5":
                return 5;
            case "6":
                return 6;
            case "7":
                return 7;
            case "8":
                return 8;
            case "9":
                return 9;
            case "A":
                return 10;
            case "B":
                return 11;
            case "C":
                return 12;
            case "D":
                return 13;
            case "E":
                return 14;
            case "F":
                return 15;
            case "a":
                return 10;
            case "b":
                return 11;
            case "c":
                return 12;
            case "d":
                return 13;
            case "e":
                return 14;
            case "f":
                return 15;
            default:
                return 0;
        }
}

/// <summary>
/// Rounds each channel to 0..255 and writes it as two hex digits, high then low, ignoring alpha.
/// For example, r=1, g=0.2, b=0 gives 255, 51, 0, which becomes "FF3300".
/// </summary>
public string RGBToHex (Color color){

        float rValue = Mathf.Round(color.r * 255);
        float gValue = Mathf.Round(color.g * 255);
        float bValue = Mathf.Round(color.b * 255);

        // The channel is already a whole number after rounding, so the division and the modulo
        // yield digits 0 to 15 for inputs in 0..1.
        String rHex1 = GetHex((int) (Mathf.Floor(rValue/16)));
        String rHex2 = GetHex((int) (Mathf.Round(rValue % 16)));

        String gHex1 = GetHex((int) (Mathf.Floor(gValue/16)));
        String gHex2 = GetHex((int) (Mathf.Round(gValue % 16)));

        String bHex1 = GetHex((int) (Mathf.Floor(bValue/16)));
        String bHex2 = GetHex((int) (Mathf.Round(bValue % 16)));

        return rHex1 + rHex2 + gHex1 + gHex2 + bHex1 + bHex2;
}
 /// <summary>
 /// Reads three two-digit pairs from the first six characters, high digit first, and divides by
 /// 255. Alpha is always 1. For example, "FF8000" gives r=1, g≈0.502, b=0. Strings shorter than six
 /// characters throw IndexOutOfRangeException.
 /// </summary>
 public Color HexToRGB (string color){

        float r = ((HexToInt(color[1]) + (HexToInt(color[0]) * 16f)) / 255f);
        float g = ((HexToInt(color[3]) + (HexToInt(color[2]) * 16f)) / 255f);
        float b = ((HexToInt(color[5]) + (HexToInt(color[4]) * 16f)) / 255f);

        Color newColor= new Color();
        newColor.r = r;
        newColor.g = g;
        newColor.b = b;
        newColor.a = 1f;

        return newColor;
}
}
