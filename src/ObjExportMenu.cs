/*
 * Shows a splash image, then about two seconds after Start picks a writable folder, exports the
 * mesh1 object and its textures into it, saves the folder in PlayerPrefs and loads the "objexport"
 * scene. Start stamps timefloat, LateUpdate compares Time.time against it and calls FirstTime,
 * which sets once so that the same LateUpdate call then switches scenes. Export runs only when the
 * "Thor" subfolder is absent, so a folder left by an earlier run skips it.
 */
using System;
using UnityEngine;
using System.IO;
using Vectrosity;

[Serializable]
public class ObjExportMenu : MonoBehaviour
{
	public  Vector2 scrollPosition;
	private  int selected;
	public  float scrollVelocity;
 	private  int timeTouchPhaseEnded;
 	private  float previousDelta;
 	private  float inertiaDuration;
	public  Vector2 Windowmargin;
	public  Vector2 Windowsize;
	public  Vector2 PWindowmargin;
	public  Vector2 PWindowsize;
	public int test;
	private  float yVelocity;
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
	public bool once;
	public float timefloat;
    public ObjExportMenu()
    {
        scrollPosition = Vector2.zero;
        selected = -1;
 		inertiaDuration = 99.0f;
    }

	public virtual void Start()
	{
		gettime();
	}
	
	public virtual void OnGUI()
	{
		// Offsets scale with the screen: on a 968x644 screen the image is drawn at 50,50.
		GUI.Label(new Rect(Screen.width*25/484,Screen.height*25/322,Screen.width,Screen.height/2),MainMenu);
	}
	
	public virtual void LateUpdate()
	{
		// If Start ran at Time.time 0.5, this fires on the first frame past 2.5 seconds.
		if (!once && Time.time>timefloat + 2)
		FirstTime();
		if (once)
		{
			Application.LoadLevel("objexport");
		}
	}
	
	public virtual void FirstTime()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			path = "/mnt/sdcard/d3DSculptor/";
			// On Android the SD card path is tried first and its IO and permission errors are
			// swallowed; if "Thor" still does not exist afterwards, the check below switches to
			// the app's persistent data folder.
			if (!Directory.Exists(path+"/"+"Thor"+"/"))
			{
				try {
				Directory.CreateDirectory(path);
				if (mesh1)
				exportobj(mesh1);
				} catch (IOException) { } catch (UnauthorizedAccessException) { }
			}
			if (!Directory.Exists(path+"/"+"Thor"+"/"))
			{
				path = Application.persistentDataPath +"/"+"d3DSculptor"+"/";
				Directory.CreateDirectory(path);
				if (mesh1)
				exportobj(mesh1);
			}
		}
		else
		{
			path = "/d3DSculptor/";
			if (!Directory.Exists(path+"/"+"Thor"+"/"))
			{
				Directory.CreateDirectory(path);
				if (mesh1)
				exportobj(mesh1);
			}
		}
		// The paths are saved only when the chosen folder was actually created or already existed.
		if (Directory.Exists(path))
		{
			PlayerPrefs.SetString("DirPath",path);
			PlayerPrefs.SetString("Default",path);
		}
		once = true;
	}
	public virtual void exportobj(GameObject meshname)
	{
		string dirpath = path +"/"+"Thor"+"/";
		String dirpath3 = path + "/" + "Textures" + "/";
		Directory.CreateDirectory(dirpath);
		Directory.CreateDirectory(dirpath3);
		EditorObjExporter2.ExportWholeSelectionToSingle(meshname, dirpath + "Thor");
		int i = 0;
		// Returns at the first child whose material has no main texture, so later children and the
		// whole xtratextures loop are skipped.
		while (i < mesh1.transform.childCount)
		{
			print("child" + mesh1.transform.childCount);
		
			if (!mesh1.transform.GetChild(i).gameObject.renderer.material.mainTexture)
			{
				return;
			}
		      
			Texture2D mytexture = (Texture2D) mesh1.transform.GetChild(i).gameObject.renderer.material.mainTexture;
			string myfilename = mesh1.transform.GetChild(i).gameObject.name;
			string partfile = mesh1.transform.GetChild(i).gameObject.renderer.material.mainTexture.name;
			// Instantiated textures carry a "(Clone)" suffix, which is stripped so the PNG takes
			// the texture's plain name.
			partfile = partfile.Replace("(Clone)", string.Empty);
			myfilename = myfilename.Replace("(Clone)", string.Empty);
			int mytextureWidth = mytexture.width;
			int mytextureHeight = mytexture.height;
		      
			// Pixels are copied into a new RGB24 texture, dropping alpha, before PNG encoding.
			Texture2D newtexture = new Texture2D(mytextureWidth, mytextureHeight, TextureFormat.RGB24, false);
			newtexture.SetPixels(0, 0, mytexture.width, mytexture.height, mytexture.GetPixels(0, 0, mytexture.width, mytexture.height), 0);
			newtexture.Apply();
		      
			byte[] bytes = newtexture.EncodeToPNG();
			File.WriteAllBytes(dirpath + partfile + ".png", bytes);
			i = i + 1;
		}
		i = 0;
		// Extra textures go to the "Textures" folder rather than beside the mesh in "Thor".
		while (i < xtratextures.Length)
		{
		    Texture2D mytexture = xtratextures[i];
		    string partfile1 = xtratextures[i].name;
		    int mytextureWidth = mytexture.width;
		    int mytextureHeight = mytexture.height;
		      
		    Texture2D newtexture = new Texture2D(mytextureWidth, mytextureHeight, TextureFormat.RGB24, false);
		    newtexture.SetPixels(0, 0, mytexture.width, mytexture.height, mytexture.GetPixels(0, 0, mytexture.width, mytexture.height), 0);
		    newtexture.Apply();
		    byte[] bytes = newtexture.EncodeToPNG();
		    File.WriteAllBytes(dirpath3 + partfile1 + ".png",bytes);
		    i = i + 1;
		}
	}
	
	public virtual void gettime()
	{
		timefloat = Time.time;
	}
}
