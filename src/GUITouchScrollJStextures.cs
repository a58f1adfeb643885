/*
 * Shows a full-screen file browser, drawn with Unity's immediate-mode GUI, that lists the folders
 * of the current path and then either its .jpg/.png images or its .obj files, depending on the
 * toggleObj2 flag of the Export component. Update turns touch drags and keys into a scroll
 * velocity and position, which OnGUI hands to the scroll view. OnGUI draws the browser and, when
 * their flags are set, the delete-confirmation and error windows, all under window id 0. Picking
 * an image loads it, resizes it when wider than MaxSize, and gives copies to whichever Export,
 * PaintVertices or statusholder targets are flagged before clearing those flags. Picking an .obj
 * stores its full path in PlayerPrefs under GameObj. The current folder is kept in path and saved
 * to PlayerPrefs as DirPath on each draw.
 */
using UnityEngine;
using System.Collections;
using System.IO;

[System.Serializable]
public class GUITouchScrollJStextures : MonoBehaviour
{
	// Numbers of rows in the list
	public int numRows;

	// Size of row in relative to screen dimensions
	public Vector2 rowSize;	
	
	
	/// <summary>
	/// Only the y part is read, and only in TouchToRowIndex.
	/// </summary>
	public Vector2 windowMargin;	// Margin around popup window
	
	/// <summary>
	/// Subtracted twice from the window size to get the list size, and scaled by the 484x322
	/// reference for the list's top-left offset.
	/// </summary>
	public Vector2 listMargin;		// Margin between popup window and list of rows
	public GUISkin optionsSkin;						// Skin to use for GUI element
	
	public GUIStyle rowSelectedStyle;
	
	/// <summary>
	/// Rebuilt in OnGUI to the current screen size before DoDirWindow reads its width and height.
	/// </summary>
	private Rect windowRect;						// Full screen GUI window
	
	public GUIText velocity;
	
	/// <summary>
	/// -1 means no row; set by TouchToRowIndex when a touch begins, reset when the finger drags,
	/// the touch is cancelled or the touch count is not one.
	/// </summary>
	private int selected = -1;
	
	/// <summary>
	/// Points added to scrollPosition.y each frame while no single finger is down; taken from the
	/// last drag delta and damped toward zero.
	/// </summary>
	public float scrollVelocity = 30; // current velocity
	/// <summary>
	/// Ref state for Mathf.SmoothDamp; it must persist between frames for the damping to stay
	/// continuous.
	/// </summary>
	private float yVelocity; // current velocity
	private int timeTouchPhaseEnded; // The time at which the inertia started
	private float inertiaDuration = 99; // The duration of the inertia in seconds
	private float previousDelta = 0;
	public bool openwindow = false;
	
	/// <summary>
	/// When true, OnGUI draws the confirmation for deleting the file named by PlayerPrefs GameObj.
	/// </summary>
	public bool doWindow0 = false;
	/// <summary>
	/// Set when a folder listing throws; OnGUI then draws the Access Denied window until its OK
	/// button clears it.
	/// </summary>
	public bool errorwindow = false;
	
	public float touchTime;
	
	/// <summary>
	/// Written by Update from touch input and by the GUI scroll view, whose returned position is
	/// stored back on each draw.
	/// </summary>
	public Vector2 scrollPosition; // Current scroll position
	public float frameVelocity; // Velocity in the current frame (in points/s)
	
	Touch touch;
	
	//New Main Texture Stuff
	
