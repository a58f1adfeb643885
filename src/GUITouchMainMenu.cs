/*
 * Runs a three-page main menu on one horizontal GUI scroll view: the main page at x 0, settings
 * one screen width to the right and help two screen widths to the right. Start resolves the data
 * folder and loads saved settings from PlayerPrefs. OnGUI draws every page each frame and writes
 * the settings back. Update moves between pages by horizontal touch drags with decaying inertia,
 * so OnGUI and Update share scrollPosition. exportobj writes a mesh and its textures into the data
 * folder, and DeleteWindow is drawn only while doWindowdelete is set.
 */
using System;
using System.IO;
using UnityEngine;

[System.Serializable]
public class GUITouchMainMenu : MonoBehaviour
{
    public Vector2 scrollPosition = Vector2.zero;
    private int selected = -1;
    /// <summary>
    /// Horizontal pixels added to scrollPosition.x per frame after a drag ends, eased toward zero
    /// by SmoothDamp in Update.
    /// </summary>
    public float scrollVelocity = 0.0f;
    private int timeTouchPhaseEnded;
    private float previousDelta = 0.0f;
    private float inertiaDuration = 99.0f;
 
    public Vector2 Windowmargin;
    public Vector2 Windowsize; 

    public Vector2 PWindowmargin;
    public Vector2 PWindowsize;

    public int test;

    public bool doWindowdelete = false;

    /// <summary>
    /// SmoothDamp's running velocity, kept between frames so the inertia easing stays continuous.
    /// </summary>
    private float yVelocity = 0.0f;
    public float touchTime;
	private Touch touch;
	
	public int MaxSize;
    public Texture2D MainMenu;

    public string path;
    public bool toggleSleep;
    public bool toggleAutoSave;

    public GUISkin MainMenuGuiSkin;

    public GameObject mesh1;
    public Texture2D[] xtratextures;

    public Texture2D newicon;
    public Texture2D loadicon;
    public Texture2D helpicon;
    public Texture2D settingicon;
    public Texture2D conticon;
    /// <summary>
    /// Reference screen height for the proportional layouts: a value v becomes
    /// Screen.height*v/Screenheightsize in integer arithmetic, so 175 on a 644-pixel screen gives
    /// 350.
    /// </summary>
    public int Screenheightsize=322;
    /// <summary>
    /// Reference screen width used the same way: 125 on a 968-pixel-wide screen gives 250.
    /// </summary>
    public int Screenwidthsize=484;
    public bool ScreenOrientation1;

