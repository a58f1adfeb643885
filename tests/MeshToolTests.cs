using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MeshToolTests
{
	static statusholder Status { get { return Run.Paint.plane.GetComponent<statusholder>(); } }

	// The angle in degrees between two points seen from above (about the y axis).
	static float Turn(Vector3 a, Vector3 b) { return (float)(System.Math.Abs(System.Math.Atan2(a.x * b.z - a.z * b.x, a.x * b.x + a.z * b.z)) * 180 / System.Math.PI); }

	// The lines that select the triangle under the middle of the screen, then pick the tools.
	static string[] Selected(params string[] tools)
	{
		return Run.Then(Run.Then(Run.Tools(2, "Tplus"), "tap 512 384", "wait 2"), Run.Again(new[] { "Tplus" }.Concat(tools).ToArray()));
	}

	// Tplus adds the triangle under the finger with its outline, Tmin takes it away again;
	// the selection box selects the vertices inside it.
	[Fact]
	public void TrianglesAreAddedRemovedAndBoxSelected()
	{
		using (Run run = new Run())
		{
			run.Template(2, Run.Then(Run.Tools(2, "Tplus"), "tap 512 384", "wait 2"));
			int tri = Status.tricount.Single();
			Assert.NotNull(GameObject.Find(tri.ToString()));
			Assert.Equal(3, Run.Paint.holdv.Count);

			run.Template(2, Run.Then(Selected("Tmin"), "tap 512 384", "wait 2"));
			Assert.Empty(Status.tricount);
			Assert.Null(GameObject.Find(tri.ToString()));
			Assert.DoesNotContain("Exception", run.Output);

			// Of two selected triangles, Tmin takes the first with its three corners: Tmove then
			// moves the second one's corners only.
			string[] two = Run.Then(Run.Tools(2, "Tplus"), "tap 512 384", "wait 2", "tap 640 384", "wait 2");
			run.Template(2, Run.Then(Run.Then(Run.Then(two, Run.Again("Tplus", "Tmin")), "tap 512 384", "wait 2"),
				Run.Then(Run.Again("Tmin", "Tmove"), "click xicon", "click yicon", "drag 640 384 700 450 8", "wait 3")));
			int kept = Status.tricount.Single();
			Assert.NotEqual(tri, kept);
			Assert.Equal(3, Run.Model.vertices.Count(p => Mathf.Abs(p.magnitude - 1) > 0.01f));
			Assert.Equal(Run.Model.triangles.Skip(3 * kept).Take(3).OrderBy(i => i), Run.Paint.holdv.OrderBy(i => i));

			// A triangle added after a removal is held once: the uv list is not the selection itself.
			run.Template(2, Run.Then(Run.Then(Run.Then(Selected("Tmin"), "tap 512 384", "wait 2"), Run.Again("Tmin", "Tplus")), "tap 512 384", "wait 2"));
			Assert.Equal(3, Run.Paint.holdv.Count);
			Assert.Equal(3, UVEditorC.list.Count);

			run.Template(2, Run.Then(Run.Tools(2, "selecticon"), "drag 470 340 560 430 6", "wait 2"));
			Assert.NotEmpty(Run.Paint.holdv);
			Assert.Contains(Run.Paint.holdv, i => Run.Model.vertices[i].z < -0.9f);
			Assert.All(Run.Paint.holdv, i => Assert.True(Mathf.Abs(Run.Model.vertices[i].x) < 0.4f && Mathf.Abs(Run.Model.vertices[i].y) < 0.4f));
		}
	}

	// The selected triangle moves along the locked axes, turns, grows and is extruded.
	[Fact]
	public void SelectedTrianglesMoveRotateScaleAndExtrude()
	{
		using (Run run = new Run())
		{
			run.Template(2, Run.Then(Selected("Tmove"), "click xicon", "click yicon", "drag 512 384 600 450 8", "wait 3"));
			Vector3[] moved = Run.Model.vertices.Where(p => Mathf.Abs(p.magnitude - 1) > 0.01f).ToArray();
			Assert.Equal(3, moved.Length);
			Assert.All(moved, p => Assert.True(p.x > 0.3f && p.y > 0.2f && p.z < -0.9f, p.ToString()));

			run.Template(2, "wait 3");
			Vector3[] start = Run.Model.vertices;
			run.Template(2, Run.Then(Selected("Trotate"), "click yicon", "drag 512 384 512 584 10"));
			int[] sel = Run.Paint.holdv.ToArray();
			Assert.All(sel, i => Assert.Equal(1f, Run.Model.vertices[i].magnitude, 3));
			// Every corner turns by the same angle about y, a quarter turn a second of swipe.
			float[] turn = sel.Select(i => Turn(start[i], Run.Model.vertices[i])).ToArray();
			Assert.All(turn, a => Assert.Equal(turn[0], a, 1));
			Assert.InRange(turn[0], 20f, 45f);

			// On a model turned a quarter about y, a swipe across the screen moves no corner along
			// the model's own x axis, which now points away from the camera.
			run.Template(2, Run.Then(Run.Then(Run.Tools(4, "Rotateicon"), "click yicon", "click rotate90icon", "wait 2", "click fileicon", "wait 10",
				"key B", "key B", "wait 2", "click Tplus", "drag 500 200 500 600 4", "wait 60", "tap 512 384", "wait 2"),
				Run.Then(Run.Again("Tplus", "Tmove"), "click xicon", "drag 512 384 600 450 8", "wait 3")));
			Assert.All(Run.Paint.holdv, i => Assert.Equal(start[i].x, Run.Model.vertices[i].x, 3));
			Assert.Contains(Run.Paint.holdv, i => Run.Model.vertices[i].y > start[i].y + 0.1f);

			run.Template(2, Run.Then(Selected("Tscale"), "click xicon", "click yicon", "drag 512 384 512 584 40"));
			Vector3[] v = Run.Model.vertices;
			Assert.True(Vector3.Distance(v[Run.Paint.holdv[0]], v[Run.Paint.holdv[1]]) > 0.22f);

			run.Template(2, Run.Then(Selected(), "click Textrude", "wait 2"));
			Assert.Equal(654, Run.Model.vertexCount);
			Assert.Equal(1206, Run.Model.triangles.Length / 3);
			Assert.True(Status.extruded);
			Assert.All(Run.Paint.holdv, i => Assert.True(Run.Model.vertices[i].z < -1.1f));
		}
	}

	// Subdividing the selected triangle splits it in four (its neighbours in two) and rebuilds
	// the model; center pivot moves the pivot to the middle of the mesh.
	[Fact]
	public void SubdivideSelectedAndCenterPivot()
	{
		using (Run run = new Run())
		{
			run.Template(2, Run.Then(Selected(), "click vertincicon", "wait 60"));
			Assert.Equal(1206, Run.Model.triangles.Length / 3);
			Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "cached", "cachere.dxmd")));

			run.Template(2, Run.Then(Selected(), "click Textrude", "wait 2", "click fileicon", "wait 10", "click centericon", "wait 2"));
			Assert.True(Run.Paint.plane.transform.position.z < -0.05f);
			Assert.Equal(0f, Run.Model.bounds.center.z, 3);
		}
	}

	// The build page's subdivide makes four triangles of each; Rebuild rebuilds the tapped
	// model from the cache file it writes.
	[Fact]
	public void SubdivideAndRebuildTheWholeObject()
	{
		using (Run run = new Run())
		{
			run.Template(1, Run.Then(Run.Tools(5, "vertincicon"), "wait 60"));
			Assert.Equal(48, Run.Model.triangles.Length / 3);

			run.Template(1, Run.Then(Run.Tools(5, "Rebuildicon"), "tap 512 384", "wait 60"));
			string cache = Path.Combine(Application.persistentDataPath, "cached", "cachere.dxmd");
			Assert.StartsWith("# Template1", File.ReadAllText(cache));
			Assert.Equal("Box", Run.Paint.plane.transform.parent.name);
			Assert.Equal(12, Run.Model.triangles.Length / 3);
		}
	}

	// The selected triangles of a model over 1000 vertices are not subdivided.
	[Fact]
	public void SubdivideSelectedStopsAtTheVertexLimit()
	{
		using (Run run = new Run())
		{
			run.Template(2, Run.Then(Run.Tools(5, "vertincicon"), "wait 60", "tap 512 384", "wait 2", "click fileicon", "wait 10", "key B", "key B", "key B", "wait 2", "click Tplus", "click vertincicon", "wait 5"));
			Assert.True(Run.Model.vertexCount > 1000);
			Assert.Equal("Vertices Limit Exceeded", Run.Note);
		}
	}

	// Smooth evens the tapped surface: every vertex of the sphere moves in.
	[Fact]
	public void SmoothEvensTheSurface()
	{
		using (Run run = new Run())
		{
			run.Template(2, Run.Then(Run.Tools(5, "smoothicon"), "tap 512 384", "wait 5"));
			Assert.All(Run.Model.vertices, p => Assert.True(p.magnitude < 0.999f));
		}
	}

	// Undo steps a sculpt back a frame at a time, redo forward again; a move of the object and a
	// paint stroke (kept when Texture AutoSave is on) are undone too.
	[Fact]
	public void UndoAndRedoStepThroughTheEdits()
	{
		using (Run run = new Run())
		{
			run.Template(2, "wait 3", "hold 512 384 4", "wait 2");
			float sculpted = Run.Model.vertices.Max(p => p.magnitude);
			run.Template(2, "wait 3", "hold 512 384 4", "wait 2", "click UndoButton", "click UndoButton", "click UndoButton", "click UndoButton", "wait 1");
			Assert.Equal(1f, Run.Model.vertices.Max(p => p.magnitude), 3);
			run.Template(2, "wait 3", "hold 512 384 4", "wait 2", "click UndoButton", "click UndoButton", "click UndoButton", "click UndoButton", "click RedoButton", "click RedoButton", "click RedoButton", "click RedoButton", "wait 1");
			Assert.Equal(sculpted, Run.Model.vertices.Max(p => p.magnitude), 3);

			string[] moved = Run.Then(Run.Tools(4, "Moveicon"), "hold 512 384 3", "drag 512 384 700 384 8", "wait 2");
			run.Template(1, moved);
			float x = Run.Paint.plane.transform.parent.position.x;
			run.Template(1, Run.Then(moved, Enumerable.Repeat("click UndoButton", 12).ToArray()));
			Assert.True(x > 0.5f && Run.Paint.plane.transform.parent.position.x == 0, x + " " + Run.Paint.plane.transform.parent.position.x);

			PlayerPrefs.SetInt("AutoSave", 1);
			run.Template(2, Run.Then(Run.Tools(3, "Colorpaint"), "tap 512 384", "wait 2"));
			Texture2D painted = (Texture2D)Run.Paint.plane.renderer.material.mainTexture;
			Assert.Contains(painted.GetPixels(), c => c == Color.blue);
			run.Template(2, Run.Then(Run.Tools(3, "Colorpaint"), "tap 512 384", "wait 2", "click UndoButton", "wait 1"));
			Assert.All(((Texture2D)Run.Paint.plane.renderer.material.mainTexture).GetPixels(), c => Assert.Equal(Color.white, c));
		}
	}

	// The UV editor (doUV on) projects, translates and restores the uvs.
	[Fact]
	public void UvEditorProjectsMovesAndRestores()
	{
		using (Run run = new Run())
		{
			run.Inspector = new[] { "Export.doUV=true" };
			run.Template(2, "wait 3");
			Vector2[] before = Run.Model.uv;
			string[] uvPage = { "wait 3", "click fileicon", "wait 10", "key V", "key V", "wait 2" };
			run.Template(2, Run.Then(uvPage, "click planaruv", "wait 1"));
			Vector2[] planar = Run.Model.uv;
			Assert.Equal(0.5f, planar[0].x, 2);
			Assert.Equal(0f, planar[0].y, 2);

			run.Template(2, Run.Then(uvPage, "drag 900 100 900 450 5", "wait 2", "click Translate", "click plus", "wait 1"));
			Assert.Equal(before[5].x + 1, Run.Model.uv[5].x, 3);

			run.Template(2, Run.Then(uvPage, "click sphereuv", "click restoreuv", "wait 1"));
			Assert.Equal(before, Run.Model.uv);
		}
	}
}