	public Texture2D folderimage;
	public Texture2D picimage;
	public Texture2D Previewimage;
	/// <summary>
	/// Raised by a row click in delete mode; tempHolder and tempHolderFull then hold the name and
	/// full path that DeleteWindow removes.
	/// </summary>
	public bool doWindowdelete = false;
	public string texturepath;
	public string tempHolder;
	public string tempHolderFull;
	public bool toggleDelete = false;
	/// <summary>
	/// NewPath replaces this with one slot per image in its folder.
	/// </summary>
	public Texture2D[] aTexture= new Texture2D[99];
	public Texture2D aTexture2;
	public string path;
	public object previouspath;
	public string filename;
	public GUIText gtext;
	public int stripIndex;
	/// <summary>
	/// Set after the first listed entry rewrites path to that entry's parent folder; nothing in
	/// this class clears it, so the rewrite happens once.
	/// </summary>
	public bool once = false;
	public bool onetime = false;
	public int nums=0;
	/// <summary>
	/// Image clicks are ignored until Time.time passes this; it is set one second ahead after each
	/// applied image, so another click within that second loads nothing.
	/// </summary>
	public float FixedTime=0;
	/// <summary>
	/// Names of folders whose listing threw in FullDirList.
	/// </summary>
	public  UnityScript.Lang.Array errorArray = new UnityScript.Lang.Array();
	public  string pathcheck;
	/// <summary>
	/// Read from PlayerPrefs MaxTexSize in Start, where GetInt gives 0 for an absent key; wider
	/// images are resized to MaxSize by MaxSize.
	/// </summary>
	public  int MaxSize;
	public string filestring;
	

/// <summary>
/// Layout values are in points of a 484x322 reference screen and scaled by Screen.width/484 and
/// Screen.height/322; e.g. on a 968-wide screen a width of 80 becomes 968*80/484 = 160.
/// </summary>
public int Screenheightsize=322;
public int Screenwidthsize=484;
	 
	
	/// <summary>
	/// Picks the starting folder from PlayerPrefs Default, or "/" when that is empty, then waits
	/// for one file load before copying the preview texture and texture path from PaintVertices and
	/// reading MaxSize.
	/// </summary>
	public IEnumerator Start () 
	{
		if (!string.IsNullOrEmpty(PlayerPrefs.GetString("Default")))
		{
		path=PlayerPrefs.GetString("Default");
		}
		else
		{
		path="/";
		}
		
		
		
	string url2= "file://"+Application.dataPath+ "/Textures/TX_CH_Main_Juliet_Cloth_D_Cos21.png";
		WWW dwww = new WWW(url2);
		// Yielding makes the lines below run on a later frame, after the load has finished.
		yield return dwww;
		Previewimage=(Texture2D)gameObject.GetComponent<PaintVertices>().plane.renderer.material.mainTexture;
	
	texturepath=gameObject.GetComponent<PaintVertices>().maintexturepath;
		
		
		
		MaxSize=PlayerPrefs.GetInt("MaxTexSize");
		
		
		
	}
	
	/// <summary>
	/// Runs before OnGUI each frame: Escape moves up one folder while texture paint is on, and
	/// touch input drives the scroll position and velocity that the list uses.
	/// </summary>
	public void Update () 
	{
	if (gameObject.GetComponent<Export>().toggleTexturepaint)
	{
	if (Input.GetKeyDown(KeyCode.Escape))
			{
			
	
			// Cuts filename at its last separator, e.g. "/sdcard/Pics" becomes "/sdcard" and path
			// "/sdcard/"; with no separator filename is kept as is.
			stripIndex=filename.LastIndexOf(Path.DirectorySeparatorChar);
			if (stripIndex >= 0)
			filename = filename.Substring(0, stripIndex);
			
			path=filename+"/";
	
		}
	}
		velocity.text=scrollVelocity.ToString();
	
		// emulate scroll with keys at runtime
		if (Input.GetKeyDown(KeyCode.W))
		{
			scrollVelocity = 30;
		}
		if (Input.GetKeyDown(KeyCode.R))
		{
			print("trying");
			scrollVelocity -= 30;
		}
		if (Input.GetKeyDown(KeyCode.T))
		{
			print("trying");
			touchTime = Time.time;
		}
		
		
		
		
		// With zero or several fingers nothing is selected and the list coasts; SmoothDamp's
		// smoothTime is deltaTime*15, about 0.25 s at 60 fps.
		if (Input.touchCount != 1)
		{
			selected = -1;
			
			if(scrollVelocity != 0) // Apply inertia if any
			{
				// Slow down over time
				scrollVelocity = Mathf.SmoothDamp(scrollVelocity, 0, ref yVelocity, Time.deltaTime*15);
				
				// Velocity is added once per frame, so the coasting distance depends on frame
				// rate.
				scrollPosition.y += scrollVelocity;
			}
		}
else
		{
			touch = Input.touches[0];
			
			// Handle finger movements based on touch phase.
			switch (touch.phase)
			{
				// Record initial touch position and the time touching starts.
				case TouchPhase.Began:
				
				
				selected = TouchToRowIndex(touch.position);
				
			
		
				// A new touch stops any coasting.
				previousDelta = 0;
				scrollVelocity = 0;
					
					touchTime = Time.time;
					
					break;
				
				// Determine direction by comparing the current touch position with the initial one.
				// Record velocity to determine how quickly to slide to a stop after release.
				case TouchPhase.Moved:
					// A drag drops the pending row and moves the list by the finger's delta; that
					// delta becomes the coasting speed after the finger lifts.
					selected = -1;
					previousDelta = touch.deltaPosition.y;
					scrollPosition.y += touch.deltaPosition.y;
					scrollVelocity = touch.deltaPosition.y;				
					break;
				
				// Report the selected row when the touch ends.
				case TouchPhase.Ended:
				{
					// Only logs the row; the actual selection happens through GUI buttons in
					// DoDirWindow.
					if (selected > -1)
						Debug.Log("Player selected row "+selected);
					break;
					}
				case TouchPhase.Canceled:
				{
					selected = -1;
					previousDelta = 0;
					break;
							}
			}
		}
		
	
	}

