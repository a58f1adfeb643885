/*
 * Shows a horizontally scrolling row of preview-image buttons, sized from the screen against a
 * 484x322 reference layout. Pressing a button stores its one-based index under the "NewScene"
 * preference and loads the "objexportdata" scene. Update changes scrollPosition from single-finger
 * drags and keeps it easing after release, and OnGUI passes the same field to the scroll view, so
 * changes from either method appear on the next GUI pass.
 */
using UnityEngine;
using System.Linq;

[System.Serializable]
public class SideScrollList : MonoBehaviour {
public Vector2 scrollPosition = Vector2.zero;
public Vector2 rowSize;
 
private int selected = -1;
public float scrollVelocity = 0;
 public Vector2 Windowmargin;
 public Vector2 Windowsize;
 
 
//test
public int test = 0;
 
 
 public Vector2 PWindowmargin;
 public Vector2 PWindowsize;
 
 private float inertiaDuration = 99;
 private int timeTouchPhaseEnded;
 private float yVelocity;
 private float previousDelta;
 
 public Texture2D[] texturepreview;
 
 public float touchTime = 500;
   
private Touch touch;
public GUISkin ListSkin;
 
 public Texture2D pressicon;
 
 public int Screenheightsize = 322;
 public int Screenwidthsize = 484;
 
  /// <summary>
  /// A "Stayawake" preference above 0 keeps the screen on; a missing key reads as 0 and keeps the
  /// system setting.
  /// </summary>
  public void Start () {
   touchTime = 500;
   if (PlayerPrefs.GetInt("Stayawake") > 0){
   Screen.sleepTimeout = SleepTimeout.NeverSleep;
   }else{
   Screen.sleepTimeout = SleepTimeout.SystemSetting;
  }
  }
 
public void OnGUI (){
 
 GUI.skin = ListSkin;
  // Font sizes follow the shorter screen side divided by 20, so 1280x720 gives 36, and they are
  // reassigned only when the button size no longer matches.
  if (GUI.skin.button.fontSize != Mathf.Min(Screen.width, Screen.height) / 20)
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
 GUI.skin.label.fontSize = Mathf.Min(Screen.width, Screen.height) / 20;
}
  // The math is integer and truncates before the float is stored: a screen 1000 pixels wide gives
  // 300000/484 = 619 for the row width.
  rowSize.x = Screen.width*300/Screenwidthsize;
  rowSize.y = Screen.height*300/Screenheightsize;
  
  PWindowsize.y = Screen.height;
  PWindowsize.x = Screen.width;
  
  Windowsize.y = Screen.height;
  Windowsize.x = (Screen.width * texturepreview.Length)*360/Screenwidthsize  ;
  
   Windowmargin.x = -(Screen.width)*150/Screenheightsize;
      
  var row1 = new Rect(0, 0, rowSize.x, rowSize.y);
      GUI.Label( new Rect(Screen.width/3, Screen.height*10/Screenheightsize, Screen.width*200/Screenwidthsize, Screen.height*40/Screenheightsize), pressicon);
      
    scrollPosition = GUI.BeginScrollView(new Rect(Screen.width*PWindowmargin.x/Screenwidthsize, Screen.height*PWindowmargin.y/Screenheightsize, PWindowsize.x, PWindowsize.y), 
  scrollPosition, new Rect(Windowmargin.x, Windowmargin.y, Windowsize.x, Windowsize.y));
  
  for ( var i = 0; i < texturepreview.Length; i++ ) {
   
 if ( GUI.RepeatButton(row1, texturepreview[i])) {
  if(Application.platform == RuntimePlatform.Android){
    // On Android a press counts only within one second of the last touch start. Before any touch,
    // the value 500 set in Start lets presses through until Time.time passes 501.
    if (Time.time <= touchTime+1){
   GUI.color =Color.red;
  	PlayerPrefs.SetInt("NewScene", i+1);
    	Application.LoadLevel("objexportdata");
   }
  }else{
    GUI.color =Color.red;
  	PlayerPrefs.SetInt("NewScene", i+1);
    	Application.LoadLevel("objexportdata");
  }
        GUI.color =Color.white; 
   }
  
   // Each button steps right by its width plus a scaled 20-unit gap, so a screen 1000 pixels wide
   // gives 619 + 41 = 660 pixels.
   row1.x += rowSize.x + Screen.width*20/Screenwidthsize;
  }
  GUI.EndScrollView();
 }

public void Update () {
if (Input.GetKeyDown(KeyCode.Escape)) {
    	Application.LoadLevel("MainMenu");
     	}
     	if (Input.GetKeyDown(KeyCode.Menu)) {
    	Application.Quit();
     	}
     	
     	 if (Input.GetKeyDown(KeyCode.W)){
     	 scrollVelocity = 30;
     	 }
     	 
     	  if (Input.GetKeyDown(KeyCode.R)){
     	   print("trying");
     	   scrollVelocity -= 30; 
     	  }
     	  
     	  if (Input.GetKeyDown(KeyCode.T)){
     	   print("trying");
     	   touchTime = Time.time; 
     	  }
     	 
  // With no finger or more than one, the last drag speed decays toward zero through SmoothDamp and
  // keeps moving the list, which gives inertia.
  if (Input.touchCount != 1) {
   selected = -1;
  if(scrollVelocity != 0){
   float eased;
 		eased = Time.time;
 		eased -= timeTouchPhaseEnded;
 		eased /= inertiaDuration;
 		
     	scrollVelocity = Mathf.SmoothDamp(scrollVelocity, 0, ref yVelocity, Time.deltaTime*15);
 		scrollPosition.x += scrollVelocity;
  }
  return;
 }
 
 touch = Input.touches[0];
   
 if (touch.phase == TouchPhase.Began) {
  previousDelta = 0;
  scrollVelocity = 0;
  touchTime = Time.time;
 }
 else if (touch.phase == TouchPhase.Canceled) {
  selected = -1;
  previousDelta = 0;
 }
 else if (touch.phase == TouchPhase.Moved) {
  selected = -1;
  previousDelta = touch.deltaPosition.x;
  scrollPosition.x += -touch.deltaPosition.x;
  // Content moves opposite to the finger, and this frame's delta is kept as the speed that inertia
  // continues from.
  scrollVelocity = -touch.deltaPosition.x;
 }
 else if (touch.phase == TouchPhase.Ended) {
  if (selected > -1) {
   Debug.Log("Player selected row "+selected);
  }
 }
 }//==Void Udate
}
