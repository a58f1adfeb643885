/*
 * Shows frames per second, the reciprocal of the smoothed frame time, in a label at the screen's
 * right edge.
 */
using UnityEngine;


[System.Serializable]
public class FPSCounter: MonoBehaviour {
	public int xPos;
	public int yPos;
	public int wide;
	public int high;
	private float fps;
	public void Update(){

		fps = 1.0f / Time.smoothDeltaTime;
	}

	public void OnGUI(){
		GUI.Label(new Rect(Screen.width-wide, yPos, wide, high), fps.ToString());

	}

	public void Main () {
	}
}
