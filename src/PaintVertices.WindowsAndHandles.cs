using UnityEngine;
using System.Collections.Generic;


public partial class PaintVertices : MonoBehaviour
{
	public void PaintontexturePickColor()
    {
        if (GetComponent<Export>().toggleTexturepaint == true) { return; }
        if (GetComponent<Export>().togglePolypainting == true) { return; }
        if (GetComponent<Export>().toggleObj) return;
	
        Texture2D tex= (Texture2D)plane.renderer.material.mainTexture;
	    int layerMask2 = 1 << 8;
		
        layerMask2=~layerMask2;
    	if (Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out hit,Mathf.Infinity,layerMask2))
    	{
            if (hit.transform.gameObject != plane) { return; }
	        float targetDistance= (transform.position-hit.transform.position).magnitude;
               print ("camera"+targetDistance);
                		PPtransform.localScale = new Vector3(0,0,0);
                		
		
			
		        Vector2 pixelUV = hit.textureCoord;
		
		pixelUV.x *= tex.width;
		pixelUV.y *= tex.height;
		
		if (Application.platform == RuntimePlatform.Android) {
				if (Input.touchCount > 1) {
					 			
				 return; 
				 }
		}
		if (Input.GetMouseButton(0))
		{
  		print("clicked");
		
           if (GetComponent<Export>().togglePickColor) {
				
				Color color = tex.GetPixel((int)pixelUV.x, (int)pixelUV.y);
				GetComponent<Export>().hsb = HSBColor.FromColor(color);
                        		GetComponent<Export>().colorp = color;
                                  		
                                                       		GetComponent<Export>().stringToEdit2 = GetComponent<Export>().RGBToHex(color);
                		
			}	
		
                                        	}
        }
    }

	public void applycolor()
	{
		Texture2D tex= (Texture2D) plane.renderer.material.mainTexture;
        Texture2D texNew = (Texture2D)Instantiate(tex); 
        Color puColor = GetComponent<Export>().hsb.ToColor();
		
            Color[] oldPixels = texNew.GetPixels(0, 0, texNew.width, texNew.height);
 
            Color[] newPixels = new Color[oldPixels.Length];
 
            for (int i=0; i<oldPixels.Length; i++)
            {
                newPixels[i] = Color.Lerp(oldPixels[i],puColor, opacity);
            }
 
            texNew.SetPixels(0, 0, texNew.width, texNew.height, newPixels,0);
            texNew.Apply();
        if (GetComponent<Export>().toggleObj)
        {
            plane.renderer.material.mainTexture = texNew;
            if (PlayerPrefs.GetInt("AutoSave")>0)
                StartCoroutine_Auto(plane.GetComponent<statusholder>().backuptexture());
        }
        if (GetComponent<Export>().togglePolypainting) GetComponent<Export>().stexture = texNew;
	}
	public void DoWindowExit(int windowID)
	{
		ignoringRaycast = true;
		
		GetComponent<Export>().doWindowFile = false;
		GetComponent<Export>().toggleObj2= false;
        plane.GetComponent<statusholder>().selectBump = false;
		
		
    GUI.skin=SecondaryGuiSkin;
		
		if (GUI.skin.button.fontSize != Mathf.Min(Screen.width,Screen.height)/24)
{
    GUI.skin.button.fontSize= Mathf.Min(Screen.width,Screen.height)/24; 
    GUI.skin.button.wordWrap = true;
    GUI.skin.label.wordWrap = true;
    GUI.skin.box.wordWrap = true;
    GUI.skin.toggle.wordWrap = true;
    GUI.skin.textArea.fontSize = Mathf.Min(Screen.width,Screen.height)/24;
    GUI.skin.box.fontSize = Mathf.Min(Screen.width,Screen.height)/24;
    GUI.skin.window.fontSize = Mathf.Min(Screen.width,Screen.height)/24;
    GUI.skin.toggle.fontSize = Mathf.Min(Screen.width,Screen.height)/24;
    GUI.skin.label.fontSize = Mathf.Min(Screen.width,Screen.height)/24;
		
}
		if (GUI.Button(new Rect(Screen.width*10/Screenwidthsize,Screen.height*50/Screenheightsize,Screen.width*80/Screenwidthsize,Screen.height*30/Screenheightsize),"Save"))
		{
GetComponent<Export>().toggleVertGrab = false;
			clearhandles();
            cleartrihandles();
			GetComponent<Export>().exporttostring();

        Application.Quit();
		}
		if (GUI.Button(new Rect(Screen.width*100/Screenwidthsize,Screen.height*50/Screenheightsize,Screen.width*80/Screenwidthsize,Screen.height*30/Screenheightsize),"Yes"))
		{
        Application.Quit();
		}
		if (GUI.Button(new Rect(Screen.width*200/Screenwidthsize,Screen.height*50/Screenheightsize,Screen.width*80/Screenwidthsize,Screen.height*30/Screenheightsize),"No"))
		{
			exitwindow=false;
		}
				GUI.BringWindowToFront(0);
	}
	
	public void DoWindowDelete(int windowID)
	{
		ignoringRaycast = true;
		
    GUI.skin=SecondaryGuiSkin;
		if (GUI.skin.button.fontSize != Mathf.Min(Screen.width,Screen.height)/24)
{
    GUI.skin.button.fontSize= Mathf.Min(Screen.width,Screen.height)/24; 
    GUI.skin.button.wordWrap = true;
    GUI.skin.label.wordWrap = true;
    GUI.skin.box.wordWrap = true;
    GUI.skin.toggle.wordWrap = true;
    GUI.skin.textArea.fontSize = Mathf.Min(Screen.width,Screen.height)/24;
    GUI.skin.box.fontSize = Mathf.Min(Screen.width,Screen.height)/24;
    GUI.skin.window.fontSize = Mathf.Min(Screen.width,Screen.height)/24;
    GUI.skin.toggle.fontSize = Mathf.Min(Screen.width,Screen.height)/24;
    GUI.skin.label.fontSize = Mathf.Min(Screen.width,Screen.height)/24;
		
}
		GetComponent<Export>().doWindowFile = false;
		if (GUI.Button(new Rect(Screen.width*10/Screenwidthsize,Screen.height*50/Screenheightsize,Screen.width*80/Screenwidthsize,Screen.height*30/Screenheightsize),"Yes"))
		{
        Destroy(plane.gameObject.transform.parent.gameObject);
        deletewindow = false; 
		}
		if (GUI.Button(new Rect(Screen.width*110/Screenwidthsize,Screen.height*50/Screenheightsize,Screen.width*80/Screenwidthsize,Screen.height*30/Screenheightsize),"No"))
		{
			deletewindow=false;
		}
				GUI.BringWindowToFront(0);
	}
	
	public void OnGUI()
	{
    GUI.skin=SecondaryGuiSkin;
		
		if (GUI.skin.button.fontSize != Mathf.Min(Screen.width,Screen.height)/24)
{
    GUI.skin.button.fontSize= Mathf.Min(Screen.width,Screen.height)/24; 
    GUI.skin.button.wordWrap = true;
    GUI.skin.label.wordWrap = true;
    GUI.skin.box.wordWrap = true;
    GUI.skin.toggle.wordWrap = true;
    loadingText.guiText.fontSize = Mathf.Min(Screen.width,Screen.height)/24;
    GUI.skin.textArea.fontSize = Mathf.Min(Screen.width,Screen.height)/24;
    GUI.skin.box.fontSize = Mathf.Min(Screen.width,Screen.height)/24;
    GUI.skin.window.fontSize = Mathf.Min(Screen.width,Screen.height)/24;
    GUI.skin.toggle.fontSize = Mathf.Min(Screen.width,Screen.height)/24;
    GUI.skin.label.fontSize = Mathf.Min(Screen.width,Screen.height)/24;
		
}
		if (exitwindow)
		GUI.Window(0,new Rect(Screen.width*80/Screenwidthsize,Screen.height/4,Screen.width*300/Screenwidthsize,Screen.height*100/Screenheightsize),DoWindowExit,"Exit the program?");
		if (deletewindow)
		GUI.Window(0,new Rect(Screen.width*150/Screenwidthsize,Screen.height/4,Screen.width*200/Screenwidthsize,Screen.height*100/Screenheightsize),DoWindowDelete,"Delete " +plane.name +"?");
		
		
		DrawSelectionBox();		
		
		
		rect = new Rect(originalPos.x, Mathf.Abs(originalPos.y - Screen.height),  Mathf.Abs(originalBttmPos.x - originalPos.x), Mathf.Abs((originalBttmPos.y - Screen.height) - (originalPos.y - Screen.height)));
		
		GUI.color = Color.yellow;
		GUI.Box(rect, "Click & drag to make a selection box");
		GUI.color = Color.white;
		
		
	}
	
	public void ResetGameObject(GameObject resetme)
	{
		
		
		 GetComponent<zoom>().position = resetme.transform.position;
		transform.rotation = resetme.transform.rotation;
		
		bountdistance=1;
			if (resetme.transform.childCount >0)
			{
		for (int intcount = 0; intcount < resetme.transform.childCount; intcount++)
		{
			GameObject child = resetme.transform.GetChild(intcount).gameObject;
			
			
			bountdistance += child.GetComponent<MeshFilter>().mesh.bounds.size.z + child.GetComponent<MeshFilter>().mesh.bounds.size.y;
		}
			} else bountdistance += resetme.GetComponent<MeshFilter>().mesh.bounds.size.z;
		
		plane = resetme.transform.childCount >0 ? resetme.transform.GetChild(0).gameObject : resetme;
		GetComponent<zoom>().x = 0;
		GetComponent<zoom>().y = 0;
		GetComponent<zoom>().xdis = resetme.transform.position.x;
		GetComponent<zoom>().ydis = resetme.transform.position.y;
		GetComponent<zoom>().distanceCurrent = bountdistance * resetme.transform.localScale.z;
		GetComponent<zoom>().newtarget = bountdistance * resetme.transform.localScale.z;
		transform.rotation = Quaternion.identity;
	}
	public void UnwrapUV(Mesh mesh) { 
      	Vector3[] vertices = mesh.vertices; 
      	Vector2[] uvs = new Vector2[vertices.Length]; 
        Texture2D img=null;
        if (plane.renderer.material.mainTexture)
            img = (Texture2D)plane.renderer.material.mainTexture;
      	for (int i=0; i < uvs.Length; i += 1) { 
         	uvs[i] = new Vector2(vertices[i].x/img.width, vertices[i].y/img.height);
      	} 
      	mesh.uv = uvs; 
	} 
	
	public System.Collections.IEnumerator AddLayer()
	{
		Mesh mesh =  plane.GetComponent<MeshFilter>().mesh;
		  DestroyImmediate(plane.collider);
		plane.AddComponent(typeof(MeshCollider));
		(plane.GetComponent(typeof(MeshCollider)) as MeshCollider).sharedMesh = null;
		(plane.GetComponent(typeof(MeshCollider)) as MeshCollider).sharedMesh = mesh;
		
		if (GetComponent<Export>().doWindowBuild==true)
		{
			
			if (mesh.vertexCount>3000)
			{ 
				loadingText.active=true;
				
				loadingText.guiText.text = "Limit 3000 Vertices";
				yield return new WaitForSeconds(2);
				loadingText.active=false;
				
#if UNITY_ANDROID
EtceteraAndroid.hideProgressDialog();
 #endif
				yield break;
			}
			if (mesh.vertexCount<=3000)
			{ 
				
				#if UNITY_ANDROID
EtceteraAndroid.showProgressDialog("Increasing Vertices", "Please Wait...");
 #endif
 
 loadingText.active=true;
				
				loadingText.guiText.text = "Increasing Vertices";
				yield return new WaitForSeconds(2);
				loadingText.active=false;
			plane.GetComponent<statusholder>().backupmesh();
		MeshHelper.Subdivide4(mesh);
			
		plane.tag = "build";
		#if UNITY_ANDROID
EtceteraAndroid.hideProgressDialog();
 #endif
		
		}
		}
		
	}
	
	public System.Collections.IEnumerator SelectAxis()
	{
		loadingText.active=true;
				
				loadingText.guiText.text = "Select Any Axis";
				yield return new WaitForSeconds(2);
				loadingText.active=false;
	}
	
	public System.Collections.IEnumerator SelectTri()
	{
		loadingText.active=true;
				
				loadingText.guiText.text = "Select Triangles";
				yield return new WaitForSeconds(2);
				loadingText.active=false;
	}
	
	public System.Collections.IEnumerator VertLimit()
	{
		loadingText.active=true;
				
				loadingText.guiText.text = "Vertices Limit Exceeded";
				yield return new WaitForSeconds(2);
				loadingText.active=false;
	}
	
	public System.Collections.IEnumerator VertSel()
	{
		loadingText.active=true;
				
				loadingText.guiText.text = "Selected " + holdv.Count;
				yield return new WaitForSeconds(2);
				loadingText.active=false;
	}
	
	public int Smallest()
	{
	int nearestv = 999999;
	foreach (float list in DragSelection2.distcount)
	{
		if(list<nearestv)
				{
					nearestv=(int)list;
				}
	}
		return nearestv;
	}
	
	public void basemodels(GameObject basemeshobj)
	{
		

    PPtransform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,
            Input.mousePosition.y, screenPoint2.z-zDistance));

       if (!(Input.GetMouseButton(0)))
        {
            if (plane) screenPoint = Camera.main.WorldToScreenPoint(plane.transform.position); else screenPoint.z = 0;
            if (plane) offset = plane.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z)); 
        }
		if (Input.GetMouseButtonDown(0) && onetime==false)
		{
			
            Vector3 postS=Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint2.z-zDistance));   

            loadingText.active=true;
			loadingText.guiText.material.color = Color.red;
				
				loadingText.guiText.text = "Creating...";
			
			MaxSize = PlayerPrefs.GetInt("MaxTexSize");
            clone = (GameObject)Instantiate(basemeshobj,postS,Quaternion.identity);
                                clone.tag="Parent";
            bountdistance = 0;
            clone.name = clone.name.Replace ("(Clone)", string.Empty);
                newbackgroundsize2 = (Texture2D)Instantiate(background);
                newbackgroundsize2.name = newbackgroundsize2.name.Replace("(Clone)", string.Empty);
                if (newbackgroundsize2.width > MaxSize) TextureScale.Bilinear(newbackgroundsize2, MaxSize, MaxSize);
            for (int intcount = 0; intcount < clone.transform.childCount; intcount++)
            {

                GameObject child = clone.transform.GetChild(intcount).gameObject;

                child.renderer.material = defaultMaterial2;
                child.renderer.material.mainTexture = (Texture2D)Instantiate(newbackgroundsize2);
                child.GetComponent<MeshFilter>().mesh.RecalculateNormals();
                child.GetComponent<MeshFilter>().mesh.RecalculateBounds();
                child.AddComponent(typeof(statusholder));
                child.GetComponent<statusholder>().cam = transform.gameObject;
                    child.GetComponent<statusholder>().UndoButton = UndoButton;
				child.GetComponent<statusholder>().RedoButton = RedoButton;
				child.GetComponent<statusholder>().SaveIcon=saveicon;
			child.GetComponent<statusholder>().StatusGuiSkin = StatusGuiSkin;
				child.GetComponent<statusholder>().minus=minus;
child.GetComponent<statusholder>().plus=plus;
child.transform.localPosition = Vector3.zero;
                bountdistance += child.GetComponent<MeshFilter>().mesh.bounds.size.z + child.GetComponent<MeshFilter>().mesh.bounds.size.y;
            }
		GetComponent<Export>().Fixedtime = Time.time;
        GetComponent<Export>().Note("Drag Up/Down to Scale Object");
							clone.transform.position = PPtransform.position;
            clone.transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
			loadingText.active=false;
                onetime = true;
		 }
		
		if (Input.GetMouseButtonUp(0) && onetime==true)
		{
            for (int intcount = 0; intcount < clone.transform.childCount; intcount++)
            {

                clone.transform.GetChild(intcount).gameObject.AddComponent(typeof(MeshCollider));
            }
            plane = clone.transform.GetChild(0).gameObject;
			instantrebuild();
					clone = null;
        GetComponent<Export>().toggleCreateSphere=false;
		GetComponent<Export>().toggleCreateBox=false;
        
				onetime = false;
			
			        }
		if ((Input.touchCount == 1 && onetime==true))
      		{
      		touch = Input.touches[0]; 
         switch (touch.phase)
        {
        	 case TouchPhase.Began: 
        	 	GetComponent<Export>().Fixedtime = Time.time;
        GetComponent<Export>().Note("Drag Up/Down to Scale Object");
							clone.transform.position = PPtransform.position;
				break;
			case TouchPhase.Canceled:
				return;
			case TouchPhase.Moved:
				if (touch.deltaPosition.y > 0)
					clone.transform.localScale = clone.transform.localScale+(new Vector3(0.001f, 0.001f, 0.001f)*cameradist*5*(100/bountdistance)*Time.deltaTime);
				if (touch.deltaPosition.y < 0)
				if (!(clone.transform.localScale.x<=0.001f))
				clone.transform.localScale = clone.transform.localScale-(new Vector3(0.001f, 0.001f, 0.001f)*cameradist*5*(100/bountdistance)*Time.deltaTime);
					
				break;
				
		case TouchPhase.Ended :
			
   
				break;
		}
      }
	}
	
	public void letgo()
	{
		handles = GameObject.FindGameObjectsWithTag("handle");
		for (var i = handleparent.transform.childCount-1; i>=0;i--)
			handleparent.transform.GetChild(i).gameObject.transform.parent=plane.transform;
	}
	public int NearestVert(Vector3 pt, Vector3[] vertices)
 {
     // It's fine to compare the squared distances, and doing so saves a Sqrt()
     float closestDist = (pt - vertices[0]).sqrMagnitude;
     int closestIdx = 0;
     for (int i=0; i< vertices.Length; ++i)
     {
         float checkDist = (pt - vertices[i]).sqrMagnitude;
         if (checkDist < closestDist)
         {
             closestIdx = i;
             closestDist = checkDist;
         }
     }
     return (closestIdx < 0) ? -1 : closestIdx;
 }
	
	public void createhandles(Mesh mesh,Vector3 position, bool sym){
	
		Vector3[] correctedVertices = mesh.vertices;

		if (handles!=null)
			foreach (GameObject g in handles)
			DestroyImmediate(g);
	if(correctedVertices.Length>1000) return;
	          		 handles = new GameObject[1000];
		for (int i =0;i<1000;i++)
		{
			GameObject handle = new GameObject("handle");
			handles[i]=handle;
		}
	
	}
	public void create(Mesh mesh,int dragV, float inRadius,bool sym)
	{
		
		handlecount = 0;
		
		float currentRadius = inRadius;
		
		float fakesqr = currentRadius*currentRadius;
				 
		Vector3[] correctedVertices = mesh.vertices;
		
		
		if (!(sym)) if (handles!=null)
			foreach (GameObject g in handles)
			if (GetComponent<Export>().togglePosLock==false)
			DestroyImmediate(g.gameObject);
		if (!(sym)) holdv.Clear();
		if (sym) holdvSym.Clear();
		
		int i;
		for(i = 0; i<correctedVertices.Length;++i)
		{
			float distsqr = (correctedVertices[i]-correctedVertices[dragV]).sqrMagnitude;
			if(distsqr<=fakesqr)
			{
				float dist = Mathf.Sqrt(distsqr);
				float falloffValue = LinearFalloff(dist,inRadius);
                FallOff fem;
				fem=fallOff;
				if (fem == FallOff.Gauss)
				falloffValue = GaussFalloff(dist,inRadius);
				else if (fem == FallOff.Needle)
				falloffValue = NeedleFalloff(dist,inRadius);
				else
				falloffValue = LinearFalloff(dist,inRadius);
				if ((!GetComponent<Export>().toggleDragV)  && (!sym))
				holdv.Add(i);
				if (!GetComponent<Export>().toggleDragV)
				
					if (sym) holdvSym.Add(i);
			}
		}
		handles = GameObject.FindGameObjectsWithTag("handle");
		
		if(sym) onetime2 = true;
		
		
	}
}
