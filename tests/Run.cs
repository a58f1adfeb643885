// Runs a scene through the player as `dotnet run --project player` does, in a data folder of its own.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Run : IDisposable
{
	// On Android the app keeps its folder on the phone's card when it can: the run clears what it adds.
	const string Card = "/mnt/sdcard";
	readonly string[] cardBefore = Directory.Exists(Card) ? Directory.GetFileSystemEntries(Card) : null;

	public readonly string Data = Path.Combine(Path.GetTempPath(), "playertest-" + Guid.NewGuid().ToString("N"));
	public string Output = "";
	public int Exit;

	public string[] Inspector = new string[0];

	public Run Play(string scene, params string[] lines)
	{
		StringWriter w = new StringWriter();
		Exit = Player.Run(scene, Data, lines, w, Inspector);
		Output = w.ToString();
		return this;
	}

	// The app's way into the editor: New, then the first template (a box of side 1), then lines.
	public Run Editor(params string[] lines)
	{
		string[] all = new string[lines.Length + 4];
		new[] { "click newicon", "tap 900 400", "click texturepreview1", "wait 3" }.CopyTo(all, 0);
		lines.CopyTo(all, 4);
		return Play("MainMenu", all);
	}

	// The editor started on template n (2: a sphere of radius 1 with 651 vertices, 3: a 2 x 2 plane
	// facing the camera), after a first run of the main menu has set the preferences.
	public Run Template(int n, params string[] lines)
	{
		Play("MainMenu");
		PlayerPrefs.SetInt("NewScene", n);
		return Play("objexportdata", lines);
	}

	// The lines that open the file menu, turn to page p (1 vertices, 2 triangles, 3 paint, 4
	// object, 5 build), click the tools and close the menu again.
	public static string[] Tools(int page, params string[] tools)
	{
		System.Collections.Generic.List<string> l = new System.Collections.Generic.List<string> { "wait 3", "click fileicon", "wait 10" };
		for (int i = 1; i < page; i++) l.Add("key V");
		l.Add("wait 2");
		foreach (string t in tools) l.Add("click " + t);
		l.Add("drag 500 200 500 600 4");
		l.Add("wait 60");
		return l.ToArray();
	}

	// The same with the file menu reopened where it was left.
	public static string[] Again(params string[] tools)
	{
		System.Collections.Generic.List<string> l = new System.Collections.Generic.List<string> { "click fileicon", "wait 10" };
		foreach (string t in tools) l.Add("click " + t);
		l.Add("drag 500 200 500 600 4");
		l.Add("wait 60");
		return l.ToArray();
	}

	public static string[] Then(string[] first, params string[] more)
	{
		string[] all = new string[first.Length + more.Length];
		first.CopyTo(all, 0);
		more.CopyTo(all, first.Length);
		return all;
	}

	public static Mesh Model { get { return Paint.plane.GetComponent<MeshFilter>().mesh; } }
	public static string Note { get { return Paint.loadingText.guiText.text; } }

	public static Export Export { get { return Camera.main.GetComponent<Export>(); } }
	public static PaintVertices Paint { get { return Camera.main.GetComponent<PaintVertices>(); } }

	public string File(string name) { return Path.Combine(Data, name); }

	public static Texture2D Image(string path)
	{
		Texture2D t = new Texture2D(2, 2);
		Assert.True(t.LoadImage(System.IO.File.ReadAllBytes(path)), path);
		return t;
	}

	// A grey image: flat on the left half, rising to the right on the right half.
	public string GrayPng()
	{
		Directory.CreateDirectory(Data);
		Texture2D t = new Texture2D(16, 16, TextureFormat.RGB24, false);
		for (int y = 0; y < 16; y++)
			for (int x = 0; x < 16; x++)
			{
				float v = x < 8 ? 0.5f : 0.5f + (x - 8) * 0.06f;
				t.SetPixel(x, y, new Color(v, v, v, 1f));
			}
		string path = File("gray.png");
		System.IO.File.WriteAllBytes(path, t.EncodeToPNG());
		return path;
	}

	// The text of the `show` lines, one block each.
	public string[] Shows { get { return Output.Split("\n--\n"); } }

	public void Dispose()
	{
		if (Directory.Exists(Data)) Directory.Delete(Data, true);
		if (cardBefore == null && Directory.Exists(Card)) Directory.Delete(Card, true);
		else if (cardBefore != null)
			foreach (string e in Directory.GetFileSystemEntries(Card))
				if (Array.IndexOf(cardBefore, e) < 0)
				{
					if (Directory.Exists(e)) Directory.Delete(e, true);
					else System.IO.File.Delete(e);
				}
	}
}
