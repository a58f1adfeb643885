/*
 * Ties this child object to one vertex of its parent's shared mesh. Start finds the vertex at the
 * child's position, and each Update moves that vertex to the child's current local position and
 * refreshes the bounds.
 */
using System;
using UnityEngine;

[Serializable]
public class vertscript : MonoBehaviour
{
	public int myID;

	public Mesh collisionMesh;

	public GameObject collisionPlane;

	public int VertID;

	public Vector3[] selectedVerts;

	public int Dist;

	public float sqrLen;

	public vertscript()
	{
		Dist = 1;
	}

	public virtual void Start()
	{
		myID = gameObject.GetInstanceID();
		collisionPlane = transform.parent.transform.gameObject;
		MeshFilter meshFilter = collisionPlane.GetComponent<MeshFilter>();
		collisionMesh = meshFilter.sharedMesh;
		AutoVID();
	}

	public virtual void Update()
	{
		selectedVerts = collisionMesh.vertices;
		selectedVerts[VertID] = collisionPlane.transform.InverseTransformPoint(transform.position);
		collisionMesh.vertices = selectedVerts;
		collisionMesh.RecalculateBounds();
	}

	public virtual void AutoVID()
	{
		int num = 0;
		Vector3[] vertices = collisionMesh.vertices;
		for (int i = 0; i < vertices.Length; i++)
		{
			Vector3 vector = vertices[i];
			// Uses Unity's approximate Vector3 equality. The last matching vertex wins, and with
			// no match VertID keeps its prior value.
			if (collisionPlane.transform.TransformPoint(vector) == transform.position)
			{
				VertID = num;
			}
			num++;
		}
	}
}
