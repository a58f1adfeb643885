using System;
using UnityEngine;
using System.IO;
[System.Serializable]
public class GUITouchScrollJS : MonoBehaviour
{
    public GUISkin optionsSkin;
    public GUIStyle rowSelectedStyle;
    private int selected = -1;

    // Use TouchScroll for smooth scrolling

    public float scrollVelocity = 30;
    private int timeTouchPhaseEnded;

    // The previous delta has to be stored
    private float previousDelta = 0.0f;

    //The inertiaDuration is defined as the time to stop [second]
    private float inertiaDuration = 99.0f;
    public bool doWindowdelete;
    public bool errorwindow;
    public bool openwindow;

    public Texture2D folderimage;
    public Vector2 scrollPosition;
    //scroll speed adjustment
    public float frameVelocity;
    //how many rows in the list
    public int numRows = 0;
    //how big each row is in (x,y) pixels
    public Vector2 rowSize;
    //how much of the screen area is dedicated to the window, 10px border on each side
    public Vector2 windowMargin;
    //how much of the window area is dedicated to the list, 5px border on each side
    public Vector2 listMargin;
    //window itself, for scroll area calculation
    private Rect windowRect;

    //Debug...
    public GUIText gtext;
    public GUIText ptext;
    public GUIText stext;
    public GUIText truetext;

    public GUIText velocity;
    //dynamically calculated
    private float yVelocity = 0.0f;
    public float touchTime = 0.0f;
    //Touch object
    private Touch touch;
    public string tempHolder;
    public string tempHolderFull;
    public Texture aTexture;
    public bool newpath;
    public string path;
    public object previouspath;
    public string filename;
    public int stripIndex;
    public bool once = false;
    public int filecount = 0;
    public string filestring;
    public int foldercount = 0;
    public string[] folderstring;
    public UnityScript.Lang.Array errorArray = new UnityScript.Lang.Array();
    public int xpos;
    public int ypos;

    public bool toggleDelete = false;

    public void Start()
    {
      if(Application.platform == RuntimePlatform.Android){
          path =  "/mnt/sdcard/d3DSculptor/";
          if (!Directory.Exists(path))
            try { Directory.CreateDirectory(path); } catch (IOException) { } catch (UnauthorizedAccessException) { }

           if (!Directory.Exists(path)){
              path = Application.persistentDataPath + "/"+ "d3DSculptor" + "/";
              Directory.CreateDirectory(path);
           }
      }
      else{
          path = "/d3DSculptor/";
          if (!Directory.Exists(path))
            Directory.CreateDirectory(path);
      }

      // Cleared on every visit to this screen, so a scene loaded from here starts with this flag
      // at zero.
      PlayerPrefs.SetInt("NewScene", 0);

      // -1 keeps the screen from dimming while browsing and -2 hands the timeout back to the
      // device setting.
      if(PlayerPrefs.GetInt("Stayawake")>0)
         Screen.sleepTimeout=-1;
      else
         Screen.sleepTimeout=-2;


    }
    public void Update () {

      // Back goes up one folder until the path is the bare root, and only then leaves for the main
      // menu.
      if(path!="/")
      {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            // Drops the last path segment, e.g. "/d3DSculptor/models" becomes "/d3DSculptor", and
            // the path is rebuilt with a trailing "/".
            stripIndex = filename.LastIndexOf( Path.DirectorySeparatorChar );
            if( stripIndex >= 0 )
               filename = filename.Substring(0, stripIndex);
            path = filename+"/";
        }
      }
      else
      {
        if (Input.GetKeyDown(KeyCode.Escape))
            Application.LoadLevel("MainMenu");
      }

       if (Input.GetKeyDown(KeyCode.Menu))
         Application.LoadLevel("MainMenu");


      velocity.text = scrollVelocity.ToString();
      if (Input.GetKeyDown(KeyCode.W))
      {
        scrollVelocity = 30;
      }
      if (Input.GetKeyDown(KeyCode.R))
      {
        print("trying");
        scrollVelocity = scrollVelocity - 30;
      }
      if (Input.GetKeyDown(KeyCode.T))
      {
        print("trying");
        touchTime = Time.time;
      }


