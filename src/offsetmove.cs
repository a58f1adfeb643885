/*
 * Drags this object with the left mouse button, keeping the grab offset and screen depth measured
 * on the last frame before the press.
 */
using UnityEngine;


public class offsetmove : MonoBehaviour {
 public Vector3 screenPoint;
public Vector3 offset;            

public void Start () {
}

public void Update () {
 if (!Input.GetMouseButton(0)) {
    screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
  offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
   }
 
  // The stored offset keeps the object from jumping to the cursor.
  if (Input.GetMouseButton(0)) {
  var curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
  var curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
  transform.position = curPosition;
  }
 
}
}
