// The scenes that the code names: what a Unity scene file would hold, built in code. Art is a blank
// placeholder named after its field.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;

public static class Scenes
{
	static readonly Dictionary<string, Action> all = new Dictionary<string, Action>
	{
		{ "NormalMap", NormalMap },
		{ "MainMenu", MainMenu },
		{ "sidescrollselect", SideScrollSelect },
		{ "FirstTime", FirstTime },
		{ "objexport", ObjExport },
	};

	public static IEnumerable<string> Names { get { return all.Keys; } }

	public static void Register()
	{
		foreach (KeyValuePair<string, Action> s in all) Engine.RegisterScene(s.Key, s.Value);
	}

	// A camera tagged MainCamera, as every scene has.
	static GameObject Camera()
	{
		GameObject cam = new GameObject("Main Camera", typeof(Camera), typeof(AudioSource));
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 1, -10);
		return cam;
	}

	// The normal-map tool: main on the camera.
	static void NormalMap()
	{
		Camera().AddComponent<main>();
	}

	// The main menu: GUITouchMainMenu on the camera, on a 484 x 322 reference grid.
	static void MainMenu()
	{
		GUITouchMainMenu m = Camera().AddComponent<GUITouchMainMenu>();
		m.MainMenu = Art.Blank("MainMenu");
		m.MainMenuGuiSkin = Art.Skin("MainMenuGuiSkin");
		m.newicon = Art.Blank("newicon");
		m.loadicon = Art.Blank("loadicon");
		m.helpicon = Art.Blank("helpicon");
		m.settingicon = Art.Blank("settingicon");
		m.conticon = Art.Blank("conticon");
		m.xtratextures = new Texture2D[0];
	}

	// The number of editor templates: one preview each (PaintVertices.startmesh[1..]).
	public const int Templates = 4;

	// The template picker: one blank preview per editor template.
	static void SideScrollSelect()
	{
		SideScrollList l = Camera().AddComponent<SideScrollList>();
		l.texturepreview = Art.Blanks("texturepreview", Templates);
		l.ListSkin = Art.Skin("ListSkin");
		l.pressicon = Art.Blank("pressicon");
	}

	// The sample model that the first run exports: a parent with a few textured parts.
	static GameObject SampleModel()
	{
		GameObject thor = new GameObject("Thor");
		Art.Part("Body", Art.Box("Body", new Vector3(1f, 1.5f, 0.6f)), thor.transform, Vector3.zero);
		Art.Part("Head", Art.Box("Head", new Vector3(0.6f, 0.6f, 0.6f)), thor.transform, new Vector3(0f, 1.1f, 0f));
		Art.Part("Hammer", Art.Box("Hammer", new Vector3(0.3f, 1.2f, 0.3f)), thor.transform, new Vector3(0.8f, 0f, 0f));
		return thor;
	}

	// The first run: ObjExportMenu exports the sample model into the app folder.
	static void FirstTime()
	{
		ObjExportMenu m = Camera().AddComponent<ObjExportMenu>();
		m.MainMenu = Art.Blank("MainMenu");
		m.MainMenuGuiSkin = Art.Skin("MainMenuGuiSkin");
		m.mesh1 = SampleModel();
		m.xtratextures = Art.Blanks("xtratexture", 2);
	}

	// The OBJ browser: GUITouchScrollJS on the camera with its debug texts.
	static void ObjExport()
	{
		GUITouchScrollJS b = Camera().AddComponent<GUITouchScrollJS>();
		b.optionsSkin = Art.Skin("optionsSkin");
		b.rowSelectedStyle = new GUIStyle();
		b.folderimage = Art.Blank("folderimage");
		b.aTexture = Art.Blank("aTexture");
		b.rowSize = new Vector2(300, 40);
		b.windowMargin = new Vector2(10, 10);
		b.listMargin = new Vector2(10, 10);
		b.xpos = 390;
		b.ypos = 0;
		b.gtext = Art.Text("gtext");
		b.ptext = Art.Text("ptext");
		b.stext = Art.Text("stext");
		b.truetext = Art.Text("truetext");
		b.velocity = Art.Text("velocity");
	}
}
