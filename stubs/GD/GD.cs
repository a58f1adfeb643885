// Plain stand-in for the GD half-edge mesh library (GDController, HEMesh, MeshBuildThreaded,
// MeshBuildUtil, MeshSelection), which cannot be had: the types keep the mesh, its vertex count and
// the selection; extrude leaves the mesh as it is.
using System.Collections.Generic;
using UnityEngine;

public class MeshSelection
{
	public List<int> selectedTriangles = new List<int>();
}

public class HEMesh
{
	public int vertexCount;
	public Mesh mesh;

	public HEMesh() { }
	public HEMesh(Mesh mesh) { this.mesh = mesh; vertexCount = mesh ? mesh.vertexCount : 0; }

	public class HEMeshUtils
	{
		public static HEMesh extrude(GDController controller, List<int> triangles) { return controller.hemesh; }
	}
}

public class GDController
{
	public Mesh mesh;
	public HEMesh hemesh;
	public MeshSelection selection = new MeshSelection();

	public GDController(GameObject go)
	{
		MeshFilter f = go ? go.GetComponent<MeshFilter>() : null;
		mesh = f ? f.mesh : null;
	}
}

public class MeshBuildThreaded
{
	public Mesh m;
	public HEMesh BuildThreaded() { return new HEMesh(m); }
}

namespace GD.Meshes.Generic
{
	public class MeshBuildUtil
	{
		public static HEMesh Build(Mesh mesh, HEMesh target) { return new HEMesh(mesh); }
		public static HEMesh BuildThreaded(Mesh mesh, HEMesh target) { return new HEMesh(mesh); }
	}
}
