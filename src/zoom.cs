using UnityEngine;

// The editor camera's zoom, pan and orbit around the model, with two fingers as the Legend says: a
// pinch zooms; moving both fingers pans, or turns the camera round the model while Export.togglePan
// is on. hSliderCamera sets the speed. The camera looks at (xdis, ydis, position.z) from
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
	const float rotateSpeed = 0.3f;
	const float panSpeed = 0.002f;
	const float pinchSpeed = 0.01f;

	float distanceVelocity;

	public virtual void LateUpdate () {
		Export ex = GetComponent<Export>();
		float speed = ex ? ex.hSliderCamera : 1;
		if (Input.touchCount == 2 && Input.GetTouch(0).phase == TouchPhase.Moved && Input.GetTouch(1).phase == TouchPhase.Moved) {
			Touch a = Input.GetTouch(0), b = Input.GetTouch(1);
			float apart = (a.position - b.position).magnitude;
			float before = ((a.position - a.deltaPosition) - (b.position - b.deltaPosition)).magnitude;
			newtarget = Mathf.Max(0.1f, newtarget - (apart - before) * pinchSpeed * speed);
			Vector2 d = (a.deltaPosition + b.deltaPosition) * 0.5f;
			if (ex && ex.togglePan) {
				x += d.x * rotateSpeed * speed;
				y = Mathf.Clamp(y - d.y * rotateSpeed * speed, -89, 89);
				transform.rotation = Quaternion.AngleAxis(d.x * rotateSpeed * speed, Vector3.up) * transform.rotation * Quaternion.AngleAxis(-d.y * rotateSpeed * speed, Vector3.right);
			} else {
				xdis -= d.x * distanceCurrent * panSpeed * speed;
				ydis -= d.y * distanceCurrent * panSpeed * speed;
			}
		}
		distanceCurrent = Mathf.SmoothDamp(distanceCurrent, newtarget, ref distanceVelocity, 0.2f);
		transform.position = new Vector3(xdis, ydis, position.z) - transform.forward * distanceCurrent;
	}
}
