using UnityEngine;

// The editor camera's orbit, pan and zoom around the model. A one-finger drag that starts off the
// model turns the camera around it, or pans it while Export.togglePan is on; two fingers pinch the
// distance. hSliderCamera sets the speed. The camera looks at (xdis, ydis, position.z) from
// distanceCurrent, which eases towards newtarget.
[System.Serializable]
public class zoom : MonoBehaviour {

	public Vector3 position;
	public float x;
	public float y;
	public float xdis;
	public float ydis;
	public float distanceCurrent = 10;
	public float newtarget = 10;
	public float rotateSpeed = 0.3f;
	public float panSpeed = 0.002f;
	public float pinchSpeed = 0.01f;

	bool orbiting;
	float pinchLast;
	float distanceVelocity;

	public virtual void LateUpdate () {
		Export ex = GetComponent<Export>();
		float speed = ex ? ex.hSliderCamera : 1;
		if (Input.touchCount == 1) {
			Touch t = Input.GetTouch(0);
			if (t.phase == TouchPhase.Began) {
				RaycastHit hit;
				orbiting = !Physics.Raycast(camera.ScreenPointToRay(t.position), out hit, Mathf.Infinity);
			} else if (t.phase == TouchPhase.Moved && orbiting) {
				Vector2 d = t.deltaPosition;
				if (ex && ex.togglePan) {
					xdis -= d.x * distanceCurrent * panSpeed * speed;
					ydis -= d.y * distanceCurrent * panSpeed * speed;
				} else {
					x += d.x * rotateSpeed * speed;
					y = Mathf.Clamp(y - d.y * rotateSpeed * speed, -89, 89);
					transform.rotation = Quaternion.AngleAxis(d.x * rotateSpeed * speed, Vector3.up) * transform.rotation * Quaternion.AngleAxis(-d.y * rotateSpeed * speed, Vector3.right);
				}
			} else if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) {
				orbiting = false;
			}
		} else if (Input.touchCount == 2) {
			float apart = (Input.GetTouch(0).position - Input.GetTouch(1).position).magnitude;
			if (Input.GetTouch(0).phase != TouchPhase.Began && Input.GetTouch(1).phase != TouchPhase.Began)
				newtarget = Mathf.Max(0.1f, newtarget - (apart - pinchLast) * pinchSpeed * speed);
			pinchLast = apart;
		}
		distanceCurrent = Mathf.SmoothDamp(distanceCurrent, newtarget, ref distanceVelocity, 0.2f);
		transform.position = new Vector3(xdis, ydis, position.z) - transform.forward * distanceCurrent;
	}
}
