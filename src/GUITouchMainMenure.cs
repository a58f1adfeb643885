using UnityEngine;
using System.IO;


[System.Serializable]
public class GUITouchMainMenure : MonoBehaviour
{

	 //This is the regualr scrollview so that you can scroll side to side in the game.
	   public Vector2 scrollPosition = Vector2.zero;
	   //This is for the selection in case nothing is selected.
	   int selected = -1;
	   //This is for the velocity of the scrolls, incase you had to come up with your own sliding motion,
	   //which you dont have to because UNITY has it built in.
	   public float scrollVelocity;
	   //This is for inertia.
	   int timeTouchPhaseEnded;
	   float previousDelta;
	   float inertiaDuration = 99;
	   //This is the visible part of the scroll bar
	   public Vector2 Windowmargin;
	   public Vector2 Windowsize;
	   //This is the unvisible part of the scrollbar
	   public Vector2 PWindowmargin;
	   public Vector2 PWindowsize;
	   public int test;
	   // This is for the velocity of the scroll.
	   float yVelocity;
	   
	   //Initiate Touchtime for touch input
	   public float touchTime;
	
	   Touch touch;
	
	public int MaxSize;
	
	public Texture2D MainMenu;
	
	public string path;
	
	public bool toggleSleep;
	public bool toggleAutoSave;
	
	public GUISkin MainMenuGuiSkin;
	
	public GameObject mesh1;

