/*
 * Lets the user drag vertices of planeObj's mesh with the left mouse. A click is raycast onto the
 * plane cached at Start and the nearest vertex is chosen; while the button stays down, that vertex
 * follows the cursor.
 */
using System;
using UnityEngine;

[Serializable]
public class VertexDragger : MonoBehaviour
{
	public Transform planeObj;

	private Plane plane;

	private Mesh mesh;

	private Vector3[] verts;

	private Vector3 topRight;

	private Vector3 bottomLeft;

	private bool dragging;

	private int dragVert;

	public Vector3 origin;

	public virtual void Start()
	{
		plane = new Plane(planeObj.up, planeObj.position);
		MeshFilter meshFilter = planeObj.gameObject.GetComponent<MeshFilter>();
		mesh = meshFilter.mesh;
		verts = mesh.vertices;
		topRight = verts[0];
		// The first and last vertices bound the pickable rectangle and are read only once, so
		// dragging never moves that rectangle.
		bottomLeft = verts[verts.Length - 1];
	}

	public virtual void Update()
	{
		float distance;
		if (Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (plane.Raycast(ray, out distance))
			{
				Vector3 point = ray.GetPoint(distance);
				Vector3 localPosition = planeObj.InverseTransformPoint(point);
				dragVert = NearestVert(localPosition);
				dragging = dragVert != -1;
			}
		}
		else if (dragging && Input.GetMouseButton(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (plane.Raycast(ray, out distance))
			{
				Vector3 point2 = ray.GetPoint(distance);
				Vector3 localPosition2 = planeObj.InverseTransformPoint(point2);
				verts[dragVert] = localPosition2;
				// mesh.vertices returns a copy, so the edited array is assigned back for the
				// change to show.
				mesh.vertices = verts;
			}
		}
		else
		{
			dragging = false;
		}
	}

	public virtual int NearestVert(Vector3 pt)
	{
		float single = (pt - verts[0]).sqrMagnitude;
		int num = 0;
		for (int i = 0; i < verts.Length; i++)
		{
			float single2 = (pt - verts[i]).sqrMagnitude;
			if (single2 < single)
			{
				single = single2;
				num = i;
			}
		}
		// Ties keep the lower index. If the nearest vertex lies outside the rectangle the result
		// is -1, so a vertex dragged past the rectangle can't be picked again.
		return PointInPlaneRect(verts[num]) ? num : (-1);
	}

	public virtual bool PointInPlaneRect(Vector3 localPt)
	{
		// Bounds are inclusive: with x limits of -5 and 5, x = 5 passes and x = 6 fails.
		bool flag = localPt.x > topRight.x;
		if (!flag)
		{
			flag = localPt.z > topRight.z;
		}
		if (!flag)
		{
			flag = localPt.x < bottomLeft.x;
		}
		if (!flag)
		{
			flag = localPt.z < bottomLeft.z;
		}
		return !flag;
	}
}