	public virtual void Start()
	{
        if (Application.platform == RuntimePlatform.Android)
        {
            // On Android the external card folder is preferred, and the app's persistent data
            // folder is the fallback when that folder is absent.
            path = "/mnt/sdcard" + "/d3DSculptor/";

            if (!Directory.Exists(path))
                path = Application.persistentDataPath + "/" + "d3DSculptor" + "/";
            
        }
        else
        {

            path = "/d3DSculptor/";
        }
        // The folder is stored in both keys only when it already exists, so earlier stored values
        // stay as they were otherwise.
        if(Directory.Exists(path))
			{
			PlayerPrefs.SetString("DirPath", path);

					PlayerPrefs.SetString("Default", path);
			}

            // A missing key reads as 0, so first runs start at 512.
            if (PlayerPrefs.GetInt("MaxTexSize") > 0)
                MaxSize = PlayerPrefs.GetInt("MaxTexSize");
            else
                MaxSize = 512;

            if (PlayerPrefs.GetInt("Stayawake") > 0)
                toggleSleep = true;
            else
                toggleSleep = false;

            // In Unity, -1 keeps the screen on and -2 uses the device's own sleep setting.
            if(toggleSleep)            
                Screen.sleepTimeout = -1;
            else
                Screen.sleepTimeout = -2;

            if(PlayerPrefs.GetInt("AutoSave") > 0)
                toggleAutoSave = true;
            else
                toggleAutoSave= false;

            // Orientation 1 means portrait and anything else means landscape, the same encoding
            // OnGUI writes.
            if (PlayerPrefs.GetInt("Orientation") > 0)
                {
                    Screen.orientation = ScreenOrientation.Portrait;
                    ScreenOrientation1=true;
                }
                else
                 {  
                 Screen.orientation = ScreenOrientation.Landscape; 
                    ScreenOrientation1=false;
                }
        
        EtceteraAndroid.askForReview(5, 0, 1, "Please rate the app!", "Thank you!", false );
	}
	   
	
	public virtual void OnGUI()
    {
        GUI.skin = MainMenuGuiSkin;
        // The font size is the smaller screen side divided by 24, so a 1280x720 screen gives 30.
        // It is reapplied only when the size changes, for example after a rotation.
        if (GUI.skin.button.fontSize != (Screen.width < Screen.height?Screen.width/24:Screen.height/24))
        {
            GUI.skin.button.fontSize = Screen.width < Screen.height?Screen.width/24:Screen.height/24;
            GUI.skin.button.wordWrap = true;
            GUI.skin.label.wordWrap = true;
            GUI.skin.box.wordWrap = true;
            GUI.skin.toggle.wordWrap = true;

            GUI.skin.textArea.fontSize = Screen.width < Screen.height?Screen.width/24:Screen.height/24;
            GUI.skin.box.fontSize=Screen.width < Screen.height?Screen.width/24:Screen.height/24;
            GUI.skin.window.fontSize = Screen.width < Screen.height?Screen.width/24:Screen.height/24;
            GUI.skin.toggle.fontSize = Screen.width < Screen.height?Screen.width/24:Screen.height/24;
            GUI.skin.label.fontSize = Screen.width < Screen.height?Screen.width/24:Screen.height/24;
        }  
        PWindowsize.y = Screen.height;
        PWindowsize.x = Screen.width;
        Windowsize.y = Screen.height;
        // The scroll content is wide enough to hold all three pages; at 968 pixels wide it is
        // 968*1800/484 = 3600 pixels.
        Windowsize.x = Screen.width*1800/Screenwidthsize;

        scrollPosition = GUI.BeginScrollView(new Rect(PWindowmargin.x, PWindowmargin.y, PWindowsize.x, PWindowsize.y), scrollPosition, new Rect(Windowmargin.x, Windowmargin.y, Windowsize.x, Windowsize.y)); 
        // The confirmation window is drawn inside the scroll view before the page controls, and it
        // stays up until DeleteWindow clears the flag.
        if (doWindowdelete)
        GUI.Window(0,new Rect(Screen.width/3,Screen.height/4,Screen.width*200/Screenwidthsize,Screen.height*100/Screenheightsize),DeleteWindow,"Are you sure?");


         //logo
        GUI.Label(new Rect(0, Screen.height * 0.1f, Screen.width, Screen.height / 3), MainMenu);

        if (GUI.Button(new Rect(Screen.width*125/Screenwidthsize, Screen.height*175/Screenheightsize, Screen.width / 2, Screen.height*20/Screenheightsize), newicon))
            Application.LoadLevel("sidescrollselect");

        string exportPath;
        if (Application.platform == RuntimePlatform.Android)
                exportPath = Application.persistentDataPath + "/";
            else
                exportPath = Application.dataPath + "/";


            exportPath = exportPath + "cached" + "/";
        // The && short-circuits, so the Continue button is only drawn, and can only be clicked,
        // while the cache file exists.
        if (File.Exists(exportPath + "cache.dxmd") && GUI.Button(new Rect(Screen.width*125/Screenwidthsize, Screen.height*140/Screenheightsize, Screen.width / 2, Screen.height*20/Screenheightsize), conticon))
        {
            PlayerPrefs.SetInt("NewScene",0);
                PlayerPrefs.SetString("GameObj", exportPath + "cache.dxmd");
                Application.LoadLevel("objexportdata");
        }
        if (GUI.Button(new Rect(Screen.width*125/Screenwidthsize, Screen.height*215/Screenheightsize, Screen.width / 2, Screen.height*20/Screenheightsize), loadicon))
        {
    		PlayerPrefs.SetInt("NewScene",0);

                // The presence of a Thor folder under the data path decides between the loader
                // scene and the first-run scene.
                if (Directory.Exists(path + "/" + "Thor" + "/"))
                    Application.LoadLevel("objexport");

                if (!Directory.Exists(path + "/" + "Thor" + "/"))
                    Application.LoadLevel("FirstTime");
        }

        // Settings and Help jump straight to their page offsets. Update's touch scrolling moves
        // the same scrollPosition afterwards.
        if (GUI.Button(new Rect(Screen.width*125/Screenwidthsize, Screen.height*255/Screenheightsize, Screen.width / 2, Screen.height*20/Screenheightsize), settingicon))
            scrollPosition.x = Screen.width * 1;
        if (GUI.Button(new Rect(Screen.width*125/Screenwidthsize, Screen.height*290/Screenheightsize, Screen.width / 2, Screen.height*20/Screenheightsize), helpicon))            
            scrollPosition.x = Screen.width * 2;


        //settings


        GUI.Label(new Rect(Screen.width * 1 + Screen.width * 0.1f, Screen.height * 0.05f, Screen.width, Screen.height * 0.1f), "Max Texture Size");
        GUI.Box(new Rect(Screen.width * 1 + Screen.width * 0.1f, Screen.height * 0.2f, Screen.width * 0.3f, Screen.height * 0.1f), MaxSize.ToString());
        if (GUI.Button(new Rect(Screen.width * 1 + Screen.width * 0.4f, Screen.height * 0.2f, Screen.width * 0.2f, Screen.height * 0.1f), "SUB"))
        {
            // Halving is integer division and stops below 8: 8 becomes 4, and 4 stays 4.
            if (MaxSize >= 8)
                MaxSize = MaxSize / 2;
            PlayerPrefs.SetInt("MaxTexSize", MaxSize);
        }

        if (GUI.Button(new Rect(Screen.width * 1 + Screen.width * 0.6f, Screen.height * 0.2f, Screen.width * 0.2f, Screen.height * 0.1f), "ADD"))
        {            
                MaxSize = MaxSize * 2;
            PlayerPrefs.SetInt("MaxTexSize", MaxSize);


        }
        // Toggle states are written to PlayerPrefs every frame, not only when they change.
        toggleSleep = GUI.Toggle(new Rect(Screen.width * 1 + Screen.width * 0.1f, Screen.height * 0.4f, Screen.width * 0.3f, Screen.height * 0.1f), toggleSleep, "STAY AWAKE");
        if (toggleSleep)
        {
            PlayerPrefs.SetInt("Stayawake", 1);
            Screen.sleepTimeout = -1;
        }
        else
        {
            PlayerPrefs.SetInt("Stayawake", 0);
            Screen.sleepTimeout = -2;
        }

        toggleAutoSave = GUI.Toggle(new Rect(Screen.width * 1 + Screen.width * 0.1f, Screen.height * 0.5f, Screen.width * 0.3f, Screen.height * 0.1f), toggleAutoSave, "Texture AutoSave");
        if (toggleAutoSave)
            PlayerPrefs.SetInt("AutoSave", 1);
        else
            PlayerPrefs.SetInt("AutoSave", 0);

        // The button only flips the flag. The block below applies the orientation and saves it on
        // each frame.
        if (GUI.Button(new Rect(Screen.width * 1 + Screen.width * 0.1f, Screen.height * 0.6f, Screen.width * 0.3f, Screen.height * 0.1f), "Orientation"))
        {
            ScreenOrientation1 = !ScreenOrientation1;
        }
        if (!ScreenOrientation1)
            GUI.Box(new Rect(Screen.width * 1 + Screen.width * 0.1f, Screen.height * 0.7f, Screen.width * 0.3f, Screen.height * 0.1f), "Landscape");
        else
            GUI.Box(new Rect(Screen.width * 1 + Screen.width * 0.1f, Screen.height * 0.7f, Screen.width * 0.3f, Screen.height * 0.1f), "Portrait");
        if (ScreenOrientation1)
            {
                // The key is written only when it differs, although Screen.orientation is set
                // again on every frame.
                if (PlayerPrefs.GetInt("Orientation") != 1)
                    PlayerPrefs.SetInt("Orientation", 1);
                Screen.orientation = ScreenOrientation.Portrait;
            }
            else
            {
                if (PlayerPrefs.GetInt("Orientation") != 0)
                    PlayerPrefs.SetInt("Orientation", 0);
                Screen.orientation = ScreenOrientation.Landscape;
            }



        // The help page sits at twice the screen width, inside the scroll content.
        GUI.Box(new Rect(Screen.width * 2 + Screen.width * 0.2f, 0, Screen.width, Screen.height * 0.2f), "Minimum Requirements\n1GHz Processor\n1GB DDR3 RAM");
        if (GUI.Button(new Rect(Screen.width * 2 + Screen.width * 0.2f, Screen.height * 0.2f, Screen.width, Screen.height * 0.1f), "Video Tutorials"))
            Application.OpenURL("http://www.youtube.com/playlist?list=PLAYLIST_ID");

        // MaxTexSize is rewritten every frame from the field. After DeleteWindow clears all prefs,
        // the in-memory settings are therefore stored again on the next frame.
        PlayerPrefs.SetInt("MaxTexSize", MaxSize);
        if (GUI.Button(new Rect(Screen.width * 1 + Screen.width * 0.1f, Screen.height * 0.9f, Screen.width * 0.2f, Screen.height * 0.1f), "Back"))
        {
            scrollPosition.x = 0;
         
        }

        if (GUI.Button(new Rect(Screen.width * 1 + Screen.width * 0.5f, Screen.height * 0.6f, Screen.width * 0.2f, Screen.height * 0.1f), "Default"))
        {
            // Resets the fields and their keys to the same values Start uses when no prefs exist,
            // and also stores hScreenSlide.
            MaxSize = 512;
            PlayerPrefs.SetInt("MaxTexSize", MaxSize);

            toggleSleep = false;
            PlayerPrefs.SetInt("Stayawake", 0);
            Screen.sleepTimeout = -2;

            toggleAutoSave = false;
            PlayerPrefs.SetInt("AutoSave", 0);

            PlayerPrefs.SetFloat("hScreenSlide", 1);
            ScreenOrientation1=false;
            PlayerPrefs.SetInt("Orientation", 0);
        }
        if (GUI.Button(new Rect(Screen.width * 1 + Screen.width * 0.4f, Screen.height * 0.8f, Screen.width * 0.2f, Screen.height * 0.1f), "Clear Cache"))
            doWindowdelete=true;
		
        // Must pair with the BeginScrollView call above, or Unity's GUI layout stack becomes
        // unbalanced.
        GUI.EndScrollView();
    }
	
	
	public virtual void Update()
    {
        // Both the Escape key and the Menu key quit the application.
        if (Input.GetKeyDown(KeyCode.Escape))
            Application.Quit();
        if (Input.GetKeyDown(KeyCode.Menu))
            Application.Quit();

        // W, R and T change velocity or time from the keyboard, which lets the scroll behaviour
        // run without touch input.
        if (Input.GetKeyDown(KeyCode.W))
            scrollVelocity = 30.0f;
 

        if (Input.GetKeyDown(KeyCode.R))
        {
            print("trying");
            scrollVelocity -= 30.0f;
        }
        if (Input.GetKeyDown(KeyCode.T))
        {
            print("trying");
            touchTime = Time.time;
        }

        // With zero or several fingers down, the inertia branch runs: velocity eases to 0 over
        // roughly 15 frames' worth of time and is added to the scroll offset each frame.
        if (Input.touchCount != 1)
        {
            selected = -1;
            
            if (scrollVelocity != 0.0f)
            {
                scrollVelocity = Mathf.SmoothDamp(scrollVelocity, 0, ref yVelocity, Time.deltaTime * 15);
                
                scrollPosition.x = scrollPosition.x + scrollVelocity;

            }
               
        }
        else
        {
			// Only the first touch is read. A drag of +12 pixels to the right scrolls the content
			// 12 pixels left and leaves velocity at -12, which carries on as inertia after
			// release.
			touch = Input.touches[0];
            // A new touch clears any inertia still running from the previous drag.
            if (touch.phase == TouchPhase.Began)
            {
                previousDelta = 0;
                scrollVelocity = 0;
                touchTime=Time.time;
            }
            else if (touch.phase == TouchPhase.Canceled)
            {
                selected = -1;
                previousDelta = 0;
                
            }
            else if (touch.phase == TouchPhase.Moved)
            {
                selected = -1;    
                
                previousDelta = touch.deltaPosition.x;
                scrollPosition.x +=  -touch.deltaPosition.x;
                
                scrollVelocity = -touch.deltaPosition.x;
                
            }
             else if (touch.phase == TouchPhase.Ended && selected > -1)
            {
                Debug.Log("Player selected row " + selected);
            }
        }
    }

