using System.IO;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class EditorTests
{
	// A template opens with a texture copy, a collider and a statusholder on each part, and the
	// camera is set back from it.
	[Fact]
	public void ATemplateOpensReadyToEdit()
	{
		using (Run run = new Run())
		{
			run.Editor();
			GameObject part = Run.Paint.plane;
			Assert.Equal("Template1", part.transform.parent.name);
			Assert.Same(part.transform.parent.gameObject, Run.Export.mesh1);
			Assert.NotNull(part.GetComponent<MeshCollider>().sharedMesh);
			Assert.Same(Camera.main.gameObject, part.GetComponent<statusholder>().cam);
			Assert.StartsWith("background", part.renderer.material.mainTexture.name);
			Assert.Equal(64, part.renderer.material.mainTexture.width);
			Assert.Equal(new Vector3(0, 0, -3), Camera.main.transform.position);
		}
	}

	// The file menu's pages turn with V and B and with swipes, and set the mode windows; a swipe
	// up closes the menu; the legend opens from page 0; T hides the menus.
	[Fact]
	public void ThePagerTurnsPagesAndCloses()
	{
		using (Run run = new Run())
		{
			run.Editor("click fileicon", "wait 10", "key V", "wait 2");
			Assert.Equal(2 * Screen.width, Run.Export.scrollPosition2.x);
			Assert.True(Run.Export.doWindowTriangles);
			Assert.False(Run.Export.doWindowVertices);

			run.Editor("click fileicon", "wait 10", "drag 800 300 200 300 4", "wait 2");
			Assert.Equal(2 * Screen.width, Run.Export.scrollPosition2.x);

			run.Editor("click fileicon", "wait 10", "key B", "wait 2", "click legendicon", "wait 2", "show", "drag 500 200 500 600 4", "wait 60");
			Assert.Contains("Window (0,0,1024,768) Legend", run.Output);
			Assert.False(Run.Export.doWindowFile);

			run.Editor("key T", "wait 1", "show");
			Assert.DoesNotContain("fileicon", run.Shows[0]);
		}
	}

	// The axis lock, gizmo and symmetry toggles; the gizmo's GL lines and handles follow the
	// selected part; the camera zooms, pans and turns with two fingers.
	[Fact]
	public void ViewTogglesSetTheLockAndGizmo()
	{
		using (Run run = new Run())
		{
			run.Editor("click xicon", "click gizmo", "click SymmetryIcon", "wait 2");
			Assert.True(Run.Export.toggleX);
			Assert.True(Run.Export.toggleSymmetry);
			Assert.Equal(6, GL.Drawn.Count);
			Assert.Equal(Run.Paint.plane.transform.position, GL.Drawn[0]);
			LineRenderer handle = GameObject.Find("linerengizmo y").GetComponent<LineRenderer>();
			Assert.True(handle.enabled);
			Assert.Equal(new Vector3(0, 3, 0), handle.positions[1]);
			Assert.Equal(2, handle.positions.Length);

			// Two fingers: apart zooms in, together pans, and with the rotate toggle on turns the
			// camera round the model; Reset clears the pan and the turn.
			run.Editor("drag2 400 384 300 384 600 384 700 384 8", "wait 20");
			float near = Camera.main.GetComponent<zoom>().distanceCurrent;
			Assert.True(near < 2.9f, near.ToString());
			run.Editor("drag2 400 300 400 400 600 300 600 400 8", "wait 2");
			Assert.True(Camera.main.GetComponent<zoom>().ydis < -0.1f && Camera.main.transform.position.y < -0.1f);
			run.Editor("click panicon", "drag2 400 300 500 300 600 300 700 300 8", "wait 2");
			Assert.True(Quaternion.Angle(Quaternion.identity, Camera.main.transform.rotation) > 10);
			run.Editor("click panicon", "drag2 400 300 500 300 600 300 700 300 8", "click Reseticon", "wait 2");
			Assert.Equal(Quaternion.identity, Camera.main.transform.rotation);
		}
	}

	// General Settings' screen size and orientation, and mute, are kept and applied at the next
	// start; the object and vertex settings sliders set their values.
	[Fact]
	public void SettingsAreKeptAndApplied()
	{
		using (Run run = new Run())
		{
			run.Editor("click fileicon", "wait 10", "key B", "wait 2", "click camicon", "wait 1", "slide 0.5 2", "click Portrait", "click muteicon", "wait 2");
			Assert.Equal(0.5f, PlayerPrefs.GetFloat("hScreenSlide"));
			Assert.Equal(1, PlayerPrefs.GetInt("Orientation"));
			Assert.Equal(1, PlayerPrefs.GetInt("Mute"));
			run.Editor();
			Assert.Equal(0.5f, Run.Export.hSliderScreenSize);
			Assert.True(Camera.main.audio.mute);
			Assert.True(Screen.height > Screen.width);

			run.Editor("click fileicon", "wait 10", "key V", "key V", "key V", "wait 2", "click SettingIcon", "wait 1", "slide 1.5 1");
			Assert.Equal(1.5f, Run.Export.hSliderMove);
			// A number begun with a minus sign keeps the old value until it reads as a number.
			run.Editor("click fileicon", "wait 10", "key V", "key V", "key V", "wait 2", "click SettingIcon", "wait 1", "type - 1", "wait 1");
			Assert.DoesNotContain("Exception", run.Output);
			Assert.Equal(1f, Run.Export.hSliderMove);
		}
	}

	// Escape asks; No closes, Yes quits, Save writes the session cache and quits.
	[Fact]
	public void ExitAsksThenSavesTheCache()
	{
		using (Run run = new Run())
		{
			run.Editor("key Escape", "wait 1", "show", "click No", "wait 1", "show");
			Assert.Contains("Exit the program?", run.Shows[0]);
			Assert.DoesNotContain("Exit the program?", run.Shows[1]);
			run.Editor("key Escape", "click Save");
			Assert.Contains("(application quit)", run.Output);
			string cache = Path.Combine(Application.persistentDataPath, "cached", "cache.dxmd");
			Assert.StartsWith("# Template1", File.ReadAllText(cache));
		}
	}

	// The frame-rate label, and File > Export in the drop-down menu exports once per choice.
	[Fact]
	public void DropDownExportRunsOnce()
	{
		using (Run run = new Run())
		{
			run.Play("MainMenu");
			PlayerPrefs.SetString("ExportName", "Mine");
			PlayerPrefs.SetString("Default", run.File("app"));
			run.Editor("click File", "click Export", "wait 5", "show");
			Assert.Contains("Label (924,0,100,30) 20", run.Output);
			Assert.Single(System.Text.RegularExpressions.Regex.Matches(run.Output, "child1"));
			Assert.True(File.Exists(run.File("app/Mine/Mine.obj")));
			Assert.Contains("Successful", run.Output);

			// Each choice of Export exports once, after Import too.
			run.Editor("click File", "click Export", "wait 5", "click Import", "wait 2", "click Export", "wait 5");
			Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(run.Output, "child1").Count);
		}
	}
}