	public virtual void Awake ()
	{
		// A missing key reads as 0, so landscape is the default.
		if (PlayerPrefs.GetInt ("Orientation") > 0)
			Screen.orientation = ScreenOrientation.Portrait;
		else
			Screen.orientation = ScreenOrientation.LandscapeLeft;
	
	}

	
	public virtual void Start ()
	{
		if (Application.platform == RuntimePlatform.Android) {
			path = "/mnt/sdcard/d3DSculptor/";
			// The sample model is exported only when the folder is newly created, so it happens on
			// first run and not on later launches.
			if (!Directory.Exists (path)) {
				try {
				Directory.CreateDirectory (path);
				if(mesh1)exportobj(mesh1);
				} catch (IOException) { } catch (System.UnauthorizedAccessException) { }
			}
			
			// Reached only if the sdcard folder still does not exist after the first attempt. The
			// app then falls back to its own persistent data folder, and the sample is exported
			// there instead.
			if (!Directory.Exists (path)) {
				path = Application.persistentDataPath + "/" + "d3DSculptor" + "/";
				Directory.CreateDirectory (path);
				if(mesh1)exportobj(mesh1);
			}
		} else {
			path = "/d3DSculptor/";
			if (!Directory.Exists (path)) {
				Directory.CreateDirectory (path);
				if(mesh1)exportobj(mesh1);}
		}
		
		// The chosen folder is stored only if it actually exists, so other scenes never receive a
		// path that was never created.
		if (Directory.Exists (path)) {
			PlayerPrefs.SetString ("DirPath", path);
			PlayerPrefs.SetString ("Default", path);
		}
		
		// A missing key reads as 0, so a first run falls back to 512.
		if (PlayerPrefs.GetInt ("MaxTexSize") > 0)
			MaxSize = PlayerPrefs.GetInt ("MaxTexSize");
		else
			MaxSize = 512;
		
		if (PlayerPrefs.GetInt ("Stayawake") > 0)
			toggleSleep = true;
		else
			toggleSleep = false;
		
		// -1 and -2 are Unity's SleepTimeout.NeverSleep and SleepTimeout.SystemSetting.
		if (toggleSleep)
			Screen.sleepTimeout = -1;
		else
			Screen.sleepTimeout = -2;
		
		if (PlayerPrefs.GetInt ("AutoSave") > 0)
			toggleAutoSave = true;
		else
			toggleAutoSave = false;
	}

	
	public virtual void OnGUI ()
	{
		GUI.skin = MainMenuGuiSkin;
		PWindowsize.y = Screen.height;
		PWindowsize.x = Screen.width;
		Windowsize.y = Screen.height;
		// The content is a fixed 1800 units wide, while the viewport is only the screen. The
		// settings controls sit at x 640 and beyond, outside the first screen.
		Windowsize.x = 1800;
		// The view rectangle is refreshed from the screen size every frame, so a rotation resizes
		// it.
		scrollPosition = GUI.BeginScrollView (new Rect (PWindowmargin.x, PWindowmargin.y, PWindowsize.x, PWindowsize.y),
			scrollPosition, new Rect (Windowmargin.x, Windowmargin.y, Windowsize.x, Windowsize.y));
		
		GUI.Label(new Rect(25,25,Screen.width,Screen.height/3),MainMenu);
		if (GUI.Button (new Rect (125, Screen.height/3+25+20, Screen.width / 2, Screen.height/6), "New")) {
			Application.LoadLevel ("sidescrollselect");
		}
		if (GUI.Button (new Rect (125, Screen.height/3+25+20+Screen.height/6, Screen.width / 2, Screen.height/6), "Load")) {
			PlayerPrefs.SetInt ("NewScene", 0);
			Application.LoadLevel ("objexport");
		}
		
		if (GUI.Button (new Rect (125, Screen.height/3+25+20+((Screen.height / 6)*2), Screen.width / 2, Screen.height/6), "Settings")) {
			// Scrolling to x 500 brings the settings column, which starts at 640, into view. Back
			// returns the view to 0.
			scrollPosition.x = 500;
		}
		
		GUI.Label (new Rect (640, 30, 100, 20), "Max Texture Size");
		GUI.Box (new Rect (640, 50, 50, 20), MaxSize.ToString ());
		if (GUI.Button (new Rect (700, 50, 50, 20), "SUB")) {
			// Halving is allowed only from 8 upward, so the size bottoms out at 4 (8 becomes 4,
			// and 4 stays 4). Starting from 512, one press gives 256.
			if (MaxSize >= 8)
				MaxSize /= 2;
			PlayerPrefs.SetInt ("MaxTexSize", MaxSize);
		}
		if (GUI.Button (new Rect (760, 50, 50, 20), "ADD")) {
			MaxSize *= 2;
			PlayerPrefs.SetInt ("MaxTexSize", MaxSize);
		}
		toggleSleep = GUI.Toggle (new Rect (640, 90, 100, 20), toggleSleep, "STAY AWAKE");
		if (toggleSleep) {
			PlayerPrefs.SetInt ("Stayawake", 1);
			Screen.sleepTimeout = -1;
		} else {
			PlayerPrefs.SetInt ("Stayawake", 0);
			Screen.sleepTimeout = -2;
		}
		
		toggleAutoSave = GUI.Toggle (new Rect (640, 115, 150, 20), toggleAutoSave, "Texture AutoSave");
		if (toggleAutoSave)
			PlayerPrefs.SetInt ("AutoSave", 1);
		else
			PlayerPrefs.SetInt ("AutoSave", 0);
		
		GUI.Button(new Rect(960,0,300,Screen.height),"Bottom-right");
		
		// This runs on every OnGUI call, not only when the value changes, so the saved size always
		// mirrors the on-screen value.
		PlayerPrefs.SetInt ("MaxTexSize", MaxSize);
		if (GUI.Button (new Rect (640, 280, 80, 20), "Back")) {
			scrollPosition.x = 0;
		}
		if (GUI.Button (new Rect (760, 150, 80, 20), "Default")) {
			MaxSize = 512;
			PlayerPrefs.SetInt ("MaxTexSize", MaxSize);
			toggleSleep = false;
			PlayerPrefs.SetInt ("Stayawake", 0);
			Screen.sleepTimeout = -2;
			toggleAutoSave = false;
			PlayerPrefs.SetInt ("AutoSave", 0);
		}
		
		GUI.EndScrollView ();
	}
	
