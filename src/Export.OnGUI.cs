/*
 * Draws the editor's immediate-mode interface on every GUI pass and handles OBJ import, OBJ export
 * and a cached export. OnGUI reads the horizontal page offset scrollPosition2 to pick one active
 * mode flag and opens that mode's side window. It then layers pop-up dialogs, each driven by a
 * boolean flag that buttons and window callbacks set. It also tells the PaintVertices component
 * whether to ignore raycasts while the pointer is over menu areas. exportobj writes mesh1 as an
 * OBJ plus PNGs of its children's textures into a folder named from PlayerPrefs, and importobj
 * builds a new object from the stored OBJ path or raises doWindow0 when none is stored.
 */
using UnityEngine;
using System.IO;

public partial class Export : MonoBehaviour
{


  
    /// <summary>
    /// Runs once per GUI event. Fixed rectangles are computed first and reused by the mode windows,
    /// then mode selection, windows, corner buttons and the dropdown are drawn in that order. Later
    /// GUI.Window calls draw over earlier ones with the same skin state.
    /// </summary>
    public virtual void OnGUI()
    {
        // With the menu hidden nothing below runs, so the raycast flag, the mode flags and the ads
        // keep whatever state they last had.
        if (!Showmenu) return;
        GUI.skin = MainSkin;

        // Text sizes follow the shorter screen side times hSliderScreenSize. For a 1080-pixel
        // shorter side and a scale of 1, buttons and the other controls get 1080/28, truncated to
        // 38, and the loading text gets 1080/24 = 45.
        if (GUI.skin.button.fontSize != Mathf.Min(Screen.width, Screen.height) * hSliderScreenSize / 24)
        {
            GUI.skin.button.fontSize = (int)(Mathf.Min(Screen.width, Screen.height) * hSliderScreenSize / 28);
            GUI.skin.button.wordWrap = true;
            GUI.skin.label.wordWrap = true;
            GUI.skin.box.wordWrap = true;
            GUI.skin.toggle.wordWrap = true;
            loadingText.guiText.fontSize = Mathf.Min(Screen.width, Screen.height) / 24;
            GUI.skin.textArea.fontSize = (int)(Mathf.Min(Screen.width, Screen.height) * hSliderScreenSize / 28);
            GUI.skin.box.fontSize = (int)(Mathf.Min(Screen.width, Screen.height) * hSliderScreenSize / 28);
            GUI.skin.window.fontSize = (int)(Mathf.Min(Screen.width, Screen.height) * hSliderScreenSize / 28);
            GUI.skin.toggle.fontSize = (int)(Mathf.Min(Screen.width, Screen.height) * hSliderScreenSize / 28);
            GUI.skin.label.fontSize = (int)(Mathf.Min(Screen.width, Screen.height) * hSliderScreenSize / 28);
        }

        // r is the main file window, r1 the right-hand mode panel starting at 80% of the width, r2
        // the texture pop-up, r3 the left quarter of the screen and r4 the bottom fifth. r1 takes
        // its height from PopMenuWindow.y as it stands now, so a height assigned further down
        // reaches r1 only on the next OnGUI pass.
        Rect r = new Rect(0, Screen.height * 0.03f, Screen.width , Screen.height * windowmenu / Screenheightsize);
        Rect r1 = new Rect(Screen.width * 0.8f, 0, PopMenuWindow.x, PopMenuWindow.y);
        Rect r2 = new Rect(Screen.width * 0.2f, Screen.height * 0.6f, PopSettingsWindowSmall.x, PopSettingsWindowSmall.y * 1.2f);
        Rect r3 = new Rect(0, 0, Screen.width * 0.25f, Screen.height);
        Rect r4 = new Rect(0, Screen.height * 0.8f, Screen.width, Screen.height * 0.2f);
       
        // Painting ignores raycasts while the file window is open or the pointer is inside r1 or
        // r4. The left quarter r3 blocks painting only while polyon is false. In every other case
        // painting is re-enabled.
        if (doWindowFile) (gameObject.GetComponent(typeof(PaintVertices)) as PaintVertices).ignoringRaycast = true;
        else if (r1.Contains(Input.mousePosition))  (gameObject.GetComponent(typeof(PaintVertices)) as PaintVertices).ignoringRaycast = true;
        else if (r4.Contains(Input.mousePosition))  (gameObject.GetComponent(typeof(PaintVertices)) as PaintVertices).ignoringRaycast = true;
        else if (!polyon)
        {
            if (r3.Contains(Input.mousePosition))  (gameObject.GetComponent(typeof(PaintVertices)) as PaintVertices).ignoringRaycast = true;
            else (gameObject.GetComponent(typeof(PaintVertices)) as PaintVertices).ignoringRaycast = false;

        }
        else if (polyon) (gameObject.GetComponent(typeof(PaintVertices)) as PaintVertices).ignoringRaycast = false;
        else (gameObject.GetComponent(typeof(PaintVertices)) as PaintVertices).ignoringRaycast = false;

        // scrollPosition2.x is read as a page index, each page one screen width wide. With a
        // 1000-pixel screen, x = 2500 falls in [2000, 3000) and selects page 2, triangles. Page 0
        // clears every mode and shows the swipe hint.
        if (!(scrollPosition2.x < Screen.width * 0 || scrollPosition2.x >= Screen.width * 1))
        {
            doWindowVertices = false;
            doWindowTriangles = false;
            doWindowPaint = false;
            doWindowBuild = false;
            doWindowMoveRotateScale = false;
            Note("Modes - Swipe Left/Right  Close -  Swipe Up");
        }


        // Page 1 selects vertices. The !doWindowVertices guard lets the switch, and the ad call,
        // run only when the page is entered, not on every pass while it stays selected.
        if (!(scrollPosition2.x < Screen.width * 1 || scrollPosition2.x >= Screen.width * 2))
        {
            if (!doWindowVertices)
            {
                doWindowTriangles = false;
                doWindowPaint = false;
                doWindowBuild = false;
                doWindowMoveRotateScale = false;
                if (!paid&& Showmenu) AdvertisementHandler.ShowAds();
                doWindowVertices = true;
                }
        }


        // Every mode panel uses window ID 1 and rectangle r1, and it is hidden while the file
        // window is open.
        if (!doWindowFile && doWindowVertices)
        {
            PopMenuWindow.y = Screen.height * 0.45f;
            GUI.Window(1, r1, DoWindowVertices, "");
        }


        // Page 2 selects triangles, with the same enter-once guard and ad call as page 1.
        if (!(scrollPosition2.x < Screen.width * 2 || scrollPosition2.x >= Screen.width * 3))
        {
            if (!doWindowTriangles)
            {
                doWindowVertices = false;
                doWindowPaint = false;
                doWindowBuild = false;
                doWindowMoveRotateScale = false;
                if (!paid && Showmenu) AdvertisementHandler.ShowAds();
                doWindowTriangles = true;
            }
        }


        if (!doWindowFile && doWindowTriangles)
        {
            PopMenuWindow.y = Screen.height * 0.45f;
            GUI.Window(1, r1, DoWindowTriangles, "");
        }


        // Page 3 selects paint. Ads are hidden here rather than shown.
        if (!(scrollPosition2.x < Screen.width * 3 || scrollPosition2.x >= Screen.width * 4))
        {
            if (!doWindowPaint)
            {
                doWindowVertices = false;
                doWindowTriangles = false;
                doWindowBuild = false;
                doWindowMoveRotateScale = false;
                if (!paid)    AdvertisementHandler.HideAds();

                doWindowPaint = true;
            }
        }

    

        // Ads are hidden again on every pass while paint is active, not only when the page is
        // entered.
        if (!doWindowFile && doWindowPaint)
        {
            if (!paid) AdvertisementHandler.HideAds();
            PopMenuWindow.y = Screen.height * 0.75f;
            GUI.Window(1, r1, DoWindowPaint, "");
        }
    

        // Page 4 selects move/rotate/scale.
        if (!(scrollPosition2.x < Screen.width * 4 || scrollPosition2.x >= Screen.width * 5))
        {
            if (!doWindowMoveRotateScale)
            {
                doWindowVertices = false;
                doWindowTriangles = false;
                doWindowPaint = false;
                doWindowBuild = false;
                if (!paid && Showmenu) AdvertisementHandler.ShowAds();
                doWindowMoveRotateScale = true;

                }
        }

        if (!doWindowFile && doWindowMoveRotateScale)
        {
            // r1 keeps y = 0, so setting yMax sets its height: 20% of the screen without the
            // rotate controls and 60% with them.
            PopMenuWindow.y = Screen.height;
            if (!toggleRotate) r1.yMax = Screen.height * 0.2f;
            if (toggleRotate) r1.yMax = Screen.height * 0.6f;
            GUI.Window(1, r1, DoWindowMoveRotateScale, "");
        }


        // Page 5 selects build. Ads are hidden when it is entered.
        if (!(scrollPosition2.x < Screen.width * 5 || scrollPosition2.x >= Screen.width * 6))
        {

            if (!doWindowBuild)
            {
                doWindowVertices = false;
                doWindowTriangles = false;
                doWindowPaint = false;
                if (!paid) AdvertisementHandler.HideAds();
                doWindowMoveRotateScale = false;
                doWindowBuild = true;
            }
        }

        if (!doWindowFile && doWindowBuild)
        {
            PopMenuWindow.y = Screen.height * 0.75f;
            GUI.Window(1, r1, DoWindowBuild, "");
        }

       


        // The top XYZ window, ID 2, is drawn only when the file window, paint mode and both
        // settings panels are all closed.
        if (!doWindowFile && !doWindowPaint && !toggleVertSettings && !toggleObjectSettings) 
        GUI.Window(2, new Rect(Screen.width * 0.35f, Screen.height * 0, PopTopMenuWindow.x, PopTopMenuWindow.y), DoWindowXYZ, "");





        // The file window is drawn with the hidescroll skin, and MainSkin is restored right after
        // so the later windows keep the main look.
        if (doWindowFile)
        {
            GUI.skin = hidescroll;

            GUI.Window(3, r, DoWindowMainGUI, "");
            GUI.skin = MainSkin;
        }
        else
        {
            // Closing the file window also closes the sphere, screenshot, settings and object-list
            // panels, so these stay open only while the file window is open.
            toggleCreateSphere = false;
            doScreenShot = false;
            doWindowSettings = false;
            toggleGameObjectList = false;

        }

 




   

        // The pop-up panels below each draw when their own flag is set. Several can be requested
        // in the same pass, and they share window ID 3.
        if (toggleBrush)
        {
            GUI.Window(3, new Rect(Screen.width * 0.25f, Screen.height * 0.1f, PopSettingsWindowMed.x, PopSettingsWindowMed.y), DoWindowBrush, "Select A Brush");

        }

        if (toggleCreateSphere)
        {
            GUI.Window(3, new Rect(Screen.width * 0.25f, Screen.height * 0.1f, PopSettingsWindowMed.x, PopSettingsWindowMed.y), DoWindowPrim, "Select A Object");
        }

        if (toggleColorpaint)
            GUI.Window(3, new Rect(Screen.width * 0.18f, 0 * Screen.height, PopWindow.x, PopWindow.y), DoWindowColor, "");




        // Polybox is shown only while the texture pop-up is open and is deactivated on every other
        // pass.
        if (toggleTexture)
            {
                Polybox.gameObject.SetActiveRecursively(true);
                GUI.Window(3, r2, DoWindowPolyXYZ, "");

            }
            else Polybox.gameObject.SetActiveRecursively(false);

        
 


        if (toggleVertSettings)
        {


            // The vertex settings panel replaces the bottom hint with its own note on every pass
            // it is open.
            GUI.Window(3, new Rect(Screen.width * 0.25f, Screen.height * 0.05f, PopSettingsWindow.x, PopSettingsWindow.y), DoWindowVertSettings, "Vertices Settings");
            Note("Change Size and Strength");
        }

        // The object-not-found and saved messages use window ID 0, as do the agreement, success
        // and failure dialogs. The saved title reads the current GameObj name from PlayerPrefs.
        if (doWindow0) GUI.Window(0, new Rect(Screen.width * 0.25f, Screen.height * 0.25f, PopSettingsWindowSmall.x, PopSettingsWindowSmall.y), DoWindow0, "Object not found");

        if (doWindow2) GUI.Window(0, new Rect(Screen.width * 0.25f, Screen.height * 0.25f, PopSettingsWindowSmall.x, PopSettingsWindowSmall.y), DoWindow2, PlayerPrefs.GetString("GameObj") + " saved!");



        if (doScreenShot)
            GUI.Window(3, new Rect(Screen.width * 0.25f, Screen.height * 0.05f, PopSettingsWindow.x, PopSettingsWindow.y), DoWindowScreenShot, "ScreenShot");

        // The agreement window is laid out in reference units scaled to the real screen. For
        // example, x is 150/Screenwidthsize of the screen width times hSliderScreenSize, and the
        // height is 200/Screenheightsize of the screen height.
        if (doAgreement)  GUI.Window(0, new Rect(Screen.width *150* hSliderScreenSize / Screenwidthsize, Screen.height *40 / Screenheightsize, Screen.width *200 * hSliderScreenSize / Screenwidthsize, Screen.height * 200 / Screenheightsize), DoWindowAgreement, "Publish Online");


        // The UV editor can open only while paint mode is active.
        if (doWindowPaint && doUV) GUI.Window(3, new Rect(Screen.width * 0.18f, Screen.height * 0.1f, PopWindow.x, PopWindow.y), DoWindowUV, "UV Editor");






        // The save dialog needs an existing mesh1. While it is open it forces the file window shut
        // on each pass.
        if (doWindowExport && mesh1)
        {
            doWindowFile = false;
            GUI.Window(3, new Rect(Screen.width * 0.25f, Screen.height * 0.25f, PopSettingsWindowMed.x, PopSettingsWindowMed.y), DoWindowExport, "Save As");
        }




        // Success and failure share the DoWindowOK callback and differ only in the title. Both
        // flags are set by exportobj.
        if (successwindow)   GUI.Window(0, new Rect(Screen.width * 0.25f, Screen.height * 0.25f, PopSettingsWindowSmall.x, PopSettingsWindowSmall.y), DoWindowOK, "Successful");

        if (failwindow)  GUI.Window(0, new Rect(Screen.width * 0.25f, Screen.height * 0.25f, PopSettingsWindowSmall.x, PopSettingsWindowSmall.y), DoWindowOK, "Failed");



        if (toggleObjectSettings) GUI.Window(3, new Rect(Screen.width * 0.25f, Screen.height * 0.05f, PopSettingsWindowMed.x, PopSettingsWindowMed.y), DoWindowMoveSettings, "Object Settings");
        if (doWindowSettings) GUI.Window(3, new Rect(Screen.width * 0.25f, Screen.height * 0.05f, PopSettingsWindow.x, PopSettingsWindow.y), DoWindowSettings, "General Settings");
        if (doWindowInstruct) GUI.Window(3, new Rect(0, 0, Screen.width, Screen.height), DoWindowInstructions, "Legend");
        if (toggleGameObjectList) GUI.Window(3, new Rect(Screen.width * 0.25f, Screen.height * 0.05f, PopSettingsWindowMed.x, PopSettingsWindowMed.y), DoWindowListObjects, "Select a 3D Object");


        // The purchase prompt opens when its flag is set and uses window ID 3.
        if (buywindow) GUI.Window(3, new Rect(Screen.width * 0.25f, Screen.height * 0.25f, PopSettingsWindowSmall.x, PopSettingsWindowSmall.y), DoWindowBuy, "Full Version Only");







        // The reset button and the pan toggle appear only while the file window is closed.
        if (!doWindowFile)
        {
            // Reset zeroes the zoom component's xdis and ydis offsets and sets this object's
            // rotation back to identity.
            if (GUI.Button(new Rect(Screen.width * 0.8f, Screen.height * 0.75f, Screen.width * 0.2f * hSliderScreenSize, Screen.height * 0.1f * hSliderScreenSize), Reseticon))
            {
                (gameObject.GetComponent(typeof(zoom)) as zoom).xdis = 0;
                (gameObject.GetComponent(typeof(zoom)) as zoom).ydis = 0;

                transform.rotation = Quaternion.identity;
               
            }


            // Two toggles share one rectangle: panicon is shown while pan is off and rotateicon
            // while it is on, so the icon shows the current state.
            if (!togglePan)
                togglePan = GUI.Toggle(new Rect(Screen.width * 0.8f, Screen.height * 0.85f, Screen.width * 0.2f * hSliderScreenSize, Screen.height * 0.1f * hSliderScreenSize), togglePan, panicon);

            if (togglePan)
                togglePan = GUI.Toggle(new Rect(Screen.width * 0.8f, Screen.height * 0.85f, Screen.width * 0.2f * hSliderScreenSize, Screen.height * 0.1f * hSliderScreenSize), togglePan, rotateicon);

        }





        // Outside vertex mode, symmetry is marked by a yellow button over the left half of the
        // screen. Its click result is ignored, and the background colour is set back to white so
        // later controls are not tinted.
        if (toggleSymmetry && !doWindowVertices)
        {
            GUI.backgroundColor = Color.yellow;
            GUI.Button(new Rect(0, 0, Screen.width / 2, Screen.height), "");
            GUI.backgroundColor = Color.white;
          }


        // The top-left file button toggles the file window in every mode.
        if (GUI.Button(new Rect(0, 0, Screen.width * 0.2f * hSliderScreenSize, Screen.height * 0.1f * hSliderScreenSize), fileicon))
        {
            doWindowFile = !doWindowFile;
        }


        if (!doWindowFile)
        {

            // The button at 65% width moves to the next mode: move/rotate/scale goes to vertices,
            // vertices to triangles, paint to build, and build to move/rotate/scale. Each press
            // also toggles the file window.
            if (doWindowMoveRotateScale)
            {
                if (GUI.Button(new Rect(Screen.width * 0.65f, 0, Screen.width * 0.15f * hSliderScreenSize, Screen.height * 0.1f * hSliderScreenSize), objicon))
                {
                    doWindowFile = !doWindowFile;
                    doWindowBuild = false;
                    doWindowPaint = false;
                    doWindowTriangles = false;
                    doWindowVertices = true;
                    doWindowMoveRotateScale = false;
                    if (!paid && Showmenu) AdvertisementHandler.ShowAds();
                }
            }

           // Leaving vertex mode also clears symmetry. In this mode a symmetry toggle sits under
           // the mode button.
           if (doWindowVertices)
            {
                if (GUI.Button(new Rect(Screen.width * 0.65f, 0, Screen.width * 0.15f * hSliderScreenSize, Screen.height * 0.1f * hSliderScreenSize), verticon))
                {
                    doWindowFile = !doWindowFile;
                    doWindowMoveRotateScale = false;
                    doWindowPaint = false;
                    toggleSymmetry = false;
                    doWindowBuild = false;
                    doWindowTriangles = true;
                    doWindowVertices = false;
                    doWindowVertices = false;
                    if (!paid && Showmenu) AdvertisementHandler.ShowAds();
                }


              toggleSymmetry = GUI.Toggle(new Rect(Screen.width * 0.65f, Screen.height * 0.1f, Screen.width * 0.15f * hSliderScreenSize, Screen.height * 0.1f * hSliderScreenSize), toggleSymmetry, SymmetryIcon);
            }



            // In triangle mode the button only toggles the file window and hides ads. It does not
            // change the mode.
            if (doWindowTriangles)
            {
                if (GUI.Button(new Rect(Screen.width * 0.65f, 0, Screen.width * 0.15f * hSliderScreenSize, Screen.height * 0.1f * hSliderScreenSize), Tri))
                {
                    doWindowFile = !doWindowFile;
                    if (!paid) AdvertisementHandler.HideAds();
                }
            }

            // Paint mode offers the same symmetry toggle as vertex mode, and its button moves to
            // build.
            if (doWindowPaint)
            {

    

                if (GUI.Button(new Rect(Screen.width * 0.65f, 0, Screen.width * 0.15f * hSliderScreenSize, Screen.height * 0.1f * hSliderScreenSize), painticon))
                {
                    doWindowFile = !doWindowFile;
                    doWindowTriangles = false;
                    doWindowVertices = false;
                    toggleSymmetry = false;
                    doWindowBuild =true;
                    doWindowPaint = false;
                    doWindowMoveRotateScale = false;
                    doWindowTriangles = false;
                    if (!paid && Showmenu) AdvertisementHandler.ShowAds();
                }

                toggleSymmetry = GUI.Toggle(new Rect(Screen.width * 0.65f, Screen.height * 0.1f, Screen.width * 0.15f * hSliderScreenSize, Screen.height * 0.1f * hSliderScreenSize), toggleSymmetry, SymmetryIcon);

            }



            // Build mode's button moves to move/rotate/scale and clears symmetry.
            if (doWindowBuild)
            {

                if (GUI.Button(new Rect(Screen.width * 0.65f, 0, Screen.width * 0.15f * hSliderScreenSize, Screen.height * 0.1f * hSliderScreenSize), buildmode))
                {
                    doWindowFile = !doWindowFile;
                    doWindowMoveRotateScale = true;
                    doWindowTriangles = false;
                    doWindowVertices = false;
                    toggleSymmetry = false;
                    doWindowPaint = false;
                    doWindowBuild = false;
                    if (!paid && Showmenu) AdvertisementHandler.ShowAds(); }

                }



        }


    
       
      

        // The dropdown is a one-column selection grid inside a scroll view, sized in the same
        // reference units as the agreement window. Its content is 80 units wide and 60 tall,
        // inside a view 100 units wide.
        if (showDropdown)
        {
            scrollViewVector = GUI.BeginScrollView(new Rect(
                0, Screen.height * 25 / Screenheightsize, Screen.width * 100 / Screenwidthsize, Screen.height * 60 / Screenheightsize),
                scrollViewVector, new Rect(
                0, 0, Screen.width * 80 / Screenwidthsize, Screen.height * 60 / Screenheightsize));

            dropdownGridInt = GUI.SelectionGrid(new Rect(
            0, 0, Screen.width * 80 / Screenwidthsize,
            Screen.height * 50 / Screenheightsize), dropdownGridInt, dropdownStrings, 1);

            if (dropdownGridInt != lastSelection) showDropdown = true;

            GUI.EndScrollView();
        }





        // The gizmo toggle is hidden while the file window is open.
        if (!doWindowFile)
            toggleGizmo = GUI.Toggle(new Rect(Screen.width * 0.2f, 0, Screen.width * 0.15f * hSliderScreenSize, Screen.height * 0.1f * hSliderScreenSize), toggleGizmo, gizmo);






        // Selection index 1 toggles the save dialog. The toggle is done here, outside the dropdown
        // block, so it runs whether or not the dropdown is shown.
        if (dropdownGridInt == 1)
        {

               print("click");
                doWindowExport = !doWindowExport;

        }
    }


