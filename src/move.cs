/*
 * Moves the object in the XY plane from the Horizontal and Vertical input axes.
 */
using UnityEngine;

[System.Serializable]
public class move : MonoBehaviour {
	
	public float speed;
	
	
	public move() {
		speed = 3;
	}
	
	public virtual void Update () {
		// Horizontal input is subtracted, so a positive axis moves toward -x. Vertical movement
		// runs at half speed.
		var posX = transform.position.x - Input.GetAxis("Horizontal") * Time.deltaTime * speed;
		var posY = transform.position.y + Input.GetAxis("Vertical") * Time.deltaTime * speed/2;
		var newPos = new Vector3(posX,posY,transform.position.z);
		
		transform.position = newPos;
	}
}
