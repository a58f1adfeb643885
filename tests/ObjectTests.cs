using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class ObjectTests
{
	static Transform Model { get { return Run.Paint.plane.transform.parent; } }
	static GameObject[] Models { get { return GameObject.FindGameObjectsWithTag("Parent"); } }

	// An OBJ file in the Default folder, as the first run's export leaves one.
	static void AppFolder(Run run)
	{
		run.Play("MainMenu");
		Directory.CreateDirectory(run.File("app"));
		PlayerPrefs.SetString("Default", run.File("app"));
		File.WriteAllText(run.File("app/tri.obj"), "g Tri\nv 0 0 0\nv 1 0 0\nv 0 1 0\nf 1 3 2\n");
	}

	// The object page moves, turns (gliding on after the finger lifts) and scales the model
	// with the joystick; spin turns it every frame; +90 and Reset turn it and back.
	[Fact]
	public void ObjectMovesTurnsScalesAndSpins()
	{
		using (Run run = new Run())
		{
			run.Template(1, Run.Then(Run.Tools(4, "Moveicon"), "hold 512 384 3", "drag 512 384 700 384 8", "wait 2"));
			Assert.True(Model.position.x > 0.5f && Mathf.Abs(Model.position.y) < 0.01f, Model.position.ToString());

			run.Template(1, Run.Then(Run.Tools(4, "Rotateicon"), "click xicon", "hold 512 384 3", "drag 512 384 600 384 5", "wait 1"));
			float turned = Quaternion.Angle(Quaternion.identity, Model.rotation);
			run.Template(1, Run.Then(Run.Tools(4, "Rotateicon"), "click xicon", "hold 512 384 3", "drag 512 384 600 384 5", "wait 30"));
			Assert.True(turned > 5 && Quaternion.Angle(Quaternion.identity, Model.rotation) > turned + 10);
			// At half the speed it still glides on after the finger lifts.
			run.Inspector = new[] { "Export.hSliderRotate=0.5" };
			run.Template(1, Run.Then(Run.Tools(4, "Rotateicon"), "click xicon", "hold 512 384 3", "drag 512 384 530 384 5", "wait 1"));
			turned = Quaternion.Angle(Quaternion.identity, Model.rotation);
			run.Template(1, Run.Then(Run.Tools(4, "Rotateicon"), "click xicon", "hold 512 384 3", "drag 512 384 530 384 5", "wait 30"));
			Assert.True(Quaternion.Angle(Quaternion.identity, Model.rotation) > turned + 5);
			run.Inspector = new string[0];

			run.Template(1, Run.Then(Run.Tools(4, "Scaleicon"), "click xicon", "click yicon", "click zicon", "hold 870 210 20", "wait 2"));
			Assert.True(Model.localScale.x > 1.2f && Model.localScale.x == Model.localScale.z);

			run.Template(1, Run.Then(Run.Tools(4), "click yicon", "click spinnericon", "wait 10"));
			Assert.Equal(new Vector3(0, 15, 0), Model.rotation.eulerAngles);

			run.Template(1, Run.Then(Run.Tools(4, "Rotateicon"), "click yicon", "click rotate90icon", "wait 2"));
			Assert.Equal(new Vector3(0, 90, 0), Model.rotation.eulerAngles);
			run.Template(1, Run.Then(Run.Tools(4, "Rotateicon"), "click yicon", "click rotate90icon", "click Reseticon", "wait 2"));
			Assert.Equal(Quaternion.identity, Model.rotation);
		}
	}

	// Clone, detach, combine, delete with its question, and the object list.
	[Fact]
	public void CloneDetachCombineDeleteAndList()
	{
		using (Run run = new Run())
		{
			run.Template(4, Run.Then(Run.Tools(5, "cloneicon"), "tap 512 384", "wait 2", "tap 300 300", "wait 2"));
			Assert.Equal(new[] { "Template4", "Template4(Clone)" }, Models.Select(g => g.name).OrderBy(n => n));

			string[] detached = Run.Then(Run.Tools(5, "detachicon"), "tap 512 547", "wait 2");
			run.Template(4, detached);
			Assert.Equal(1, GameObject.Find("Template4").transform.childCount);
			Assert.Equal("Head", GameObject.Find("Head").transform.parent.name);

			run.Template(4, Run.Then(Run.Then(detached, Run.Again("comboicon")), "hold 512 384 2", "wait 2", "hold 512 547 2", "wait 2"));
			Assert.Equal(2, GameObject.Find("Combined").transform.childCount);

			string[] delete = Run.Then(Run.Tools(5), "click deleteicon", "tap 512 384", "wait 2");
			run.Template(4, Run.Then(delete, "show", "click No", "wait 2"));
			Assert.Contains("Delete Body?", run.Output);
			Assert.Single(Models);
			run.Template(4, Run.Then(delete, "click Yes", "wait 2"));
			Assert.Empty(Models);

			run.Template(4, "wait 3", "click fileicon", "wait 10", "key B", "wait 2", "click Findicon", "wait 2", "show");
			Assert.Contains("Window (256,38,512,384) Select a 3D Object", run.Output);
			Assert.Contains("Button (307,77,358,77) Template4", run.Output);
		}
	}

	// The slice tool holds a cutter at the finger while it is down.
	[Fact]
	public void SliceToolFollowsTheFinger()
	{
		using (Run run = new Run())
		{
			run.Template(1, Run.Then(Run.Tools(5, "spliticon"), "hold 512 384 2", "drag 512 384 600 384 4"));
			Assert.Null(GameObject.Find("cuttool(Clone)"));
			run.Template(1, Run.Then(Run.Tools(5, "spliticon"), "hold 512 384 2", "hold 600 384 30"));
			Assert.NotNull(Run.Paint.cutter);
		}
	}

	// A base model from the build page's list appears at the finger and grows with the drag.
	[Fact]
	public void BaseModelIsCreatedAndScaledByADrag()
	{
		using (Run run = new Run())
		{
			run.Template(1, Run.Then(Run.Tools(5, "createsphobj"), "click createsph2", "drag 500 200 500 600 4", "wait 60", "click createsph2", "wait 1", "drag 300 300 300 500 10", "wait 60"));
			GameObject made = Models.Single(g => g.name == "Sphere");
			Bounds b = made.transform.GetChild(0).GetComponent<MeshFilter>().mesh.bounds;
			Assert.True(b.size.x > 0.05f && b.size.x < 1f, b.size.ToString());
			Assert.True(b.center.x < -0.3f);
		}
	}

	// OBJ mode lists the Default folder's OBJ files; the chosen one is imported where the
	// finger goes down. The Q key imports GameObj, or says "Object not found" without one.
	[Fact]
	public void AnotherObjIsImported()
	{
		using (Run run = new Run())
		{
			AppFolder(run);
			PlayerPrefs.SetInt("NewScene", 1);
			run.Play("objexportdata", Run.Then(Run.Tools(5, "createsphobj"), "drag 700 300 300 300 4", "wait 2", "click objfiletype", "drag 500 200 500 600 4", "wait 60", "show", "click tri.obj", "wait 1", "click objfiletype", "wait 1", "hold 300 300 3", "wait 5"));
			Assert.Contains("Window (0,0,1024,768) Import OBJ", run.Output);
			Assert.Contains(Models, g => g.name == "Tri");

			// A folder of folders alone still has a row for each of them.
			Directory.CreateDirectory(run.File("app/sub/a"));
			Directory.CreateDirectory(run.File("app/sub/b"));
			PlayerPrefs.SetString("Default", run.File("app/sub"));
			run.Play("objexportdata", Run.Then(Run.Tools(5, "createsphobj"), "drag 700 300 300 300 4", "wait 2", "click objfiletype", "drag 500 200 500 600 4", "wait 60", "show"));
			Assert.Equal(4, Camera.main.GetComponent<GUITouchScrollJStextures>().numRows);

			PlayerPrefs.SetString("GameObj", run.File("app/tri.obj"));
			run.Play("objexportdata", "wait 3", "key Q", "wait 2");
			Assert.Equal(3, GameObject.Find("new obj").GetComponent<MeshFilter>().mesh.vertexCount);

			PlayerPrefs.SetString("GameObj", "");
			run.Play("objexportdata", "wait 3", "key Q", "wait 2", "show");
			Assert.Contains("Object not found", run.Output);
		}
	}

	// Export asks for the full version (the build is not paid, and --set refuses to make it
	// so); P exports to
	// Default/ExportName/ once Save As has named it, else reports Failed; with email set the e-mail
	// composer takes the file.
	[Fact]
	public void ExportNeedsTheFullVersionAndANamedFile()
	{
		using (Run run = new Run())
		{
			run.Inspector = new[] { "Export.paid=true" };
			run.Template(1, "wait 3", "click fileicon", "wait 10", "key B", "wait 2", "click exporticon", "wait 1", "show", "click buynowicon", "wait 1", "show");
			Assert.Contains("(--set Export.paid=true refused", run.Output);
			Assert.Contains("Full Version Only", run.Shows[0]);
			Assert.Contains("OpenURL: http://play.google.com/store/apps/details?id=", run.Output);
			Assert.DoesNotContain("Full Version Only", run.Shows[1]);
			Assert.False(Run.Export.paid);

			AppFolder(run);
			run.Template(1, "wait 3", "key P", "wait 1", "show");
			Assert.Contains(") Failed", run.Output);

			PlayerPrefs.SetString("ExportName", "Mine");
			run.Template(1, "wait 3", "key P", "wait 1", "show");
			Assert.Contains(") Successful", run.Output);
			Assert.True(File.Exists(run.File("app/Mine/Mine.obj")));
			Assert.True(File.Exists(run.File("app/Mine/Box-background0.png")));

			// Each part keeps its own texture: paint on the head of the two-part template reaches the
			// head's PNG only.
			run.Template(4, Run.Then(Run.Tools(3, "Colorpaint"), "tap 512 547", "wait 2", "key P", "wait 1"));
			Assert.DoesNotContain(Color.blue, Run.Image(run.File("app/Mine/Body-background0.png")).GetPixels());
			Assert.Contains(Color.blue, Run.Image(run.File("app/Mine/Head-background1.png")).GetPixels());

			run.Inspector = new[] { "Export.email=true" };
			run.Template(1, "wait 3", "key P", "wait 1");
			Assert.Contains("[phone] e-mail composer: to , subject ", run.Output);
			Assert.Contains(", attachment " + run.File("app") + "/Mine/Mine.obj", run.Output);
		}
	}

	// Save before a SnapShot says "Missing Screenshot"; SnapShot then Save writes the picture
	// into the Default folder; S saves a promo screenshot.
	[Fact]
	public void ScreenshotIsTakenAndSaved()
	{
		using (Run run = new Run())
		{
			AppFolder(run);
			string[] window = { "wait 3", "click fileicon", "wait 10", "key B", "wait 2", "click snapicon", "wait 1" };
			run.Template(1, Run.Then(window, "click Save", "wait 1"));
			Assert.Contains("[phone] toast: Missing Screenshot", run.Output);

			run.Template(1, Run.Then(window, "click SnapShot", "wait 90", "click Save", "wait 2"));
			Texture2D shot = Run.Image(run.File("app/ScreenshotBox1.png"));
			Assert.Equal(new[] { Screen.width, Screen.height }, new[] { shot.width, shot.height });

			run.Template(1, "wait 3", "key S", "wait 50");
			Assert.True(File.Exists(run.File("app/ScreenshotBox2.png")));

			// After a restart the next save goes past every number already there.
			byte[] promo = File.ReadAllBytes(run.File("app/ScreenshotBox2.png"));
			run.Template(1, Run.Then(window, "click SnapShot", "wait 90", "click Save", "wait 2"));
			Assert.True(File.Exists(run.File("app/ScreenshotBox3.png")));
			Assert.Equal(promo, File.ReadAllBytes(run.File("app/ScreenshotBox2.png")));
		}
	}
}
