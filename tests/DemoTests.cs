using System.Linq;
using UnityEngine;
using Xunit;

public class DemoTests
{
	static Mesh MeshOf(string name) { return GameObject.Find(name).GetComponent<MeshFilter>().mesh; }

	// Example1 builds an object from its OBJ text.
	[Fact]
	public void Example1BuildsTheObjObjects()
	{
		using (Run run = new Run())
		{
			run.Play("Demos", "wait 2");
			Assert.Equal(4, MeshOf("Obj: Wedge").vertexCount);
			Assert.False(GameObject.Find("Example1").GetComponent<Example1>().loadingText.active);
		}
	}

	// Key 1 merges the child meshes into the parent's and hides the children.
	[Fact]
	public void Key1MergesTheChildMeshes()
	{
		using (Run run = new Run())
		{
			run.Play("Demos", "key 1");
			Mesh merged = MeshOf("Combiner");
			Assert.Equal(48, merged.vertexCount);
			Assert.Equal(1.5f, merged.bounds.size.y, 3);
			Assert.False(GameObject.Find("Combiner").transform.GetChild(0).gameObject.activeSelf);
		}
	}

	// The picker samples its image (blank: white), a touch paints the hit triangle's vertex
	// colours with it (before a pick: the empty colour), over any object a touch can hit; R clears
	// them, A turns the target; colorchange grades red to green upwards.
	[Fact]
	public void VertexColoursArePickedPaintedAndCleared()
	{
		using (Run run = new Run())
		{
			run.Play("Demos", "tap 246 550", "hold 512 384 3", "hold 778 550 3", "tap 512 384", "wait 1", "hold 534 406 3");
			Assert.DoesNotContain("Exception", run.Output);
			Assert.Equal(3, GameObject.Find("PaintTarget").GetComponent<MeshCollider>().sharedMesh.colors.Count(c => c != Color.white));
			run.Play("Demos", "tap 100 700", "click colorPicker", "key R", "tap 246 550", "key a");
			Mesh target = GameObject.Find("PaintTarget").GetComponent<MeshCollider>().sharedMesh;
			Assert.Equal(3, target.colors.Count(c => c == Color.white));
			Assert.Equal(2.5f, GameObject.Find("PaintTarget").transform.rotation.eulerAngles.y, 2);
			run.Play("Demos", "click colorPicker", "slide 0.25");
			Assert.Equal(new Color(1, 1, 0.25f, 1), Camera.main.GetComponent<colorpicker>().colorpick);
			run.Play("Demos", "tap 100 700", "click colorPicker", "key R", "tap 246 550", "key R");
			Assert.All(GameObject.Find("PaintTarget").GetComponent<MeshCollider>().sharedMesh.colors, c => Assert.Equal(new Color(0, 0, 0, 0), c));
			Mesh graded = MeshOf("Gradient");
			Assert.Equal(Color.Lerp(Color.red, Color.green, graded.vertices[8].y), graded.colors[8]);
		}
	}

	// VertexDragger drags the nearest vertex of its plane; the handle grid grabs vertices with
	// handles; vertscriptPlane puts a plane vertex at its own position while the finger is down.
	[Fact]
	public void VertexDraggersMoveVertices()
	{
		using (Run run = new Run())
		{
			run.Play("Demos", "drag 512 151 600 200 6");
			Assert.Contains(MeshOf("DragPlane").vertices, p => p.x < -0.5f && Mathf.Abs(p.z) > 0.3f);
			Assert.Equal(new Vector3(1, 0.5f, 0), MeshOf("VertPlane").vertices[0]);

			// A tap on the grid puts a handle on each vertex; the handle of vertex (1/3, 1/3) sits at
			// screen point (534, 406) and drags its neighbours up and to the right.
			run.Play("Demos", "tap 512 384", "wait 1", "hold 534 406 2", "drag 534 406 580 440 6", "wait 1");
			Assert.Equal(16, GameObject.FindGameObjectsWithTag("handle").Length);
			Vector3[] grid = MeshOf("HandleGrid").vertices;
			Assert.Equal(new Vector3(-1, -1, 0), grid[0]);
			Assert.True(grid[15].x > 1.2f && grid[15].y > 1.2f, grid[15].ToString());
		}
	}

