// Stand-in for the Vectrosity line-drawing plugin: it draws nothing; a line keeps its points,
// material and width.
using UnityEngine;

namespace Vectrosity
{
	public enum LineType { Continuous = 0 }
	public enum Visibility { Dynamic = 0 }
	public enum Brightness { None = 1 }

	public class VectorLine
	{
		public string name;
		public Vector2[] points2;
		public Vector3[] points3;
		public Material material;
		public Color color = Color.white;
		public float lineWidth;
		public LineType lineType;

		public VectorLine(string lineName, Vector2[] linePoints, Material lineMaterial, float width, LineType lineType)
		{
			name = lineName; points2 = linePoints; material = lineMaterial; lineWidth = width; this.lineType = lineType;
		}
		public VectorLine(string lineName, Vector3[] linePoints, Color color, Material lineMaterial, float width)
		{
			name = lineName; points3 = linePoints; this.color = color; material = lineMaterial; lineWidth = width;
		}
	}

	public static class VectorManager
	{
		public static bool useDraw3D { get; set; }
		/// <summary>
		/// The body is empty, so the line is not tied to the GameObject, while Vectrosity makes the
		/// line follow the object's transform.
		/// </summary>
		public static void ObjectSetup(GameObject go, VectorLine line, Visibility visibility, Brightness brightness) { }
	}
}
