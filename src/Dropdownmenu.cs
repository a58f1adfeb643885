/*
 * Shows a File button that toggles a one-column Import/Export list inside a small scroll view.
 * When Export becomes the selection, it calls exportobj on a component fetched from scriptholder.
 */
using UnityEngine;

[System.Serializable]
public class Dropdownmenu : MonoBehaviour {
	public GameObject scriptholder;
	public bool showDropdown;
	public string[] dropdownStrings;
	public int dropdownGridInt;
	/// <summary>
	/// Holds the grid index from the previous OnGUI pass, so a change of selection can be told
	/// apart from one that stays the same.
	/// </summary>
	public int lastSelection;
	public Vector2 scrollViewVector;
	
	public Dropdownmenu() {
		dropdownStrings = new string[] { "Import", "Export"};
		scrollViewVector = Vector2.zero;
	}
	
	public virtual void Start () {
		
	}
	
	public virtual void Update () {
		
	}
	
	public virtual void OnGUI () {
		if(GUI.Button(new Rect(1,1,80,20),"File")){
			showDropdown = !showDropdown;
			lastSelection = dropdownGridInt;
		}
		if(showDropdown){
			// The 80x60 content sits in a 100x60 view at y 25, just under the File button.
			scrollViewVector = GUI.BeginScrollView(new Rect(0,25,100,60), scrollViewVector, new Rect(0,0,80,60));
			dropdownGridInt = GUI.SelectionGrid(new Rect(0,0,80,50), dropdownGridInt, dropdownStrings, 1);
			if (dropdownGridInt != lastSelection) {
				showDropdown = true;
			}
			GUI.EndScrollView();
		}
		// exportobj runs once when Export is chosen. scriptholder must carry an Export component.
		if(dropdownGridInt == 1 && lastSelection != 1){
			Export exportscript = null;
    		exportscript  = (Export)scriptholder.GetComponent("Export");
    		exportscript.exportobj();
		}
		// Because this runs at the end of every pass, Export fires again only after the index has
		// left 1 and returned.
		lastSelection = dropdownGridInt;
	}
}