      // With no finger down (or with two or more), the last drag speed keeps scrolling and
      // SmoothDamp eases it toward zero each frame.
      if (Input.touchCount != 1) {
        //nothing touching the screen (or more than 1 touch), so reset stuff and update the scoll inertia
        selected = -1;

        // Once the velocity reaches exactly zero the list stops moving.
        if(scrollVelocity != 0)
        {
            scrollVelocity = Mathf.SmoothDamp(scrollVelocity, 0, ref yVelocity, Time.deltaTime*15);
            // Smoothdamp = Gradually changes a vlaue towards a desired goal over time.
            //(current value, target, current velocity, smooth time )
            scrollPosition.y += scrollVelocity;
        }

      }
      else {
        touch = Input.touches[0];
        // A new touch halts any inertia, so tapping a moving list stops it where it is.
        if (touch.phase == TouchPhase.Began) {
          //works out which list row the touch fell in to
          selected = TouchToRowIndex(touch.position);
          previousDelta = 0.0f;
          scrollVelocity = 0;
          touchTime = Time.time;
        } else if (touch.phase == TouchPhase.Canceled) {
          //reset row selected
          selected = -1;
          previousDelta = 0.0f;
        } else if (touch.phase == TouchPhase.Moved) {
          //reset row selected
          selected = -1;

          // The drag delta is added straight to the scroll offset, and the same delta becomes the
          // fling speed when the finger lifts.
          previousDelta = touch.deltaPosition.y;
          scrollPosition.y = scrollPosition.y + touch.deltaPosition.y;
          //apply scroll amount based on touch amount
          scrollVelocity = touch.deltaPosition.y;
        } else if (touch.phase == TouchPhase.Ended) {
          if(selected > -1) {
            //show what row was selected (Debug only, can be removed)
            Debug.Log("Player selected row " + selected);
          }
        }
      }

    }

    public void OnGUI () {
        //apply our custom skin
        GUI.skin = optionsSkin;

        // Font sizes track the shorter screen side, e.g. 480 px gives 480/24 = 20. They are only
        // reassigned when the size changes.
        if (GUI.skin.button.fontSize != Mathf.Min(Screen.width, Screen.height)/24)  {
       GUI.skin.button.fontSize = Mathf.Min(Screen.width, Screen.height)/24;
  GUI.skin.button.wordWrap=true;
GUI.skin.label.wordWrap=true;
GUI.skin.box.wordWrap=true;
GUI.skin.toggle.wordWrap=true;


       GUI.skin.textArea.fontSize = Mathf.Min(Screen.width, Screen.height)/24;
       GUI.skin.box.fontSize = Mathf.Min(Screen.width, Screen.height)/24;
       GUI.skin.window.fontSize = Mathf.Min(Screen.width, Screen.height)/24;
       GUI.skin.toggle.fontSize = Mathf.Min(Screen.width, Screen.height)/24;
       GUI.skin.label.fontSize = Mathf.Min(Screen.width, Screen.height)/24;

     }

        //position/size window to occupy entire screen
        windowRect = new Rect(0, 0, Screen.width, Screen.height);
        //the GUI window which also defines our scroll area
        GUI.Window(0, windowRect, DoDirWindow, "Import OBJ Model");

        // The dialogs are sized against a 484x322 reference screen, e.g. 200/484 of a 968 px wide
        // screen gives 400 px.
        if(doWindowdelete)
          GUI.Window(1, new Rect(Screen.width/3, Screen.height/4, (Screen.width*200)/484, (Screen.height*100)/322),  DeleteWindow, "Delete "+tempHolder+"?");
        if(errorwindow)
          GUI.Window(1, new Rect(Screen.width/3, Screen.height/4, (Screen.width*200)/484, (Screen.height*100)/322),  DoWindowError, "Access Denied");

       if(openwindow)
        GUI.Window(1, new Rect(Screen.width/3, Screen.height/4, (Screen.width*200)/484, (Screen.height*100)/322),  DoWindowOpen, "Load "+filestring+"?");

    }


    public void DoDirWindow(int windowID) {
        //apply our custom skin
        GUI.skin = optionsSkin;

        // Inside the folder window the fonts use 1/20 of the shorter side, e.g. 480 px gives 24.
        if (GUI.skin.button.fontSize != Mathf.Min(Screen.width, Screen.height)/20)  {
       GUI.skin.button.fontSize = Mathf.Min(Screen.width, Screen.height)/20;
  GUI.skin.button.wordWrap=true;
GUI.skin.label.wordWrap=true;
GUI.skin.box.wordWrap=true;
GUI.skin.toggle.wordWrap=true;

       GUI.skin.textArea.fontSize = Mathf.Min(Screen.width, Screen.height)/20;
       GUI.skin.box.fontSize = Mathf.Min(Screen.width, Screen.height)/20;
       GUI.skin.window.fontSize = Mathf.Min(Screen.width, Screen.height)/20;
       GUI.skin.toggle.fontSize = Mathf.Min(Screen.width, Screen.height)/20;
       GUI.skin.label.fontSize = Mathf.Min(Screen.width, Screen.height)/20;
     }


        //we have to figure out how many rows are in the list before we can figure out how wide the scroll area is
        numRows = 0;
        GUI.contentColor = Color.red;
        // xpos and ypos are given in 484x322 reference units and scaled to the real screen here.
        toggleDelete= GUI.Toggle(new Rect(Screen.width*xpos/484, Screen.height*ypos/322, Screen.width*90/484, Screen.height*0.2f), toggleDelete,"Delete");
        GUI.contentColor = Color.white;

      // The folder being shown is stored so other scenes can read it back.
      PlayerPrefs.SetString("DirPath", path);
        DirectoryInfo dir = new DirectoryInfo(path);
        // A folder that cannot be read shows the "Access Denied" dialog instead of its listing.
        DirectoryInfo[] info;
        try { info = dir.GetDirectories(); } catch (System.Exception) { errorwindow = true; return; }
        foreach (DirectoryInfo di in info)
            numRows++;

        DirectoryInfo c= new DirectoryInfo(path);
        FileInfo[] fileinfo = c.GetFiles();

        truetext.text = once.ToString();
        ptext.text = Application.persistentDataPath;

        foreach (FileInfo fi in fileinfo)
          if (fi.Extension == ".obj" || fi.Extension == ".OBJ")
            numRows++;
        // Two rows are added beyond the folders and .obj files, and the first of them holds the
        // parent-folder button.
        numRows=numRows+2;

        //how much area does the list take up
        Vector2 listSize = new Vector2(windowRect.width - 2 * listMargin.x, windowRect.height - 2 *listMargin.y);


        //where does the scroll view start and end
        Rect scrollArea = new Rect(listMargin.x, Screen.height*rowSize.y/322f,listSize.x,   listSize.y - Screen.height*rowSize.y/322f);
        // The content height is the row count times the scaled row height, so rowSize.y is in
        // 322-unit reference pixels.
        Rect scrollTotalSize = new Rect(0, 0, Screen.width*rowSize.x/484f, numRows * Screen.height*rowSize.y/322f);
        scrollPosition = GUI.BeginScrollView(scrollArea, scrollPosition, scrollTotalSize);

        //individual scrollable items, x,y start is relative, rowSize.x is "wide" and rowSize.y is how tall each row is
        Rect r = new Rect(0, 0,Screen.width*rowSize.x/484f, Screen.height*rowSize.y/322f);
        Rect folderImage = new Rect((Screen.width*300)/484, 0,Screen.width*rowSize.x/484f, Screen.height*rowSize.y/322f);


        // The top row always moves to the parent folder, using the same stripping rule as the Back
        // key.
        if(GUI.Button(r, folderimage)){


                  stripIndex = filename.LastIndexOf( Path.DirectorySeparatorChar );
                  if( stripIndex >= 0 )
                     filename = filename.Substring(0, stripIndex);
                  path = filename+"/";
          print(stripIndex);
                    print(path);
                  stext.text= stripIndex.ToString();
                  gtext.text =path;
        }

        // Every row advances both the icon and the button rect, so the icons stay level with their
        // buttons.
        folderImage.y += Screen.height*rowSize.y/322f;
        r.y += Screen.height*rowSize.y/322f;

        try {
            //for every directory

            foreach (DirectoryInfo di2 in info)
            {
              // On the first listing, the path is replaced by the parent of the first entry's full
              // name, so the relative start path becomes the full path the system reports.
              if(once==false)
              {
                filename = di2.FullName;
                stripIndex = filename.LastIndexOf( Path.DirectorySeparatorChar );
                filename = filename.Substring(0, stripIndex);
                path = filename+"/";
                once=true;
              }
                //only draw IFF the row is in the scroll view area or it will crash because of over-drawing
                if(r.yMax >= scrollPosition.y && r.yMin <= scrollPosition.y + scrollArea.height)
                {
                    string buttonText = di2.Name;

                    GUI.Label(folderImage, folderimage);
                    if (GUI.Button( r, buttonText))
                    {
                      dir = new DirectoryInfo(di2.FullName);
                      FullDirList(dir, "SearchOption.TopDirectoryOnly");
                        // With Delete on, a tap only records the target and opens the confirmation
                        // dialog. The path does not change.
                        if(toggleDelete)
                        {
                          tempHolder = di2.Name;
                          tempHolderFull = di2.FullName;
                          doWindowdelete = true;
                        }

                      // With Delete off, the tapped folder becomes the current one and is listed
                      // on the next GUI pass.
                      if(toggleDelete==false)
                      {
                        path = di2.FullName;
                      filename = di2.FullName;
                      }


                    }

                }
                folderImage.y += Screen.height*rowSize.y/322f;
                r.y += Screen.height*rowSize.y/322f;
            }


            foreach (FileInfo fi2 in fileinfo)
            {
                    // Only .obj and .OBJ count as models. Other extensions, and mixed case like
                    // ".Obj", are neither counted nor shown.
                    if (fi2.Extension == ".obj" || fi2.Extension == ".OBJ")
                    {
                      if(once==false)
                      {
                        filename = fi2.FullName;
                        stripIndex = filename.LastIndexOf( Path.DirectorySeparatorChar );
                        filename = filename.Substring(0, stripIndex);
                        path = filename+"/";
                        once=true;
                      }
                        //only draw IFF the row is in the scroll view area or it will crash because of over-drawing
                        if(r.yMax >= scrollPosition.y && r.yMin <= scrollPosition.y + scrollArea.height)
                        {
                            string buttonText = fi2.Name;

                            GUI.Label(folderImage, aTexture);
                            if (GUI.Button( r, buttonText))
                            {
                              if(toggleDelete)
                              {
                                tempHolder = fi2.Name;
                                tempHolderFull = fi2.FullName;
                                doWindowdelete = true;
                              }
                              if(toggleDelete==false)
                              {
                                filestring =fi2.Name;
                                gtext.text= buttonText;
                                // The full file path is stored for the load scene to read after
                                // "Yes" in the open dialog.
                                PlayerPrefs.SetString("GameObj", fi2.FullName);
                              openwindow = true;
                            }
                            }

                        }
                        folderImage.y += Screen.height*rowSize.y/322f;
                        r.y += Screen.height*rowSize.y/322f;
                    }
                }






        }
        catch (System.Exception)
        {
            // Any failure while listing shows the "Access Denied" dialog instead of the list.
            errorwindow =true;
            print("Directory {0}  \n could not be accessed!!!!");
            GUI.EndScrollView();
            return;
        }


        //end the scroll view that we began above.
        GUI.EndScrollView();
    }

    /// <summary>
    /// The target may be a file or a folder, so both checks run. A folder is deleted together with
    /// everything inside it.
    /// </summary>
    public void DeleteWindow(int windowID)
    {
      if (GUI.Button (new Rect ((Screen.width*110)/484,(Screen.height*50)/322 ,(Screen.width*70)/484,(Screen.height*20)/322),"Yes"))
      {
             if (System.IO.File.Exists(tempHolderFull) == true)
             {
                System.IO.File.Delete(tempHolderFull);
             }
             if (System.IO.Directory.Exists(tempHolderFull) == true)
             {
                System.IO.Directory.Delete(tempHolderFull, true);
             }
         // Closing the dialog also turns Delete off, so the next tap opens or loads again.
         toggleDelete=false;
         doWindowdelete = !doWindowdelete;
      }
      if (GUI.Button (new Rect ((Screen.width*20)/484,(Screen.height*50)/322 ,(Screen.width*70)/484,(Screen.height*20)/322),"No"))
      {
         toggleDelete=false;
         doWindowdelete = !doWindowdelete;
      }
    }

    public void DoWindowError(int windowID)
    {


      if (GUI.Button (new Rect ((Screen.width*60)/484,(Screen.height*50)/322 ,(Screen.width*80)/484,(Screen.height*20)/322),"OK"))
      {
        errorwindow = false;
      }

    }

    public void DoWindowOpen(int windowID)
    {
      // "Yes" leaves this screen and hands the model chosen in GameObj to the loading scene.
      if (GUI.Button (new Rect ((Screen.width*20)/484,(Screen.height*50)/322 ,(Screen.width*70)/484,(Screen.height*20)/322),"Yes"))
      {
        Application.LoadLevel("objexportdata");
      }
      if (GUI.Button (new Rect ((Screen.width*110)/484,(Screen.height*50)/322 ,(Screen.width*70)/484,(Screen.height*20)/322),"No"))
      {
        openwindow = false;
      }

    }



    //helper function to figure out which row the touch hit
    public int TouchToRowIndex(Vector2 touchPos) {
        // Touch y counts up from the bottom of the screen and GUI y counts down from the top, so
        // it is flipped before the scroll offset and margins are applied.
        float touchY= Screen.height - touchPos.y;
        touchY = touchY + scrollPosition.y;
        touchY= touchY - windowMargin.y;
        touchY = touchY - listMargin.y;
        // The row comes from unscaled rowSize.y, unlike the drawn rows, which are scaled to the
        // screen.
        int rowIndex = (int)(touchY/rowSize.y);
        // The index is capped at numRows but has no lower bound, so touches above the list can
        // give values below zero.
        rowIndex = Mathf.Min(rowIndex, numRows);
        return rowIndex;
    }

