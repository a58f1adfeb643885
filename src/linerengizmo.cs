/*
 * Draws one axis handle of the painted plane with a LineRenderer, picking the x, y or z axis by
 * the select string while cam's Export toggleGizmo is on.
 */
using UnityEngine;

[System.Serializable]
public class linerengizmo: MonoBehaviour {
	public Color StartColor = Color.yellow;
	public Color EndColor = Color.red;
	public int lengthOfLineRenderer = 2;
	public Transform target;
	public Vector3 xAxisEnd;
	public Vector3 yAxisEnd;
	public Vector3 zAxisEnd;
	public string select;
	public float handleLength = 3;
	public GameObject cam;
		
	public void Start() {
        LineRenderer lineRenderer = gameObject.AddComponent<LineRenderer>();
		lineRenderer.material = new Material(Shader.Find("Particles/Additive"));
		lineRenderer.SetColors(StartColor, EndColor);
		lineRenderer.SetWidth(0.2f, 0.2f);
		lineRenderer.SetVertexCount(lengthOfLineRenderer);
	}
		
	public void Update() {
		LineRenderer lineRenderer = GetComponent<LineRenderer>();
		if(cam.GetComponent<Export>().toggleGizmo==true){
			lineRenderer.enabled=true;
			target=cam.GetComponent<PaintVertices>().plane.transform;
		}else{
			lineRenderer.enabled=false;
			target=null;
		}
		if (target) {
			Vector3 d=cam.transform.position - target.transform.position;
			// Length and end width grow with camera distance so the handle keeps a similar
			// on-screen size: at a distance of 10 the line is 10 long and tapers from 0 to 1 wide.
			handleLength=1f*d.magnitude;
			float dy=0.2f *d.magnitude/2;
			lineRenderer.SetWidth(0,dy);
			xAxisEnd = target.transform.position + target.transform.TransformDirection (Vector3.right * handleLength);
			yAxisEnd = target.transform.position + target.transform.TransformDirection (Vector3.up * handleLength);
			zAxisEnd = target.transform.position + target.transform.TransformDirection (Vector3.forward * handleLength);
			lineRenderer.SetPosition (0,target.transform.position);
			// If select matches none of x, y or z, the end point keeps its previous position.
			if(select=="x")
				lineRenderer.SetPosition (1, xAxisEnd);
			if(select=="y")
				lineRenderer.SetPosition (1, yAxisEnd);
			if(select=="z")
				lineRenderer.SetPosition (1, zAxisEnd);
		}
	}
		
	public void Main () {
	}
}
