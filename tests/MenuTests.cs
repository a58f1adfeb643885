using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class MenuTests
{
	// The model part that the editor opened, or null.
	static GameObject Opened()
	{
		Assert.Equal("objexportdata", Engine.LoadedLevel);
		return Camera.main.GetComponent<PaintVertices>().plane;
	}

	// New opens the template picker.
	[Fact]
	public void NewOpensTheTemplatePicker()
	{
		using (Run run = new Run())
		{
			run.Play("MainMenu", "click newicon");
			Assert.Equal("sidescrollselect", Engine.LoadedLevel);
		}
	}

	// Continue shows only while the cache exists, and opens the editor on it.
	[Fact]
	public void ContinueOpensTheCachedModel()
	{
		using (Run run = new Run())
		{
			run.Play("MainMenu", "show");
			Assert.DoesNotContain("conticon", run.Output);
			string cache = Path.Combine(Application.persistentDataPath, "cached", "cache.dxmd");
			Directory.CreateDirectory(Path.GetDirectoryName(cache));
			File.WriteAllText(cache, "");
			PlayerPrefs.SetInt("NewScene", 3);
			run.Play("MainMenu", "show", "click conticon");
			Assert.Contains("conticon", run.Shows[0]);
			Assert.Equal(0, PlayerPrefs.GetInt("NewScene"));
			Assert.Equal(cache, PlayerPrefs.GetString("GameObj").Replace("//", "/"));
			Assert.Null(Opened());
			// A cache with no part, or none at all, leaves no model and closes the loading dialog.
			Assert.DoesNotContain("Exception", run.Output);
			Assert.EndsWith("[phone] progress dialog hidden", run.Output.Trim());
			PlayerPrefs.SetString("GameObj", cache + ".gone");
			run.Play("objexportdata", "wait 3");
			Assert.EndsWith("[phone] progress dialog hidden", run.Output.Trim());

			File.WriteAllText(cache, "g Part\nv 0 0 0\nv 1 0 0\nv 0 1 0\nf 1 2 3\n");
			run.Play("MainMenu", "click conticon", "wait 3");
			Assert.Equal("Part", Opened().name);
		}
	}

	// Load goes through the first run's export of the sample to the browser; then
	// straight to the browser, and the first run's export is not repeated.
	[Fact]
	public void LoadExportsTheSampleOnceThenBrowses()
	{
		using (Run run = new Run())
		{
			run.Play("MainMenu", "click loadicon", "wait 45");
			Assert.Equal("objexport", Engine.LoadedLevel);
			string app = PlayerPrefs.GetString("DirPath");
			Assert.Equal(app, PlayerPrefs.GetString("Default"));
			string thor = Path.Combine(app, "Thor");
			string obj = File.ReadAllText(Path.Combine(thor, "Thor.obj"));
			Assert.Contains("g Body", obj);
			Assert.Contains("g Hammer", obj);
			foreach (string part in new[] { "Body", "Head", "Hammer" })
				Assert.Equal(8, Run.Image(Path.Combine(thor, part + ".png")).width);
			Assert.True(File.Exists(Path.Combine(app, "Textures", "xtratexture2.png")));

			File.Delete(Path.Combine(thor, "Head.png"));
			run.Play("MainMenu", "click loadicon");
			Assert.Equal("objexport", Engine.LoadedLevel);
			run.Play("FirstTime", "wait 45");
			Assert.False(File.Exists(Path.Combine(thor, "Head.png")));
		}
	}

	// Where the phone's card can't be written (a run as an ordinary user): the sample goes
	// to the app folder under persistentDataPath, and the browser lists it.
	[Fact]
	public void WithoutTheCardTheAppFolderFallsBack()
	{
		using (Run run = new Run())
		{
			run.Play("MainMenu");
			AsOrdinaryUser(run, "MainMenu", "click loadicon", "wait 45", "show");
			Assert.Equal("objexport", Engine.LoadedLevel);
			Assert.StartsWith(Application.persistentDataPath, PlayerPrefs.GetString("Default"));
			Assert.True(File.Exists(Path.Combine(PlayerPrefs.GetString("Default"), "Thor", "Thor.obj")));
			Assert.Contains(") Thor\n", run.Output);
		}
	}

	// Enter a folder, ask to load its OBJ, delete a file with confirmation, go up and out.
	[Fact]
	public void BrowserEntersLoadsDeletesAndGoesUp()
	{
		using (Run run = new Run())
		{
			run.Play("MainMenu", "click loadicon", "wait 45");
			string app = PlayerPrefs.GetString("DirPath");
			File.WriteAllText(Path.Combine(app, "Thor", "junk.obj"), "");
			run.Play("objexport", "click Thor", "wait 1", "show", "click Thor.obj", "wait 1", "show", "click Yes");
			Assert.Contains(") junk.obj", run.Shows[0]);
			Assert.Contains("Window (341,192,423,238) Load Thor.obj?", run.Shows[1]);
			Assert.EndsWith("Thor.obj", PlayerPrefs.GetString("GameObj"));
			GameObject part = Opened();
			Assert.Equal(new[] { "Body", "Head", "Hammer" }, new[] { 0, 1, 2 }.Select(i => part.transform.parent.GetChild(i).name));

			run.Play("objexport", "click Thor", "click Delete", "click junk.obj", "wait 1", "show", "click No", "click Delete", "click junk.obj", "click Yes");
			Assert.Contains("Delete junk.obj?", run.Shows[0]);
			Assert.False(File.Exists(Path.Combine(app, "Thor", "junk.obj")));
			Assert.True(File.Exists(Path.Combine(app, "Thor", "Thor.obj")));

			string[] up = new string[12];
			for (int i = 0; i < up.Length; i++) up[i] = "key Escape";
			run.Play("objexport", up);
			Assert.Equal("MainMenu", Engine.LoadedLevel);
		}
	}

	[DllImport("libc")] static extern int setfsuid(int fsuid);

	// Plays the scene as a user without root's rights over files (this thread only), with the data
	// folder open to that user.
	static void AsOrdinaryUser(Run run, string scene, params string[] lines)
	{
		File.SetUnixFileMode(run.Data, (UnixFileMode)511);
		foreach (string f in Directory.GetFileSystemEntries(run.Data, "*", SearchOption.AllDirectories))
			File.SetUnixFileMode(f, (UnixFileMode)511);
		setfsuid(65534);
		try { run.Play(scene, lines); }
		finally { setfsuid(0); }
	}

	// A folder the user may not read shows "Access Denied" instead of its listing.
	[Fact]
	public void AnUnreadableFolderShowsAccessDenied()
	{
		using (Run run = new Run())
		{
			run.Play("objexport");
			string secret = Path.Combine(PlayerPrefs.GetString("DirPath"), "secret");
			Directory.CreateDirectory(secret);
			File.SetUnixFileMode(secret, UnixFileMode.None);
			AsOrdinaryUser(run, "objexport", "click secret", "wait 1", "show");
			Assert.Contains("Window (341,192,423,238) Access Denied", run.Output);
		}
	}

	// The settings persist across runs; Default resets them; Clear Cache asks, then removes the
	// cache and the preferences.
	[Fact]
	public void SettingsPersistAndClearCacheRemovesTheCache()
	{
		using (Run run = new Run())
		{
			run.Play("MainMenu", "click settingicon", "click ADD", "click STAY AWAKE", "click Orientation");
			run.Play("MainMenu", "click settingicon", "wait 1", "show");
			Assert.Contains(" 1024\n", run.Output);
			Assert.Contains("Toggle[on] (77,410,230,102) STAY AWAKE", run.Output);
			Assert.Contains("Portrait", run.Output);
			Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);

			string cached = Path.Combine(Application.persistentDataPath, "cached");
			Directory.CreateDirectory(cached);
			run.Play("MainMenu", "click settingicon", "click Clear Cache", "wait 1", "show", "click No");
			Assert.Contains("Are you sure?", run.Output);
			Assert.True(Directory.Exists(cached));
			run.Play("MainMenu", "click settingicon", "click Default", "click Clear Cache", "click Yes");
			Assert.False(Directory.Exists(cached));
			Assert.Equal("", PlayerPrefs.GetString("DirPath"));
			Assert.Equal(512, PlayerPrefs.GetInt("MaxTexSize"));
			Assert.Equal(0, PlayerPrefs.GetInt("Orientation"));
		}
	}

	// SUB halves the maximum texture size down to 4 and no further.
	[Fact]
	public void SubStopsAtFour()
	{
		using (Run run = new Run())
		{
			string[] lines = new string[9];
			lines[0] = "click settingicon";
			for (int i = 1; i < lines.Length; i++) lines[i] = "click SUB";
			run.Play("MainMenu", lines);
			Assert.Equal(4, PlayerPrefs.GetInt("MaxTexSize"));
		}
	}

	// The help page's Video Tutorials opens its URL.
	[Fact]
	public void HelpOpensTheVideoTutorials()
	{
		using (Run run = new Run())
		{
			run.Play("MainMenu", "click helpicon", "click Video Tutorials");
			Assert.Contains("OpenURL: http://www.youtube.com/playlist?list=PLAYLIST_ID", run.Output);
		}
	}

	// A swipe to the left turns to the settings page and glides on; Escape quits.
	[Fact]
	public void SwipePagesAndEscapeQuits()
	{
		using (Run run = new Run())
		{
			run.Play("MainMenu", "drag 900 400 300 400 5", "wait 40", "show", "key Escape");
			string page = run.Shows[0];
			Assert.DoesNotContain("Button (264,417,512,47) newicon", page);
			Assert.Contains("(application quit)", run.Output);
		}
	}

	// A press on a preview opens the editor on that template; one held over a second does not.
	[Fact]
	public void APressOnAPreviewPicksItsTemplate()
	{
		using (Run run = new Run())
		{
			run.Play("MainMenu");
			run.Play("sidescrollselect", "drag 700 400 400 400 32", "wait 40", "tap 900 400", "click texturepreview2");
			Assert.Equal(2, PlayerPrefs.GetInt("NewScene"));
			Assert.Equal("Template2", Opened().transform.parent.name);
			PlayerPrefs.SetInt("NewScene", 0);
			run.Play("sidescrollselect", "show", "hold 600 400 30", "click texturepreview1");
			Assert.Contains("RepeatButton (477,0,634,715) texturepreview1", run.Output);
			Assert.Equal(0, PlayerPrefs.GetInt("NewScene"));
			run.Play("sidescrollselect", "key Escape");
			Assert.Equal("MainMenu", Engine.LoadedLevel);
		}
	}
}