public void DoDirWindow2(int windowID) {
    //apply our custom skin
    GUI.skin = optionsSkin;

    if (GUI.skin.button.fontSize != Mathf.Min(Screen.width, Screen.height)/20)  {
   GUI.skin.button.fontSize = Mathf.Min(Screen.width, Screen.height)/20;
GUI.skin.button.wordWrap=true;
GUI.skin.label.wordWrap=true;
GUI.skin.box.wordWrap=true;
GUI.skin.toggle.wordWrap=true;

   GUI.skin.textArea.fontSize = Mathf.Min(Screen.width, Screen.height)/20;
   GUI.skin.box.fontSize = Mathf.Min(Screen.width, Screen.height)/20;
   GUI.skin.window.fontSize = Mathf.Min(Screen.width, Screen.height)/20;
   GUI.skin.toggle.fontSize = Mathf.Min(Screen.width, Screen.height)/20;
   GUI.skin.label.fontSize = Mathf.Min(Screen.width, Screen.height)/20;
 }


    //we have to figure out how many rows are in the list before we can figure out how wide the scroll area is
    numRows = 0;

  PlayerPrefs.SetString("DirPath", path);
    DirectoryInfo dir = new DirectoryInfo(path);
    DirectoryInfo[] info = dir.GetDirectories();
    foreach (DirectoryInfo di in info)
        numRows++;

    DirectoryInfo c= new DirectoryInfo(path);
    FileInfo[] fileinfo = c.GetFiles();

    truetext.text = once.ToString();
    ptext.text = Application.persistentDataPath;


  // The full listing runs only until once is set.
  if(once == false)
    FullDirList(dir, "*");
    once= true;

print("files"+filecount);
print("folder"+foldercount);
print("folderarray"+folderstring.Length);
print("filestring"+filestring.Length);

    }







    /// <summary>
    /// Only subfolder names are counted here. foldercount keeps adding across calls and is never
    /// reset in this class.
    /// </summary>
    public void FullDirList (DirectoryInfo dir, string searchPattern) {
        //list the files
        FileInfo[] fileInfo = dir.GetFiles(searchPattern);
        //list the subdirectories
        DirectoryInfo[] subDirInfo = dir.GetDirectories();
        string arraydir = null;
      try {
          foreach (DirectoryInfo di in subDirInfo){
            arraydir = di.Name;
              foldercount++;
          }
      }
      catch (System.Exception){errorwindow = true;

         // arraydir holds the last folder name reached before the failure, or null if none was
         // reached, and that is what goes into errorArray.
         print("Directory {0}  \n could not be accessed!!!!" + arraydir);
          errorArray.Add(arraydir);
         return;
      }
    }

 }
