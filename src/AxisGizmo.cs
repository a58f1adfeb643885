/*
 * Draws three coloured axis lines from the painted plane's origin along its local right, up and
 * forward directions, using immediate-mode GL after the camera renders. Each frame, the Export
 * component's toggleGizmo decides whether the plane from PaintVertices is the target. If it is,
 * the end points are recomputed and a line material, built only once, is set before the lines are
 * emitted.
 */
using UnityEngine;

[System.Serializable]
public class AxisGizmo: MonoBehaviour {
	public Transform target;
	public Material lineMaterial;
	public Vector3 xAxisEnd;
	public Vector3 yAxisEnd;
	public Vector3 zAxisEnd;
	public float handleLength = 3;

	public void Start(){
	}

	public void OnPostRender() {
		if(gameObject.GetComponent<Export>().toggleGizmo==true){
			target=gameObject.GetComponent<PaintVertices>().plane.transform;
		}else{
			target=null;
		}
		if (target) {
			// Each end is the target's position plus its local axis scaled by handleLength, so an
			// unrotated target at the origin with a length of 3 gives an x end of (3,0,0).
			xAxisEnd = target.transform.position + target.transform.TransformDirection (Vector3.right * handleLength);
			yAxisEnd = target.transform.position + target.transform.TransformDirection (Vector3.up * handleLength);
			zAxisEnd = target.transform.position + target.transform.TransformDirection (Vector3.forward * handleLength);
			
			CreateLineMaterial();
			// set the current material
			lineMaterial.SetPass(0);

			// In GL.LINES mode each pair of vertices forms one segment, so the three pairs below
			// give three separate lines from the shared origin.
			GL.Begin(GL.LINES);
			GL.Color(Color.red);
			GL.Vertex3(target.transform.position.x, target.transform.position.y, target.transform.position.z );
			GL.Vertex3(xAxisEnd.x,xAxisEnd.y,xAxisEnd.z);
			GL.Color(new Color(0,1,0,0.5f));
			GL.Vertex3(target.transform.position.x, target.transform.position.y, target.transform.position.z );
			GL.Vertex3(yAxisEnd.x,yAxisEnd.y,yAxisEnd.z);
			GL.Color(new Color(0,0,1,0.5f));
			GL.Vertex3(target.transform.position.x, target.transform.position.y, target.transform.position.z );
			GL.Vertex3(zAxisEnd.x,zAxisEnd.y,zAxisEnd.z);
			GL.End();	
		}
	}
	
	public void CreateLineMaterial() {
		if (!lineMaterial) {
			lineMaterial = new Material( 
			                            "Shader \"Lines/Colored Blended\" {" +
			                                "SubShader { Pass { " +
			                                "    ZWrite Off Cull Off Fog { Mode Off } " +
			                                "    BindChannels {" +
			                                "      Bind \"vertex\", vertex Bind \"color\", color }"+
			                                "} } }");
			lineMaterial.hideFlags = HideFlags.HideAndDontSave;
			lineMaterial.shader.hideFlags = HideFlags.HideAndDontSave;
		}
	}
	

	public void Update() {
	}
	
	public void Main () {
	}
}