    /// <summary>
    /// Writes the mesh to Thor/Thor under the data path. Textures found on the children of mesh1 go
    /// to the Thor folder, and the extra textures go to the Textures folder.
    /// </summary>
    public virtual void exportobj(GameObject meshname)
    {
        string exportPath = path + "/" + "Thor" + "/";
        string textureexport = path + "/" + "Textures" + "/";
        // CreateDirectory does nothing when the folder already exists, so repeated exports reuse
        // the same folders.
        System.IO.Directory.CreateDirectory(exportPath);
        System.IO.Directory.CreateDirectory(textureexport);
        
        EditorObjExporter2.ExportWholeSelectionToSingle(meshname, exportPath + "Thor");
        
        
        
        for (int i = 0; i < mesh1.transform.childCount; i++)            //renders mesh textures
        {
            print("child" + mesh1.transform.childCount);
            // A child without a main texture writes no PNG; later children and the extra textures
            // still do.
            if (mesh1.transform.GetChild(i).gameObject.renderer.material.mainTexture == null)
                continue;
            // The cast and the GetPixels call need a Texture2D whose pixels are readable on the
            // CPU.
            Texture2D texture2 = (Texture2D)mesh1.transform.GetChild(i).gameObject.renderer.material.mainTexture;
            string name = (mesh1.transform.GetChild(i).gameObject).name;
            string texture3 = mesh1.transform.GetChild(i).gameObject.renderer.material.mainTexture.name;
            // "(Clone)" is stripped so that instantiated materials save under their asset names,
            // and exports of the same texture overwrite one another.
            texture3 = texture3.Replace("(Clone)", string.Empty);
            name = name.Replace("(Clone)", string.Empty);
            int widthx = texture2.width;
            int heighty = texture2.height;
            // Copying into an RGB24 texture drops the alpha channel before PNG encoding.
            Texture2D exportTexture = new Texture2D(widthx, heighty, TextureFormat.RGB24, false);
            Color[] pixelse = texture2.GetPixels(0,0, texture2.width, texture2.height);
            exportTexture.SetPixels(0, 0, texture2.width, texture2.height, pixelse, 0);
            exportTexture.Apply();
            byte[] bytes = exportTexture.EncodeToPNG();
            System.IO.File.WriteAllBytes(exportPath + texture3 + ".png", bytes );

        }
        // Each extra texture is written under its own name, so duplicate names overwrite earlier
        // files.
        for (int i = 0; i < xtratextures.Length; i++)           //renders additional textures
        {
                Texture2D texture22 = xtratextures[i];
                string texture32 = (xtratextures[i]).name;
                int widthx2 = texture22.width;

                int heighty2 = texture22.height;
                Texture2D exportTexture2 = new Texture2D(widthx2, heighty2, TextureFormat.RGB24, false);
                Color[] pixelse2 = texture22.GetPixels(0,0, texture22.width, texture22.height);
                exportTexture2.SetPixels(0, 0, texture22.width, texture22.height, pixelse2, 0);
                exportTexture2.Apply();
                byte[] bytes2 = exportTexture2.EncodeToPNG();
                System.IO.File.WriteAllBytes(textureexport + texture32 + ".png", bytes2);
        }
       
    }
    
