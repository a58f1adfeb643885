/*
 * Draws two draggable windows on every GUI pass. Each has a button that raises the other window,
 * so the ids passed to GUI.Window must match the ids given to BringWindowToFront.
 */
using UnityEngine;

[System.Serializable]
public class Dragwindow : MonoBehaviour {
	
	private Rect windowRect;
	private Rect windowRect2;
	
	public Dragwindow() {
		windowRect = new Rect (20, 20, 120, 50);
		windowRect2 = new Rect(80, 20, 120, 50);
	}
	
	public virtual void OnGUI () {
	
		// GUI.Window returns the rect after any drag, and storing it back keeps the new position
		// on the next pass. Without it, the window would snap back.
		windowRect = GUI.Window (0, windowRect, DoMyFirstWindow, "First");
		windowRect2 = GUI.Window (1, windowRect2, DoMySecondWindow, "Second");
	
	}
	
	public virtual void DoMyFirstWindow (int windowID) {
		if (GUI.Button (new Rect (10, 20, 100, 20), "Bring to front"))
			GUI.BringWindowToFront (1);
	
		// Make the windows be draggable.
		GUI.DragWindow (new Rect (0, 0,10000, 20));
	}
	
	public virtual void DoMySecondWindow (int windowID) {
		if (GUI.Button (new Rect (10, 20, 100, 20), "Bring to front"))
			GUI.BringWindowToFront (0);
		GUI.DragWindow (new Rect (0, 0, 10000, 20));
	}
}
