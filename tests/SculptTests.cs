using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SculptTests
{
	static float[] Radii(Mesh m) { return m.vertices.Select(v => v.magnitude).ToArray(); }

	// A press pulls the surface under the finger out; with a negative pull it pushes it in;
	// the back of the model stays; symmetry mirrors the stroke.
	[Fact]
	public void SculptPullsAndPushesUnderTheFinger()
	{
		using (Run run = new Run())
		{
			run.Template(2, "wait 3", "hold 512 384 10");
			Vector3[] v = Run.Model.vertices;
			Assert.True(v.Where(p => p.z < -0.9f).Max(p => p.magnitude) > 1.1f);
			Assert.All(v.Where(p => p.z > 0), p => Assert.Equal(1f, p.magnitude, 3));

			run.Template(2, Run.Then(Run.Tools(1, "settingsVicon"), "slide -1 1", "click settingsVicon", "wait 2", "hold 512 384 10"));
			Assert.True(Run.Model.vertices.Min(p => p.magnitude) < 0.9f);

			run.Template(2, "wait 3", "click SymmetryIcon", "hold 580 384 10");
			v = Run.Model.vertices;
			Vector3 right = v.OrderByDescending(p => p.magnitude).First(p => p.x > 0);
			Assert.True(right.magnitude > 1.1f);
			Assert.Contains(v, p => p.x < 0 && Mathf.Abs(p.magnitude - right.magnitude) < 0.05f);
		}
	}

	// Move vertices moves the vertices under the finger along the locked axes only, and only
	// while the finger is there: nothing moves where it never was.
	[Fact]
	public void MoveVerticesKeepsToTheLockedAxes()
	{
		using (Run run = new Run())
		{
			run.Template(3, Run.Then(Run.Tools(1, "MoveVicon", "PushPullicon"), "click zicon", "drag 640 450 700 450 6", "wait 20"));
			Vector3[] v = Run.Model.vertices;
			Assert.Contains(v, p => p.z < -0.1f && p.x > 0.4f);
			Assert.All(v, p => Assert.Equal(0, Mathf.Round(p.x * 4) - p.x * 4, 3));
			Assert.Equal(0f, v.First(p => p.x == 0 && p.y == 0).z);

			run.Template(3, Run.Then(Run.Tools(1, "MoveVicon", "PushPullicon"), "drag 640 450 700 450 6"));
			Assert.Equal("Select Any Axis", Run.Note);
			Assert.All(Run.Model.vertices, p => Assert.Equal(0f, p.z));
		}
	}

	// The grabbed group of vertices follows the finger.
	[Fact]
	public void VertexGrabDragsTheGroupUnderTheFinger()
	{
		using (Run run = new Run())
		{
			run.Template(2, Run.Then(Run.Tools(1, "VertGrabicon"), "hold 512 384 3", "drag 512 384 700 500 10"));
			Vector3[] moved = Run.Model.vertices.Where(p => Mathf.Abs(p.magnitude - 1) > 0.01f).ToArray();
			Assert.NotEmpty(moved);
			Assert.All(moved, p => Assert.True(p.x > 0.5f && p.y > 0.3f, p.ToString()));
		}
	}

	// The falloff shapes the brushes weigh vertices by: 1 at the centre, down to 0 at the radius.
	[Fact]
	public void FalloffShapes()
	{
		PaintVertices pv = new GameObject("brush").AddComponent<PaintVertices>();
		Assert.Equal(0.5f, PaintVertices.LinearFalloff(0.5f, 1f), 4);
		Assert.Equal(0f, PaintVertices.LinearFalloff(2f, 1f));
		Assert.Equal(0.75f, pv.NeedleFalloff(0.5f, 1f), 4);
		Assert.True(PaintVertices.GaussFalloff(0f, 1f) > 0.9f && PaintVertices.GaussFalloff(1f, 1f) < 0.01f);
		Assert.True(PaintVertices.GaussFalloff(0.5f, 1f) < pv.NeedleFalloff(0.5f, 1f));
	}
}