	// Correct rendering of GUI elements to current (typically higher) resolution.
	public void OnGUI()
	{
		GUI.skin = optionsSkin;

		// Font sizes are one twentieth of the shorter screen side, e.g. 20 on a 400-tall screen;
		// the check against the button size repeats the work only when that value changes.
		if (UnityEngine.GUI.skin.button.fontSize != Mathf.Min(Screen.width, Screen.height) / 20)
		{
			GUI.skin.button.fontSize = Mathf.Min(Screen.width, Screen.height) / 20;
			GUI.skin.button.wordWrap = true;
			GUI.skin.label.wordWrap = true; 
			GUI.skin.box.wordWrap = true;
			GUI.skin.toggle.wordWrap = true;
			GUI.skin.textArea.fontSize = Mathf.Min(Screen.width, Screen.height) / 20;
			GUI.skin.box.fontSize = Mathf.Min(Screen.width, Screen.height) / 20;
			GUI.skin.window.fontSize = Mathf.Min(Screen.width, Screen.height) / 20;
			GUI.skin.toggle.fontSize = Mathf.Min(Screen.width, Screen.height) / 20;
			UnityEngine.GUI.skin.label.fontSize = Mathf.Min(Screen.width, Screen.height) / 20;
		}
		windowRect = new Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height);		
		// The browser is drawn on every frame; only its title depends on doWindowPaint.
		if (gameObject.GetComponent<Export>().doWindowPaint)
			GUI.Window(0, windowRect, DoDirWindow, "Select Texture");
		else
			GUI.Window(0, windowRect, DoDirWindow, "Import OBJ");
		// Popups sit at a third of the width and a quarter of the height, sized 200x100 reference
		// points; on a 484x322 screen that is a 200x100 box at (161, 80).
		if (doWindowdelete)
			GUI.Window(0, new Rect(Screen.width / 3, Screen.height / 4, UnityEngine.Screen.width*200/Screenwidthsize, UnityEngine.Screen.height*100/Screenheightsize), DeleteWindow, "Delete "+tempHolder+"?");
		
			if (errorwindow)
			GUI.Window(0, new Rect(Screen.width / 3, Screen.height / 4, UnityEngine.Screen.width*200/Screenwidthsize, UnityEngine.Screen.height*100/Screenheightsize), DoWindowError, "Access Denied");
		