    /// <summary>
    /// Builds the folder &lt;Default&gt;/&lt;ExportName&gt;/ from PlayerPrefs. It exports mesh1
    /// there as an OBJ, then writes each child's main, normal and bump textures as PNGs in the same
    /// folder.
    /// </summary>
    public virtual void exportobj()
    {
       string  path = PlayerPrefs.GetString("Default") + "/";
        path += PlayerPrefs.GetString("ExportName") + "/";
            // The folder is created before any file is written. It is created even when ExportName
            // is empty, in which case only the Default folder is used.
            Directory.CreateDirectory(path);
        // With an empty ExportName no OBJ is written, so the existence check below fails and
        // failwindow is raised.
        if (PlayerPrefs.GetString("ExportName") != string.Empty) EditorObjExporter2.ExportWholeSelectionToSingle(mesh1, path + PlayerPrefs.GetString("ExportName"));
     
        // The loop index kk is added to every PNG name, so children with the same name and texture
        // still get separate files.
        for (int kk = 0; kk < mesh1.transform.childCount; kk++)
        {

            print("child" + mesh1.transform.childCount);

            // A child without a main texture writes no PNG; the later children still do.
            if (!mesh1.transform.GetChild(kk).gameObject.renderer.material.mainTexture) continue;

            // Both names lose "(Clone)" before use. A child "Body(Clone)" with texture
            // "Skin(Clone)" at index 2 gives "Body-Skin2.png".
            Texture2D t = mesh1.transform.GetChild(kk).gameObject.renderer.material.mainTexture as Texture2D;
            string tname = mesh1.transform.GetChild(kk).gameObject.name;
             string mname = mesh1.transform.GetChild(kk).gameObject.renderer.material.mainTexture.name;
             mname = mname.Replace("(Clone)", "");
             tname = tname.Replace("(Clone)", "");
             byte[] bytes = t.EncodeToPNG();
            File.WriteAllBytes(path + tname+"-"+mname + kk + ".png", bytes);

            // A generated normal map is saved with the suffix "_normal". For the same child with a
            // map named "Skin", the file is "Body-Skin2_normal.png".
            if (mesh1.transform.GetChild(kk).gameObject.GetComponent<statusholder>().generatedNormal)
            {
                Texture2D n = mesh1.transform.GetChild(kk).gameObject.GetComponent<statusholder>().generatedNormal;
                string nname = mesh1.transform.GetChild(kk).gameObject.GetComponent<statusholder>().generatedNormal.name;
                nname = nname.Replace("(Clone)", "");
                byte[] bytes2 = n.EncodeToPNG();
                File.WriteAllBytes(path + tname+"-"+nname + kk + "_normal" + ".png", bytes2);
                }

            // A bump map is saved the same way but with the suffix "_bump", so it does not
            // overwrite the normal map's file.
            if (mesh1.transform.GetChild(kk).gameObject.GetComponent<statusholder>().bumpMap)
            {
                Texture2D n = mesh1.transform.GetChild(kk).gameObject.GetComponent<statusholder>().bumpMap;
                string nname = mesh1.transform.GetChild(kk).gameObject.GetComponent<statusholder>().bumpMap.name;
                nname = nname.Replace("(Clone)", "");
                byte[] bytes2 = n.EncodeToPNG();
                File.WriteAllBytes(path + tname+"-"+nname + kk + "_bump" + ".png", bytes2);
                }

        }

        // Success is judged only by whether <ExportName>.obj now exists in the export folder.
        string filepath = path + PlayerPrefs.GetString("ExportName") +  ".obj";
        if (File.Exists(path +
            PlayerPrefs.GetString("ExportName") +".obj")) 
        {
            {
                // Without email the success dialog opens. With email the Android composer opens
                // instead.
                if (!email)  successwindow = true;
                if (email) 
                {
                    // The OBJ path is passed as the last argument. email is then cleared, so the
                    // next export shows the success dialog unless email is set again.
                    EtceteraAndroid.showEmailComposer("","d3D Sculptor","This 3d model was made using "+"<a href='https://play.google.com/store/apps/details?id=com.example.d3DFree'>"+"d3D Sculpter"+"</a>",true,filepath);
                    email = false;
                }
            }

        }
        else failwindow = true;
    }
    /// <summary>
    /// Writes mesh1 through the string exporter to a fixed "cached/cache" location. It does nothing
    /// when mesh1 is missing.
    /// </summary>
    public virtual void exporttostring()
    {
        string path;
        // On Android the writable persistentDataPath is used. On other platforms the folder goes
        // under Application.dataPath.
        if (Application.platform == RuntimePlatform.Android) path = Application.persistentDataPath + "/";
        else path = Application.dataPath + "/";
       
          path += "cached" + "/";
      
      
        Directory.CreateDirectory(path);
       
        if (mesh1) EditorObjExporter2string.ExportWholeSelectionToSingle(mesh1, path + "cache");
       
      
    }



