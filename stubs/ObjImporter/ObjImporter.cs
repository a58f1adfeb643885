// Stand-in for the community ObjImporter script, written from its caller (Export.importobj): reads
// an OBJ file into one Mesh, all its objects together (the parsing is ObjReader's).
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class ObjImporter
{
	public Mesh ImportFile(string filePath)
	{
		List<CombineInstance> parts = new List<CombineInstance>();
		foreach (Result r in ObjReader.use.ReadFile(File.ReadAllText(filePath)))
			if (r.succeeded) parts.Add(new CombineInstance { mesh = r.objMesh, transform = Matrix4x4.identity });
		Mesh m = new Mesh { name = Path.GetFileNameWithoutExtension(filePath) };
		m.CombineMeshes(parts.ToArray());
		return m;
	}
}
