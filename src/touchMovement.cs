using UnityEngine;

[System.Serializable]
public class touchMovement : MonoBehaviour {
	
	public float speed;
	
	
	public touchMovement() {
		speed = 0.1f;
	}
	
	public virtual void Update () {
		//Input touch move
		if (Input.touchCount > 0) {
			// Only the first touch is read, and the object moves against the finger's drag.
			if (Input.GetTouch(0).phase == TouchPhase.Moved) {
				// Get movement of the finger since last frame
				var touchDeltaPosition = Input.GetTouch(0).deltaPosition;
			
				// Move object across XY plane
				transform.Translate(-touchDeltaPosition.x * speed, -touchDeltaPosition.y * speed, 0);
			}
		}
	}
}