	/// <summary>
	/// Draws the confirmation dialog's contents. Either button flips doWindowdelete back to false,
	/// and that closes the window on the next OnGUI pass.
	/// </summary>
	public virtual void DeleteWindow( int windowID )
	{
	   string exportPath;
        if (Application.platform == RuntimePlatform.Android)
            exportPath = Application.persistentDataPath + "/";
        else
            exportPath = Application.dataPath + "/";


        // Uses the same cache folder that the Continue button in OnGUI checks.
        exportPath = exportPath + "cached" + "/";
        
        if(GUI.Button(new Rect(Screen.width*110/Screenwidthsize,Screen.height*50/Screenheightsize,Screen.width*70/Screenwidthsize,Screen.height*20/Screenheightsize),"Yes"))
        {
            // The recursive delete removes cache.dxmd, so the Continue button disappears on the
            // next frame.
            if (Directory.Exists(exportPath))
                Directory.Delete(exportPath,true);
	        
	        // Clears every stored key, including DirPath and Default. OnGUI writes MaxTexSize,
	        // Stayawake, AutoSave and, when needed, Orientation back from the current fields.
	        PlayerPrefs.DeleteAll();
	        doWindowdelete=!doWindowdelete;
        }
		if(GUI.Button(new Rect(Screen.width*20/Screenwidthsize,Screen.height*50/Screenheightsize,Screen.width*70/Screenwidthsize,Screen.height*20/Screenheightsize),"No"))
        {
             doWindowdelete=!doWindowdelete;
        }
	}

}