	public virtual void Update ()
	{	//checks if escape button is pressed
		if (Input.GetKeyDown (KeyCode.Escape))
			//exit the application
			Application.Quit ();
		if (Input.GetKeyDown (KeyCode.Menu))
			//exit the application
			Application.Quit ();		
		
		//debug for testing windows keys
		if (Input.GetKeyDown (KeyCode.W))
			//add velocity
			scrollVelocity = 30;
		if (Input.GetKeyDown (KeyCode.R)) {
			print ("trying");
			scrollVelocity = scrollVelocity - 30;
		}
		if (Input.GetKeyDown (KeyCode.T)) {
			print ("trying");
			touchTime = Time.time;
		}
		
		//check for touch
		if (Input.touchCount != 1) {
			//set selected to -1 because no touches are detected
			selected = -1;
			//if the scroll is slowing down but is not finished
			if (scrollVelocity != 0) {
				//slowly subtract the velocity based on an equation from the object
				scrollVelocity = Mathf.SmoothDamp (scrollVelocity, 0, ref yVelocity, Time.deltaTime * 15);
				//move the scroll view by the velocity
				scrollPosition.x += scrollVelocity;
			
			}
			//if there is a touch for each frame there is a touch
		} else {
			//get the touch
			touch = Input.touches [0];
			
			//if the touch is on began state
			if (touch.phase == TouchPhase.Began) {
				//initialize the tail position
				previousDelta = 0;
				
				//stop the velocity
				scrollVelocity = 0;
				
				// Records when this touch began. A new touch also zeroes the velocity, so a tap
				// stops any ongoing inertia.
				touchTime = Time.time;
				// if the touch is cancelled
			} else if (touch.phase == TouchPhase.Canceled) {
				selected = -1;
				// initialize the tail position
				previousDelta = 0;
				// if the touch is moving
			} else if (touch.phase == TouchPhase.Moved) {
				// set selected to -1 because your not clicking
				selected = -1;
				//set the tail position
				previousDelta = touch.deltaPosition.x;
				//move the scroll view down
				scrollPosition.x += -touch.deltaPosition.x;
				//cause the effect of having multiple frame touch downs and the momentum of touch moves
				scrollVelocity = -touch.deltaPosition.x;
				
				//when you click on something,
			} else if (touch.phase == TouchPhase.Ended) {
				if (selected > -1) {
					//just to debug
					Debug.Log ("Player selected row " + selected);
				}
			}
		}
	}
	
	public virtual void exportobj (GameObject meshname)
	{
		var recordpath = path + "/" + "Thor" + "/";
		Directory.CreateDirectory (recordpath);
		EditorObjExporter2.ExportWholeSelectionToSingle (meshname, recordpath + "Thor");
		for(int i=0; i<mesh1.transform.childCount; i++ )
		{
			print("child"+mesh1.transform.childCount);
			// One child without a texture stops the whole loop, so later children are not written
			// either.
			if (!mesh1.transform.GetChild (i).gameObject.renderer.material.mainTexture)
				return;
			Texture2D t = (Texture2D)mesh1.transform.GetChild (i).gameObject.renderer.material.mainTexture;
			string tname = mesh1.transform.GetChild (i).gameObject.name;
			string mname = mesh1.transform.GetChild (i).gameObject.renderer.material.mainTexture.name;
			mname = mname.Replace ("(Clone)", string.Empty);
			tname = tname.Replace ("(Clone)", string.Empty);
			int width = t.width;
			int height = t.height;
			// The copy is made as RGB24, so any alpha is dropped from the saved PNG. GetPixels
			// needs the source texture to be readable.
			Texture2D tre = new Texture2D (width, height, TextureFormat.RGB24, false);
			Color[] orig = t.GetPixels (0, 0, width, height);
			tre.SetPixels (0, 0, width, height, orig, 0);
			tre.Apply ();
			byte[] pl = tre.EncodeToPNG ();
			// File names join the child name, the texture name and the child index. For example, a
			// child "Body(Clone)" using texture "skin" at index 0 gives "Body-skin0.png".
			File.WriteAllBytes (recordpath+tname+"-"+mname+i+".png", pl);}
	}
}