    /// <summary>
    /// Reads the OBJ path stored under GameObj. An empty or missing value opens the
    /// object-not-found window instead of importing.
    /// </summary>
    public virtual void importobj()
    {
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("GameObj")))
        {

            // The new object gets a renderer and a mesh filter, and the mesh is assigned before
            // the MeshCollider is added, so the collider is created with that mesh. Bounds are
            // recalculated after import so culling uses the new geometry.
            GameObject go = new GameObject("new obj", typeof(MeshRenderer), typeof(MeshFilter));
            go.renderer.material = defaultMaterial;
            ObjImporter newMesh = new ObjImporter();
            (go.GetComponent(typeof(MeshFilter)) as MeshFilter).mesh = newMesh.ImportFile(PlayerPrefs.GetString("GameObj"));
            (go.GetComponent(typeof(MeshFilter)) as MeshFilter).mesh.RecalculateBounds();
            go.AddComponent(typeof(MeshCollider));
        }
      
        else
            doWindow0 = true;

    }






    /// <summary>
    /// Content of the object-not-found window, window ID 0.
    /// </summary>
    public virtual void DoWindow0(int windowID)
    {
        // Brings window 0 to the front so the message stays above the other windows.
        GUI.BringWindowToFront(0);
        if (GUI.Button(new Rect(Screen.width * 100 / Screenwidthsize,
              Screen.height * 50 / Screenheightsize, Screen.width * 80 / Screenwidthsize,
              Screen.height * 20 / Screenheightsize), "Close"))
        {
            // Closing clears the flag and reloads the "objexport" scene, which resets the whole
            // editor state.
            doWindow0 = !doWindow0;
            Application.LoadLevel("objexport");
        }

    }
}
