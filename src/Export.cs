/*
 * Holds the editor's GUI state (icons, toggles, slider values, popup sizes) and, each frame,
 * drives menu visibility, keyboard shortcuts, object spinning, swipe paging of the file menu, the
 * menu's slide animation, the loading-text timeout and which texture scroller is active in paint
 * mode. Awake restores settings from PlayerPrefs, then Start sets the starting colour, hex strings
 * and popup sizes. Update recomputes popup sizes from the screen size, scaled by
 * hSliderScreenSize. Touch handling only sets swipe flags, and later blocks in the same Update act
 * on them once the finger lifts. Fixedtime is a shared timestamp that touches and page changes
 * refresh and the loading-text timeout reads.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

[System.Serializable]
public partial class Export : MonoBehaviour
{
	
//	Prefabs
	public GameObject plane; 
	public GameObject loadingText;	
	
//	Texturing
	public Texture2D stexture;
	public Texture2D texturepaint;
	public Texture2D texturepaintBump;
	public Texture2D objtexture;
	public Texture2D[] brushtexture;
	public Texture2D colorPicker;
	public Texture2D Colorpaint;
	public Texture2D onlinetex;
	public Texture2D unwrapicon;
	public Texture2D menubackground;
	
//	Hold current col into string
	public Color colorp;

//	Dropdown
	public bool showDropdown;
	public string[] dropdownStrings = new string[] {"Import", "Export"};
    public int dropdownGridInt = 0;
	public int lastSelection = 0;
	
//	Gui variables
	public float windowmenu, scrollVelocity = 30;
	public Vector2 scrollViewVector = Vector2.zero;
	public Vector2 scrollPosition3 = Vector2.zero;
    public GUISkin MainSkin, AltSkin;
	
//	Lock Axis
	public bool toggleX, toggleY, toggleZ, toggleView, noaxisselected;
	
//	Window variables
	public string stringToEdit;
	public GameObject mesh1, rebuilder;
	public bool buywindow;
	public float touchTime = 500;
	private Touch touch;	
	private int timeTouchPhaseEnded;
	private float previousDelta;
	private float inertiaDuration = 99;
	private float yVelocity;
	
	
//	Swipe
	public bool swipeleft, swiperight, beginswipe, swipeclose;
	
//	Selection
	public GUIText text;
	
//	Backups
	public Material defaultMaterial;
	
//	Paint settings
	public bool doWindow0, doWindowExport, doWindow2, doWindowMoveRotateScale, doWindowBuild, doWindowVertices = true, doWindowTriangles, doWindow5 = true, doWindowFile, doWindowPaint, doWindowSettings, doWindowInstruct;
	public bool doUV;
	
//	Texture settings
	public bool showtexture = true;
	
//	Polypoint & spray variables
	public float PolySpeedValue = 100;
	public float PolyAlpha = 0.5f;
	
//	HSB
	public bool toggleObjectSettings;
	public HSBColor hsb;
	public float xxx = 10, yyy = 10;
	
//	Obj import & export
	public string stringToEdit2 = string.Empty, InputName;
	public int matnum;
	private bool toggleTxt;
	
//	Screenshot using web player
	public int piccount = 1;
	
//	Display both menus
	public bool Showmenu = true;
	
//	Fixed time for splash screen Max 5sec
	public float Fixedtime;

//	Updated toggles
	public bool toggleMove, toggleRotate, toggleScale, toggleAddT, toggleRemT, toggleMoveT, toggleRotateT, toggleScaleT, toggleSpin, toggleBrush, toggleGizmo, toggleVertSettings, toggleSymmetry, free, paid;
	public bool toggleMoveV, togglePullPush = true;
	public bool toggleFine, togglePosLock, toggleVertGrab, toggleErase, toggleObjLock;
	public bool polyon, togglePolyFront, togglePolyMove, togglePolyRotate, togglePolyScale, toggleReset, toggleColorRadio, toggleTexureRadio, togglePickColor;
	public bool toggleColorpaint, toggleColorpaint2, togglePolypainting, toggleColorpaintsrc, toggleTexturepaintsrc, toggleTexturepaint, toggleTexturenormal, toggleTexturepaint2, toggleTexture, toggleColor;
	public bool toggleObj, toggleObj2;
	public bool toggleDelete, toggleSplit, toggleClone, toggleSmooth, toggleDrag, toggleDragV;
	
//	Material
	public Color col = Color.white;
	public Texture2D colorCircle;
	
//	Hide Scrollbars
	public GUISkin hidescroll;
	public GUISkin gskin;
	
//	Create primitives
	public bool toggleGameObjectList, toggleCreateSphere, toggleCreateBox, toggleCreateRebuild, toggleCreateSettings, toggleCreateCombine, toggleDetach;
	
//	Sliders
	public float hSliderValue = 0.3f;
	public float hSliderMove = 1;
	public float hSliderMoveStr = 100;
	public float hSliderRotate = 1;
	/// <summary>
	/// Multiplies every popup size in Update, so 1 leaves them at their screen-fraction size and
	/// 0.5 halves both dimensions.
	/// </summary>
	public float hSliderScreenSize = 1;
	public float hSliderScale = 0.5f;
	public float hSliderPull = 1;
	public float hSliderCamera = 1;
	public float hSliderTime = 1;
	public float hsbslider = 1;
	public float hSliderOpacity = 1;
	
//	Export Variables
	public string path;
	
//	Modify autoextrude and child groupings
	public bool modify = true;
	
//	Auto hide layers
	public float FixedTime;
	
//	Toolbar Icons
	public Texture2D Moveicon,Rotateicon,Scaleicon,MoveVicon,PushPullicon;//Transformation
	public Texture2D objicon; //Object
	public Texture2D verticon; //Vertices
	public Texture2D painticon; //Paint
	public Texture2D SettingIcon; //Settings
	public Texture2D SymmetryIcon; //Trimesh
	public Texture2D TextureIcon,BrushIcon,gizmo;//Paint
	
	public Texture2D Previewtexturepaint,Previewnormalmap,PreviewDisplacemap;
	// The textures the two previews were copied from.
	Texture2D Previewtexturepaintsource, Previewnormalmapsource;
	public Vector2 scrollPosition;
	public Vector2 scrollPosition2 = Vector2.zero;
	public Vector2 scrollPosition4 = Vector2.zero;
	
//	PolyTouch
	public GUITexture Polybox, Ignorebox, UndoBox;
	
//	Menu Icons
	public Texture2D fileicon, fineicon, addlayericon, settingsVicon, xicon, yicon, zicon, importicon, exporticon, Findicon,exiticon,snapicon;//File&Menu
	public Texture2D PicSprayicon,Changeicon,legendicon,droppericon,spinnericon,rotate90icon,rotateop90icon,textureholder,Reseticon ;
	public Texture2D camicon;
	public Texture2D[] createsph;
	public Texture2D createsphobj,createbox;
	public GameObject creategameobject;
	public Texture2D buildmode,lockpos,comboicon,deleteicon,lockcubeicon; //Object
	public Texture2D vertincicon,VertGrabicon,allanglesicon,resetobjicon,locateobjicon,generatebumpicon,removeicon,tilingicon,inverticon,bumpmapicon,applyicon,strengthicon,galleryicon,publishicon;//vertices
	public Texture2D buynowicon,okicon, snapicon2,centericon;
	public Texture2D newicon,loadicon,smoothicon,helpmenuicon;
	
//	Mode Selection
	public Texture2D vertmode,objmode,paintmode,trimode;
	public Texture2D buildmodeicon;
	
//	New modes here
	public Texture2D panicon,rotateicon,spliticon,cloneicon;
	/// <summary>
	/// Fixed at three entries unless the inspector assigns a different array.
	/// </summary>
	public Texture2D[] instimage = new Texture2D[3];
	public bool successwindow,failwindow;

//	Reset Editor to original position and rotation to view all sides.
	public Vector3 Resetposition, Resetrotation,ResetScale;
	public Texture2D Rebuildicon;

//	Scrollview
	public Vector2 rowSize;
	private String inpath;
	
//	Adjustable screenshots
	public int Screenheightsize = 322;
	public int Screenwidthsize = 484;
	
//	Plus and minus for triangle and vertices gui
	public Texture2D minus,plus;
	
//	Do Screenshot Toggle
	public bool doScreenShot, doAgreement, toggleResetOBJ, toggleLocateOBJ, helpmenu, locked;

//	Screenshot Database
	public string screenShotURL = "http://screenshots.example/ScreenshotSql.php";
	
//	Gui Sizes
	public Vector2 Windowmargin,Windowsize,PWindowmargin,PWindowsize;
	
	public Texture2D Tplus,Tmin,Tmove,Trotate,Tscale,Textrude,Tri;
	
//	Extrude
	public Texture2D ExtrudeLock;
	
//	Muting
	public Texture2D muteicon;
	
//Toudh tire, and more
	public Texture2D detachicon,selecticon,swipeup,swipehorizontal;
	public Texture2D onoff;
	public Texture2D sphereuv,cubeuv,planaruv,checkuv,restoreuv;
	public bool togglePan;

	public AudioClip swiper, menuopen, menuclose;//swipe sound
	
//	Contrast 
	private float contrast = 4f;
	private float treshold;
 
	public Rect[] windowRects;
	public GUIStyle style;
 	
 	
 	public bool UVdraw;

//	Popup Window
	public Vector2 PopWindow,PopSettingsWindow, PopSettingsWindowMed, PopSettingsWindowSmall, PopTopMenuWindow, PopMenuWindow;
	
//	Select Rectangle
	public float startX = 0f, startY = 0f, endX = 0f, endY =0f;
	/// <summary>
	/// Index list for rectangle selection; startX..endY hold the drag corners.
	/// </summary>
	public List<int> selection = new List<int>();
	public Texture2D selectionRect;
	
	public Vector2 moveresults;
	public Vector2 startpos1,endpos1;
	
//	UV modify
	public bool onetime;
	/// <summary>
	/// Keyed by index, so each entry can be marked once during a UV pass no matter how often it is
	/// reached.
	/// </summary>
	public Dictionary<int, bool> visitedUV = new Dictionary<int, bool>();
	
//	Utilities
	public bool tiling, scaling, translating, rotating;
	public Vector2 tile;
	public Vector2 scale; 
	public Vector2 trans;
	public Vector3 rotate;
	public GUISkin ExtraSkin;
	public bool noselect;
  	public bool drawUV, selectBump, ScreenOrientation1, email;
	public Rect rScrolltouch;

	
	/// <summary>
	/// Runs before Start and restores persisted settings. PlayerPrefs returns 0 for a missing key,
	/// so a fresh install keeps the system sleep setting, stays unmuted and starts in landscape.
	/// </summary>
	public void Awake(){
		
		if (PlayerPrefs.GetInt("Stayawake") > 0) Screen.sleepTimeout = SleepTimeout.NeverSleep;  else Screen.sleepTimeout = SleepTimeout.SystemSetting;
		// A stored 0 also means "never saved", so the field keeps its default of 1 instead of
		// shrinking every popup to zero size.
		if (PlayerPrefs.GetFloat("hScreenSlide") != 0) this.hSliderScreenSize = PlayerPrefs.GetFloat("hScreenSlide");
		if (PlayerPrefs.GetInt("Mute") > 0) audio.mute = true; else audio.mute = false;
		// Both orientations open the file menu one screen width in, which is its second page; at
		// 1080 px wide, scrollPosition2.x becomes 1080.
		if (PlayerPrefs.GetInt("Orientation") > 0) {
			Screen.orientation = ScreenOrientation.Portrait;
			scrollPosition2.x = 0;
            scrollPosition2.x = (Screen.width)*1;
			doWindowVertices=true;
			ScreenOrientation1=true;
		} else {
			Screen.orientation = ScreenOrientation.LandscapeLeft;
            scrollPosition2.x = 0;
            scrollPosition2.x = (Screen.width)*1;
			doWindowVertices=true;
			ScreenOrientation1=false;
		}
	}

	public void Start(){
		Showmenu = true;
		text.text = Application.dataPath;
		Polybox.gameObject.SetActiveRecursively(false);
		UndoBox.gameObject.SetActiveRecursively(false);
		colorp = Color.blue;
		// Derives the HSB value and both hex strings from the same colour, so the pickers start
		// out agreeing on blue.
		hsb = HSBColor.FromColor(colorp);
		stringToEdit = RGBToHex(colorp);
		stringToEdit2 = stringToEdit;
		loadingText.active = false;
		Showmenu = true;
		
		// Start-up sizes only; Update replaces all of these every frame.
		PopWindow = new Vector2(Screen.width*0.5f,Screen.height*0.8f);

		PopSettingsWindow = new Vector2(Screen.width*.5f ,Screen.height*.75f);
		PopSettingsWindowMed = new Vector2(Screen.width*.5f ,Screen.height*.5f);
		PopSettingsWindowSmall = new Vector2(Screen.width*.5f ,Screen.height*.25f);
		
		if (paid) AdvertisementHandler.HideAds();
	}	

	public void Update(){
		bool id = true;
		float a;
		
		// Recomputed every frame so popups follow rotation and the size slider; at 1920x1080 with
		// the slider at 0.5, PopWindow is (576, 486).
		PopWindow = new Vector2(Screen.width*0.6f,Screen.height*0.9f) * hSliderScreenSize;
		PopSettingsWindow = new Vector2(Screen.width*.5f ,Screen.height*.75f) * hSliderScreenSize;
		PopSettingsWindowMed = new Vector2(Screen.width*.5f ,Screen.height*.5f)* hSliderScreenSize;
		PopSettingsWindowSmall = new Vector2(Screen.width*.5f ,Screen.height*.25f)* hSliderScreenSize;
		PopMenuWindow = new Vector2(Screen.width*.2f, Screen.height)* hSliderScreenSize;
		PopTopMenuWindow = new Vector2(Screen.width*.3f, Screen.height*.2f)* hSliderScreenSize;

//		Toggle menu on and off
		if ( Input.GetKeyDown(KeyCode.Menu) ) {
		Showmenu =! Showmenu;
		if (!paid) AdvertisementHandler.HideAds();
		}
				
		if ( Input.GetKeyDown(KeyCode.T) ) {
			print("trying");
			print(PlayerPrefs.GetString("GameObj"));
			Showmenu =! Showmenu;		
		}

		// Derived each frame from four paint modes, so a value written elsewhere lasts only until
		// the next frame; the paint block at the end of Update can still clear it again in the
		// same frame.
		if (toggleObj || toggleTexturepaint2 || togglePolypainting || toggleColorpaint2) toggleColorpaint=true;else toggleColorpaint=false;
	
		
		if ( Input.GetKeyDown(KeyCode.P) ) {
			print("found");
			print(Application.persistentDataPath);
			exportobj();
		}	
		
		
		if ( Input.GetKeyDown(KeyCode.Q) ) {
		importobj();
		}	
		

		if ( Input.GetKeyDown(KeyCode.S) ) {
			StartCoroutine(PromoScreenshot());

		}
		
//		Locate Geometry
		plane = gameObject.GetComponent<PaintVertices>().plane;


//		Spin items in editor
		if (toggleSpin){
		// Rotates the parent by hSliderRotate degrees per frame for each enabled axis, so speed
		// depends on frame rate; at 60 fps with the slider at 1, an axis turns 60 degrees per
		// second.
		if (toggleX )plane.transform.parent.Rotate (hSliderRotate, 0, 0);
		if (toggleY) plane.transform.parent.Rotate (0, hSliderRotate, 0);
		if (toggleZ) plane.transform.parent.Rotate (0, 0, hSliderRotate);
		}	
		

//		B key go backward a page
		if (doWindowFile) {
					
		// Pages are one screen width apart, and x is kept between 0 and 5 widths, which gives six
		// pages; B steps back and V steps forward, each refreshing Fixedtime.
		if ( Input.GetKeyDown(KeyCode.B) ) {
			if (scrollPosition2.x > 0*Screen.width){
			scrollPosition2.x -= Screen.width;		
			audio.PlayOneShot(swiper);
			Fixedtime = Time.time;			
			}
			}
			
			if ( Input.GetKeyDown(KeyCode.M) ) {
		    // Each press applies only one SmoothDamp step toward 270; the continuous slide-in
		    // comes from the open-menu block below.
		    windowmenu = Mathf.SmoothDamp(windowmenu, 270, ref yVelocity, Time.deltaTime*15);
			}
				
			
		if ( Input.GetKeyDown(KeyCode.V) ) {
			if (scrollPosition2.x < 5*Screen.width){
			scrollPosition2.x += Screen.width;	
			audio.PlayOneShot(swiper);
			Fixedtime = Time.time;
			}
		}	
		
		}	
		
		
//		if screen is touched
		if (Input.touchCount == 1) {

		touch = Input.touches[0];
		
			// A new touch clears old swipe flags, so an earlier swipe cannot fire again, and it
			// restarts the loading-text timer.
			if (touch.phase == TouchPhase.Began){

				Fixedtime = Time.time;
				swiperight = false;
				swipeleft = false;	
				beginswipe = false;
				scrollVelocity = 0;

				} else
			if (touch.phase == TouchPhase.Canceled){
			
				} else
			if (touch.phase == TouchPhase.Stationary){	
				swiperight = false;
				swipeleft = false;	
				beginswipe = false;
				scrollVelocity = 0;
			} else
			if (touch.phase == TouchPhase.Moved){
				// While the sphere-creation or brush panels are open, dragging scrolls their view
				// instead of swiping; y adds and x subtracts the delta so the content tracks the
				// finger.
				if (toggleCreateSphere || toggleBrush) {
				scrollPosition4.y = scrollPosition4.y + touch.deltaPosition.y;  
				scrollPosition4.x = scrollPosition4.x - touch.deltaPosition.x;  
				}
				
				if(!toggleCreateSphere && !toggleBrush) {
					// A per-frame horizontal move over 30 px marks a swipe; moves between -30 and
					// 30 leave the flags as they were, so slow drags do not cancel a swipe already
					// detected.
					if (touch.deltaPosition.x > 30) {
						swiperight = true;
						swipeleft = false;
					}
					
					if (touch.deltaPosition.x < -30) {
						swiperight = false; 
						swipeleft = true;
			}				

					// Vertical moves over 20 px request closing the menu, and moves below -20
					// withdraw the request.
					if (touch.deltaPosition.y > 20) {
						swipeclose = true;
					}
					
					if (touch.deltaPosition.y < -20) {
						swipeclose = false;
					}
				
			}
				
				
				if (doUV) {
				scrollPosition3.y = scrollPosition3.y + touch.deltaPosition.y;  
				scrollPosition3.x = scrollPosition3.x - touch.deltaPosition.x;  
				}
				
			} else 
			if (touch.phase == TouchPhase.Ended){
				// Marks release; the file-menu block turns the stored direction into a page
				// change.
				beginswipe = true;
			}
		}
		
		// SmoothDamp only approaches 0 and never reaches it, so the 5-unit threshold is what
		// finally closes the menu and clears the request.
		if (swipeclose) {
					windowmenu = Mathf.SmoothDamp(windowmenu, 0, ref yVelocity, Time.deltaTime*15);
				if (windowmenu <= 5) {
					doWindowFile = false;
					swipeclose = false;
			}
		}
		
		
		// Clearing beginswipe after acting means one swipe turns at most one page; a rightward
		// swipe moves back and a leftward one moves forward, inside the same 0 to 5 width range as
		// the keys.
		if (doWindowFile){
			if (Input.touchCount != 1){	
			if (beginswipe) {	
			if ( swiperight ) { 	
				if (scrollPosition2.x > 0*Screen.width){
				scrollPosition2.x -= Screen.width;		
				audio.PlayOneShot(swiper);
				}
				beginswipe = false;
			}
					
			if ( swipeleft ) { 				
				if (scrollPosition2.x < 5*Screen.width){
				scrollPosition2.x += Screen.width;	
				audio.PlayOneShot(swiper);

				}
				beginswipe = false;
				}
			}			
				
			// Keeps sliding the menu toward 270 while it is open and no close is requested.
			if (!swipeclose) if (windowmenu != 270) windowmenu = Mathf.SmoothDamp(windowmenu, 270, ref yVelocity, Time.deltaTime*15);
			
			
			if (scrollVelocity != 0) {
				a = 0.0f;
				a = Time.time;
				a -= timeTouchPhaseEnded; 
				a /= inertiaDuration;
			}
			
			}	
			}
		
			// id is always true, so this checks whether the loading text is showing; it hides and
			// clears the text 5 seconds after the last Fixedtime refresh, so touches and page
			// turns extend it.
			if (loadingText.active == id){
				if (Time.time > Fixedtime + 5){
					loadingText.guiText.text = string.Empty; 
					loadingText.active = false;
				}
			}		

		// The texture scroller is on only in paint mode when texture paint, normal-map painting or
		// the plane's statusholder selectBump is set. Checks run in that order, so texture paint
		// wins and clears the others, and each enabling branch also turns off toggleColorpaint for
		// this frame.
		if (doWindowPaint) {
		if (toggleTexturepaint) {
			gameObject.GetComponent<GUITouchScrollJStextures>().enabled = true;
			toggleColorpaint = false;
			toggleTexturenormal=false;
		} else if(toggleTexturenormal) {
			gameObject.GetComponent<GUITouchScrollJStextures>().enabled = true;
			toggleColorpaint = false;
			toggleTexturepaint = false;
		} else if(plane.GetComponent<statusholder>().selectBump) {
			gameObject.GetComponent<GUITouchScrollJStextures>().enabled = true;
			toggleColorpaint = false;
			toggleTexturepaint = false;
		} else gameObject.GetComponent<GUITouchScrollJStextures>().enabled = false;	
		}
	}
}