	// Key 3 builds the half-edge mesh of the object and extrudes triangle 3 (its corners lifted
	// off the plane, three walls), key 4 then moves triangle 1 of that mesh by one.
	[Fact]
	public void Keys3And4MoveTriangleOne()
	{
		using (Run run = new Run())
		{
			run.Play("Demos", "wait 1");
			Vector3[] before = MeshOf("Extruder").vertices;
			run.Play("Demos", "key 3", "key 4");
			Mesh m = MeshOf("Extruder");
			testthreaded t = GameObject.Find("Extruder").GetComponent<testthreaded>();
			Assert.Equal(before.Length + 3, t.Vholder.Length);
			Assert.Equal(m.triangles.Length, t.Tholder.Length);
			Assert.Equal(8 * 3 + 18, t.Tholder.Length);
			Assert.All(t.Tholder.Skip(9).Take(3), i => Assert.True(i >= before.Length && t.Vholder[i].z != 0));
			foreach (int i in m.triangles.Skip(3).Take(3)) Assert.Equal(before[i] + Vector3.one, m.vertices[i]);
		}
	}

	// The changebumpmap script gives its object a normal map of its texture, tiled with it.
	[Fact]
	public void ChangebumpmapMakesANormalMap()
	{
		using (Run run = new Run())
		{
			run.Play("Demos", "wait 1");
			Material m = GameObject.Find("Bumpy").renderer.material;
			Texture2D normal = (Texture2D)m.GetTexture("_BumpMap");
			Assert.Equal(m.mainTexture.width, normal.width);
			Assert.Equal(1f, normal.GetPixel(2, 2).b, 2);
			Assert.Equal(new Vector2(2, 2), m.GetTextureScale("_BumpMap"));
		}
	}

	// The move script follows the keys, touchMovement and offsetmove the finger; RotateThrow turns
	// with a press and, let go, spins on and slows.
	[Fact]
	public void MoversAndTheThrownSpinner()
	{
		using (Run run = new Run())
		{
			run.Play("Demos", "key d", "drag 100 100 200 150 4");
			Assert.Equal(-0.15f, GameObject.Find("Mover").transform.position.x, 3);
			Assert.Equal(new Vector3(-10, -5, 0), GameObject.Find("TouchMover").transform.position);
			Vector3 o = GameObject.Find("OffsetMover").transform.position;
			Assert.True(o.x > 2 && o.y > 1, o.ToString());

			run.Play("Demos", "drag 778 550 700 550 4");
			Transform spinner = GameObject.Find("Spinner").transform;
			float a = spinner.rotation.eulerAngles.y;
			run.Play("Demos", "drag 778 550 700 550 4", "wait 3");
			float b = GameObject.Find("Spinner").transform.rotation.eulerAngles.y;
			run.Play("Demos", "drag 778 550 700 550 4", "wait 40");
			float c = GameObject.Find("Spinner").transform.rotation.eulerAngles.y;
			Assert.True(a > 0 && b > a && c > b && c - b < 3 * (b - a), a + " " + b + " " + c);
		}
	}

	// The wave line's points lie on the wave, buildamesh builds its triangle, the windows move
	// with a drag on their title bar, objholder keeps room for its meshes.
	[Fact]
	public void WaveMeshWindowsAndHolder()
	{
		using (Run run = new Run())
		{
			run.Play("Demos", "drag 50 738 250 638 6", "show");
			LineRenderer line = GameObject.Find("WaveLine").GetComponent<LineRenderer>();
			Assert.Equal(20, line.positions.Length);
			Assert.Equal(Mathf.Cos(5 + Time.time), line.positions[5].y, 1);
			Assert.Equal(3, MeshOf("test").vertexCount);
			Assert.Contains("Window (220,120,120,50) First", run.Output);
			Assert.Contains("Window (80,20,120,50) Second", run.Output);

			// Where the title bars overlap, a drag moves the front window only: Second, drawn last,
			// then the one that a "Bring to front" button put in front.
			string[] drag = { "drag 110 738 160 708 6", "show" };
			run.Play("Demos", drag);
			Assert.Contains("Window (20,20,120,50) First", run.Output);
			Assert.Contains("Window (130,50,120,50) Second", run.Output);
			run.Play("Demos", Run.Then(new[] { "click \"Bring to front\" 2" }, drag));
			Assert.Contains("Window (70,50,120,50) First", run.Output);
			Assert.Contains("Window (80,20,120,50) Second", run.Output);
			run.Play("Demos", Run.Then(new[] { "click \"Bring to front\" 2", "click \"Bring to front\"" }, drag));
			Assert.Contains("Window (130,50,120,50) Second", run.Output);
			Assert.Equal(500, GameObject.Find("objholder").GetComponent<objholder>().Meshes.Length);
		}
	}
}
