/*
 * While the left mouse button is held, moves one vertex of the plane held by the main camera's
 * PaintVertices to this object's position. Start caches that plane's mesh and normals. AutoVID
 * separately finds this object's vertex index in the across, left and right planes by world
 * position.
 */
using System;
using UnityEngine;

[Serializable]
public class vertscriptPlane : MonoBehaviour
{
	public int myID;

	public GameObject collisionPlane;

	public int VertID;

	public int Dist;

	public float sqrLen;

	public bool isSelected;

	public bool isActive;

	public Transform collisionBox;

	public Mesh collisionMesh;

	public int[] collisionMeshVIDs;

	public Mesh acrossPlaneMesh;

	public Mesh rightPlaneMesh;

	public Mesh leftPlaneMesh;

	public Vector3[] meshnorm;

	public GameObject acrossPlane;

	public GameObject rightPlane;

	public GameObject leftPlane;

	public int acrossPlaneVID;

	public int rightPlaneVID;

	public int leftPlaneVID;

	public Vector3 currentPosition;

	private Vector3[] selectedVerts;

	public vertscriptPlane()
	{
		Dist = 1;
		collisionMeshVIDs = new int[3];
		selectedVerts = new Vector3[4];
	}

	public virtual void Start()
	{
		acrossPlane = Camera.mainCamera.GetComponent<PaintVertices>().plane;
		MeshFilter meshFilter = acrossPlane.GetComponent<MeshFilter>();
		acrossPlaneMesh = meshFilter.mesh;
		meshnorm = acrossPlaneMesh.normals;
		myID = gameObject.GetInstanceID();
	}

	public virtual void Update()
	{
		if (!Input.GetMouseButton(0))
		{
			return;
		}
		selectedVerts = acrossPlaneMesh.vertices;
		// The index comes from VertID, while AutoVID stores its results in other fields.
		selectedVerts[VertID] = acrossPlane.transform.InverseTransformPoint(transform.position);
		acrossPlaneMesh.vertices = selectedVerts;
	}

	public virtual void AutoVID()
	{
		// Needs leftPlane, rightPlane and their meshes set, since Start assigns only the across
		// plane. In each loop the last matching vertex wins, and a plane with no match keeps its
		// old index.
		int num = 0;
		Vector3[] vertices = acrossPlaneMesh.vertices;
		for (int i = 0; i < vertices.Length; i++)
		{
			Vector3 vector = vertices[i];
			if (acrossPlane.transform.TransformPoint(vector) == transform.position)
			{
				acrossPlaneVID = num;
			}
			num++;
		}
		num = 0;
		Vector3[] vertices2 = leftPlaneMesh.vertices;
		for (int j = 0; j < vertices2.Length; j++)
		{
			Vector3 vector2 = vertices2[j];
			if (leftPlane.transform.TransformPoint(vector2) == transform.position)
			{
				leftPlaneVID = num;
			}
			num++;
		}
		num = 0;
		Vector3[] vertices3 = rightPlaneMesh.vertices;
		for (int k = 0; k < vertices3.Length; k++)
		{
			Vector3 vector3 = vertices3[k];
			if (rightPlane.transform.TransformPoint(vector3) == transform.position)
			{
				rightPlaneVID = num;
			}
			num++;
		}
	}
}
