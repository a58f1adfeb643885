/*
 * Lets the user spin this object about its up axis by dragging horizontally, then keeps it turning
 * after release at a speed that shrinks each frame.
 */
using UnityEngine;

[System.Serializable]
public class RotateThrow:MonoBehaviour {
	public float rotateSpeed=10;
	public float rotationDamping=0.8f;
	private bool autoRotate;
	private Quaternion oldRotation;
	private Quaternion newRotation;
	private float throwSpeed;

	public void Awake(){
		autoRotate=true;
	}

	public void OnMouseDown(){
		autoRotate=false;
	}

	public void OnMouseUp(){
		autoRotate=true;
	}

	public void LateUpdate(){
		ObjRotate();
	}

	public void ObjRotate(){


		if (autoRotate==false){
			var mouseX= Input.GetAxis("Mouse X");
			transform.Rotate(Vector3.up*-(mouseX)*rotateSpeed);
			newRotation=transform.rotation;
			if(mouseX>=0){
				throwSpeed=-Quaternion.Angle(newRotation,oldRotation);
			}else{
				throwSpeed=Quaternion.Angle(newRotation,oldRotation);
			}
			oldRotation=newRotation;
		}else if(autoRotate==true){
			// After release, the last per-frame angle is multiplied by rotationDamping each frame:
			// at 0.8 it goes 10, then 8, then 6.4 degrees, and it stops once it is within 0.01.
			if(throwSpeed>0.01f || throwSpeed<-0.01f){
				throwSpeed=throwSpeed*rotationDamping;
				transform.Rotate(Vector3.up*throwSpeed);
			}
		}

	}

	public void Main () {
	}
}