		if (doWindow0)
			GUI.Window(0, new Rect(Screen.width / 3, Screen.height / 4, UnityEngine.Screen.width*200/Screenwidthsize, UnityEngine.Screen.height*100/Screenheightsize), DoWindow0, "Delete "+PlayerPrefs.GetString("GameObj")+"?");
	
		
	}	
	
	
	
	/// <summary>
	/// Draws the browser's contents and handles clicks: a picked Media image or Escape ends the
	/// selection, buttons close the browser or open the media picker, then folders and matching
	/// files are counted and laid out as rows of a scroll view.
	/// </summary>
	public  void DoDirWindow (int windowID)
	{
		GUI.BringWindowToFront(0);
		// Escape clears the selection flags on Export and statusholder and drops any picked image.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (gameObject.GetComponent<Export>().doWindowPaint)
			gameObject.GetComponent<Export>().toggleColorpaint=true;
			gameObject.GetComponent<Export>().plane.GetComponent<statusholder>().selectBump=false;
			gameObject.GetComponent<Export>().toggleTexturepaint=false;
			gameObject.GetComponent<Export>().toggleTexturenormal=false;
			Picker.Previewimage=null;
		}
		// An image chosen through Picker is applied like a clicked file: resized when wider than
		// MaxSize, copied to each flagged target, flags cleared, and clicks blocked for one
		// second.
		if (Picker.Previewimage)
		{
						Previewimage=Picker.Previewimage;
			if (Previewimage.width>MaxSize)
			{
			  TextureScale.Bilinear (Previewimage,  MaxSize,  MaxSize); 
			}
			if (gameObject.GetComponent<Export>().toggleTexturepaint)
				gameObject.GetComponent<Export>().Previewtexturepaint=(Texture2D)Instantiate(Previewimage);
			if (gameObject.GetComponent<Export>().toggleTexturenormal)
				gameObject.GetComponent<Export>().Previewnormalmap=(Texture2D)Instantiate(Previewimage);	
			if (gameObject.GetComponent<Export>().plane.GetComponent<statusholder>().selectBump)
				gameObject.GetComponent<Export>().plane.GetComponent<statusholder>().bumpMap=(Texture2D)Instantiate(Previewimage);	
				
			if (gameObject.GetComponent<Export>().doWindowPaint)
			gameObject.GetComponent<Export>().toggleColorpaint=true;
			gameObject.GetComponent<Export>().plane.GetComponent<statusholder>().selectBump=false;
			gameObject.GetComponent<Export>().toggleTexturepaint=false;
			gameObject.GetComponent<Export>().toggleTexturenormal=false;
			
				FixedTime=Time.time+1;
				Picker.Previewimage=null;
			
		}
		// On Android in paint mode the window stops here, before the buttons and the list.
		if (gameObject.GetComponent<Export>().doWindowPaint && Application.platform == RuntimePlatform.Android) {	return; }
		if (GUI.Button(new Rect(0, UnityEngine.Screen.height*5/Screenheightsize, UnityEngine.Screen.width*80/Screenwidthsize, UnityEngine.Screen.height*20/Screenheightsize), "Close"))
		{

			
     			gameObject.GetComponent<Export>().toggleObj2=false;
		gameObject.GetComponent<Export>().toggleTexturepaint=false;
			gameObject.GetComponent<Export>().toggleTexturenormal=false;
			gameObject.GetComponent<PaintVertices>().plane.GetComponent<statusholder>().selectBump=false;
		}
	
		if (gameObject.GetComponent<Export>().doWindowPaint && GUI.Button(new Rect(UnityEngine.Screen.width*90/Screenwidthsize, UnityEngine.Screen.height*5/Screenheightsize, UnityEngine.Screen.width*80/Screenwidthsize, UnityEngine.Screen.height*20/Screenheightsize), "Media"
			))
		{
			AndroidMediaBrowser.ImageBrowser.Pick();
		}
		
		////Toggle for item deletion
		
		GUI.contentColor =Color.red;
		// While this is on, clicking a folder or file row asks to delete it instead of opening it.
		toggleDelete=GUI.Toggle(new Rect(UnityEngine.Screen.width*295/Screenwidthsize, UnityEngine.Screen.height*0/Screenheightsize, UnityEngine.Screen.width*80/Screenwidthsize, UnityEngine.Screen.height*20/Screenheightsize), toggleDelete , "Delete");
GUI.contentColor =Color.white;
		
		
		// Row count is folders plus matching files plus 2; e.g. 3 folders and 4 .png files give 9.
		// The extension test is case-sensitive, so .PNG or .JPG files are neither counted nor
		// listed, while .obj and .OBJ both are.
		numRows=0;
		
		int ifolder = 0; int ijpg = 0;  int result =0;
		
	// The error window reads path only indirectly, but DoWindow0 reads DirPath.
	PlayerPrefs.SetString("DirPath",path);
	
		

		// store the current directory information
		DirectoryInfo dir = new DirectoryInfo(path);
		// A folder that cannot be read shows the error window instead of its listing.
		DirectoryInfo[] info;
		try { info = dir.GetDirectories(); } catch (System.Exception) { errorwindow = true; return; }
		

		
		
	foreach (DirectoryInfo d in info)
	 ifolder++;
	 
		DirectoryInfo info3 = new DirectoryInfo(path);
		FileInfo[] fileInfo = info3.GetFiles();
		
		numRows = ifolder + ijpg + result+2;
		foreach( FileInfo file in fileInfo)
	
		
		if (!gameObject.GetComponent<Export>().toggleObj2)
		{
	
		if (file.Extension == ".jpg" || file.Extension == ".png"){
				ijpg++;}
				
	
			numRows = ifolder + ijpg + result+2;
		}
		
		else
		if (gameObject.GetComponent<Export>().toggleObj2)
		{
				if (file.Extension == ".obj" || file.Extension == ".OBJ"){
				ijpg++;}
		numRows = ifolder + ijpg + result+2;
		}
		
	
		
		// Define list dimensions
		// an invisible window within which we can scroll
		Vector2 listSize = new Vector2(windowRect.width - 2*listMargin.x, windowRect.height - 2*listMargin.y);
		// the inner scrolling dimensions of the window
		Rect innerRect = new Rect(Screen.width*listMargin.x/Screenwidthsize, Screen.height*listMargin.y/Screenheightsize, listSize.x, listSize.y);
		// this is the bit that actually gets dragged around when the player scrolls down
		Rect outerRect = new Rect(0, 0, Screen.width*rowSize.x/Screenwidthsize, numRows * Screen.height*rowSize.y/Screenheightsize);	
		
		/* When we start a scroll view we mnust specify an outer and inner window -
		 the inner window gets moved around. But the extent to which it gets moved around can
		 be limited by making it too small thus preventing child elements from
		 appearing (like our folders and files) */
		scrollPosition = GUI.BeginScrollView (innerRect, scrollPosition, outerRect, false, false);
		
		// myrect is the row button in the left column and lrect the icon at x = 200 reference
		// points; both step down one scaled row height per row.
		Rect myrect= new Rect(0,0, Screen.width*rowSize.x/Screenwidthsize, Screen.height*rowSize.y/Screenheightsize);
		Rect lrect= new Rect(Screen.width*200/Screenwidthsize,0, Screen.width*rowSize.x/Screenwidthsize, Screen.height*rowSize.y/Screenheightsize);
		
		
				// Row 0 always goes up one level, treating filename as the current folder.
				if (GUI.Button(myrect, folderimage)) 	
				    			{
				    			
			stripIndex=filename.LastIndexOf(Path.DirectorySeparatorChar);
			if (stripIndex >= 0)
			filename = filename.Substring(0, stripIndex);
			
			

				path=filename+"/";
				
				
				
				print(stripIndex);
				print(path);

				    			}
				
					lrect.y += Screen.height*rowSize.y/Screenheightsize;
				myrect.y += Screen.height*rowSize.y/Screenheightsize;
		
		try{
		
	// Folder rows come first, then matching files, in the order the listing returns them.
	foreach( DirectoryInfo file in info)
		{
			// On the first listing, path becomes the parent of the first entry with a trailing
			// "/", e.g. entry "/sdcard" under "/" gives filename "" and path "/".
			if (!once){
				filename=file.FullName;
		
		
		stripIndex=filename.LastIndexOf(Path.DirectorySeparatorChar);
		
			if (stripIndex >= 0)
			filename = filename.Substring(0, stripIndex);
			
			path=filename+"/";
			once=true;
			
			}
			// Rows outside the band from scrollPosition.y to scrollPosition.y plus the list height
			// are not drawn but still advance the layout, so every row keeps its position.
			if (!((myrect.yMax < this.scrollPosition.y) || (myrect.yMin > (this.scrollPosition.y + innerRect.height))))

{
		
		GUI.Label(lrect, folderimage);	
				if (GUI.Button(myrect, file.Name)) 	
				    			{
				     	   
            			dir = new DirectoryInfo(file.FullName);
		// Reads the clicked folder before it is entered; a folder that cannot be read ends in the
		// error window.
		FullDirList(dir, "SearchOption.TopDirectoryOnly");
				     	   
				     	   
				     	   
				    // Delete mode only queues the folder for DeleteWindow; otherwise the folder
				    // becomes the new path.
				    if (toggleDelete)
				   
				   
				    {    
				    tempHolder=file.Name;
				    tempHolderFull=file.FullName;
				    
				    doWindowdelete=true;
				     	   
				        	    }
				     	   
				    if ((!toggleDelete))
				   
				   
				    {
				     path=file.FullName;
				 
				   filename=file.FullName;
				     	   
				    	    }
				    			}
				    			
				    			
				    			
				    }

			myrect.y += Screen.height*rowSize.y/Screenheightsize;
				lrect.y += Screen.height*rowSize.y/Screenheightsize;
			}
			
			// Only files of the mode's type get a row; others neither draw nor advance myrect.
			foreach( FileInfo file in fileInfo)
		
		
		if (!gameObject.GetComponent<Export>().toggleObj2)
		{			
					
					{	
		if (file.Extension == ".jpg" || file.Extension == ".png")
        {
        	
        	if (!once){
				filename=file.FullName;
		
		stripIndex=filename.LastIndexOf(Path.DirectorySeparatorChar);
		
			if (stripIndex >= 0)
			filename = filename.Substring(0, stripIndex);
			
			path=filename+"/";
			once=true;
			
			}
            if (!((myrect.yMax < this.scrollPosition.y) || (myrect.yMin > (this.scrollPosition.y + innerRect.height))))
{
				
				if (GUI.Button(myrect, file.Name)) 	
				    			{
					
				    if (toggleDelete)
				   
				   
				    {    
				    tempHolder=file.Name;
				    tempHolderFull=file.FullName;
				    
				    doWindowdelete=true;
				     	   
				        	    }
				              
					
					if (toggleDelete)
				    return;
						// Outside delete mode the clicked image becomes the texture path and is
						// loaded below.
						texturepath = file.FullName;
						
						   
					string aurl= "file://"+file.FullName;
					WWW awww = new WWW(aurl);
					// Spins until the local load completes, so the texture is ready within this
					// GUI call.
					while (!awww.isDone) {}
					
					// Within a second of the last applied image the loaded texture is not used.
					if (Time.time>FixedTime){
			Previewimage=awww.texture;
			if (Previewimage.width>MaxSize)
			{
			  TextureScale.Bilinear (Previewimage,  MaxSize,  MaxSize); 
			}
			if (gameObject.GetComponent<Export>().toggleTexturepaint)
				gameObject.GetComponent<Export>().Previewtexturepaint=(Texture2D)Instantiate(Previewimage);
			if (gameObject.GetComponent<Export>().toggleTexturenormal)
				gameObject.GetComponent<Export>().Previewnormalmap=(Texture2D)Instantiate(Previewimage);	
			if (gameObject.GetComponent<PaintVertices>().plane.GetComponent<statusholder>().selectBump)
				gameObject.GetComponent<PaintVertices>().plane.GetComponent<statusholder>().bumpMap=(Texture2D)Instantiate(Previewimage);	
			// Each target holds its own Instantiate copy, so the loaded texture can be destroyed
			// here.
			awww.Dispose();
			Destroy(Previewimage);
			
			
				if (gameObject.GetComponent<Export>().doWindowPaint)
			gameObject.GetComponent<Export>().toggleColorpaint=true;
			gameObject.GetComponent<PaintVertices>().plane.GetComponent<statusholder>().selectBump=false;
			gameObject.GetComponent<Export>().toggleTexturepaint=false;
			gameObject.GetComponent<Export>().toggleTexturenormal=false;
			
				FixedTime=Time.time+1;
			
				
				
			}
			}
				    			}
            	}
            // Counts image rows laid out in this draw.
            result++;
				lrect.y += Screen.height*rowSize.y/Screenheightsize;
				myrect.y += Screen.height*rowSize.y/Screenheightsize;
        }//end if
		
		}
		
		
		
		
		else
		
		if (gameObject.GetComponent<Export>().toggleObj2)
		{
			if (file.Extension == ".obj" || file.Extension == ".OBJ")
        {	
        	
        		if (!once){
				filename=file.FullName;
		
		stripIndex=filename.LastIndexOf(Path.DirectorySeparatorChar);
		
			if (stripIndex >= 0)
			filename = filename.Substring(0, stripIndex);
			
			path=filename+"/";
			once=true;
			
			}
		
		if (!((myrect.yMax < this.scrollPosition.y) || (myrect.yMin > (this.scrollPosition.y + innerRect.height))))
{
				
			GUI.Label(lrect, aTexture2);
				if (GUI.Button(myrect, file.Name)) 	
				    			{
					
							
				    if (toggleDelete)
				   
				   
				    {    
				    tempHolder=file.Name;
				    tempHolderFull=file.FullName;
				    
				    doWindowdelete=true;
				      	   
				        	    }
				              
					
						if (!toggleDelete)
				   
				   
				    {
					
				  // The model's path is stored under GameObj, the key DoWindow0 also reads, then
				  // all browser flags are cleared.
				  PlayerPrefs.SetString("GameObj", file.FullName);
				  
				  
				  
				  
				  
				     gameObject.GetComponent<Export>().toggleObj2=false;
				     gameObject.GetComponent<Export>().toggleTexturepaint=false;
			gameObject.GetComponent<Export>().toggleTexturenormal=false;
			gameObject.GetComponent<PaintVertices>().plane.GetComponent<statusholder>().selectBump=false;
				    			}
				    			}
            	}
				
				lrect.y += Screen.height*rowSize.y/322;
				myrect.y += Screen.height*rowSize.y/322;
        }//end if
		
		}		
			
		}//end try.
			catch (System.Exception){
			
			// Any exception while laying out rows shows the error window and ends this draw.
			errorwindow=true;
				print("Directory {0}  \n could not be accessed!!!!");
				return;
	
				
			}
		
		
		GUI.EndScrollView();
	
		
		
	}
	
		
	 /// <summary>
	 /// Confirms deleting the file at PlayerPrefs GameObj: Yes deletes it, clears the key, hides
	 /// the window and loads the objexport scene; No only hides the window.
	 /// </summary>
	 public void DoWindow0 (int windowID) {
	 
	 if (!string.IsNullOrEmpty(PlayerPrefs.GetString("DirPath")+"/"+PlayerPrefs.GetString("GameObj"))){
	 	if (GUI.Button (new Rect (100,50 ,80,20), "Yes")) 	
				    			{		
				
				    System.IO.File.Delete(PlayerPrefs.GetString("GameObj"));
						PlayerPrefs.SetString("GameObj", string.Empty);
				    
				    // The window is only drawn while doWindow0 is true, so flipping it hides the
				    // window.
				    doWindow0=!doWindow0;
				    
				      Application.LoadLevel ("objexport"); 
				      
				     
				    			}
				    			
				    			
				if (GUI.Button (new Rect (10,50,80,20), "No")) 	
				    			{	
				    			
				    			   doWindow0=!doWindow0;
				
				   
				    			}}
				    			
				    			else
				    			
				    			  if (GUI.Button (new Rect (10,50,80,20), "Missing File Close")) 	
				    			{	
				    			
				    			   doWindow0=!doWindow0;
				
				   
				    			}

			
			
		
			
			
		
	}
	
	/// <summary>
	/// Unity touch y counts up from the bottom, so Screen.height minus y gives distance from the
	/// top; scroll is added and margins removed before dividing by rowSize.y. E.g. height 480,
	/// touch y 380, scroll 50, margins 0, rowSize.y 40: (100 + 50) / 40 gives row 3, capped at
	/// numRows.
	/// </summary>
	public int TouchToRowIndex(Vector2 touchPos)
	{
		float lineHeight = Screen.height - touchPos.y;
		lineHeight += scrollPosition.y;
		lineHeight -=  windowMargin.y;
		lineHeight -= listMargin.y;
		int yIndex = (int)(lineHeight / rowSize.y) ;
		yIndex = Mathf.Min(yIndex, numRows);
		return yIndex;
	}

	    /// <summary>
	    /// Coroutine that counts the .jpg/.png files in a folder, then loads each into a slot of
	    /// aTexture, one file per yield.
	    /// </summary>
	    public IEnumerator NewPath(string path) {
	
		  // The parameter path hides the field; pathcheck holds the latest call's folder, so a
		  // running call stops once a newer call has changed pathcheck.
		  if (path!=pathcheck)
	    pathcheck=path;
		// load the file and directory info arrays for this folder
	
		DirectoryInfo dir = new DirectoryInfo(pathcheck);
		FileInfo[] fileInfo = dir.GetFiles();

		int  index = 0; nums=0;
	
	
		
		foreach( FileInfo file in fileInfo ){
			if (path!=pathcheck)
		{
	
		
	yield break;
		}
		if (file.Extension == ".jpg" || file.Extension == ".png"){
			
		
				
				
				nums++;}
				
			}
	
			// With no images the array becomes empty and the coroutine ends.
			aTexture=new Texture2D[nums];
			
			
	
	
		if (nums>0){
	
	
		foreach( FileInfo file in fileInfo ){
	
			
	
			if (file.Extension == ".jpg" || file.Extension == ".png"){
			string url= "file://"+file.FullName;
			
				// Each slot starts as a 64x64 texture that LoadImageIntoTexture fills and
				// TextureScale.Bilinear brings back to 64x64.
				aTexture[index]=new Texture2D(64, 64);
				WWW www = new WWW(url);
				yield return www;
			// A load for a folder left meanwhile stops here, before it touches the new folder's array.
			if (path!=pathcheck) yield break;
			if (www.isDone && path==pathcheck)
			{
				www.LoadImageIntoTexture(aTexture[index]);
				
				TextureScale.Bilinear (aTexture[index],  64,  64); 
				www.Dispose();
			
				
			}
				// The index advances even when the load was skipped, keeping slots aligned with
				// the image order.
				index++;
				
				}
			 }
			     
		}else
		
		yield break; 
	}
	
	
	/// <summary>
	/// Coroutine that only waits two seconds.
	/// </summary>
	public IEnumerator Waittime() {
	    yield return new WaitForSeconds(2);
	  
	}
	
	/// <summary>
	/// Reads the files matching searchPattern and the subfolders of dir; hold keeps the last
	/// subfolder name walked, which the catch logs and adds to errorArray.
	/// </summary>
	public void FullDirList(DirectoryInfo dir, string searchPattern)
	
	{
		   FileInfo[] info1 = dir.GetFiles(searchPattern);
		   
		   DirectoryInfo[] info = dir.GetDirectories();
		   
		   string hold = null;
			try
			{
		     foreach (DirectoryInfo d in info)
		     {
		     hold=d.Name;
		
			 }
			}
		    catch (System.Exception){
			
			errorwindow=true;
				print("Directory {0}  \n could not be accessed!!!!" + hold);
			
			errorArray.Add(hold);
		
		}

		
		
		
			}


	/// <summary>
	/// OK clears errorwindow; if path still cannot be read, the next browser draw raises it again.
	/// </summary>
	public void DoWindowError (int windowID) {

			
		if (GUI.Button(new Rect(Screen.width*60/Screenwidthsize, UnityEngine.Screen.height*50/Screenheightsize, Screen.width*80/Screenwidthsize, UnityEngine.Screen.height*20/Screenheightsize), "OK")) 	
				    			{
				    			errorwindow=false;
						    			}	
		
	
	}
	
	/// <summary>
	/// Yes removes tempHolderFull as a file, or as a folder together with everything in it; both
	/// answers leave delete mode and hide the window.
	/// </summary>
	public void DeleteWindow (int windowID) {
			


			
				if (GUI.Button(new Rect(Screen.width*110/Screenwidthsize, UnityEngine.Screen.height*50/Screenheightsize, Screen.width*70/Screenwidthsize, UnityEngine.Screen.height*20/Screenheightsize), "Yes")) 	
				    			{
							    	    if(File.Exists(tempHolderFull))
							    	    File.Delete(tempHolderFull);           
							    	    if(Directory.Exists(tempHolderFull))
							    	    System.IO.Directory.Delete(tempHolderFull, true);							    	    
				    					toggleDelete=false;
				
				    // Shown only while doWindowdelete is true, so flipping it hides the window.
				    doWindowdelete=!doWindowdelete;
				    
				    
				    			}
				    			
				    			
				    			
				    			
				    			
				    			
				if (GUI.Button (new Rect (Screen.width*20/Screenwidthsize, UnityEngine.Screen.height*50/Screenheightsize, Screen.width*70/Screenwidthsize, UnityEngine.Screen.height*20/Screenheightsize), "No")) 	
				    			{
				    			toggleDelete=false;
				  	
				    			   doWindowdelete=!doWindowdelete;
				
				    			}
			
			
		
			
			
		
	}
	
	
	
}
