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
		{ "objexportdata", Editor },
		{ "Demos", Demos },
	};

	public static IEnumerable<string> Names { get { return all.Keys; } }

	// Each scene is built, then given Unity's serialized defaults and the Inspector values set on
	// the command line ("Script.field=value", for every such script in any scene; an enum field
	// by its value's name).
	public static void Register(string[] inspector)
	{
		foreach (KeyValuePair<string, Action> s in all)
		{
			Action build = s.Value;
			Engine.RegisterScene(s.Key, () => { build(); SerializeAll(); Set(inspector); });
		}
	}

	static void Set(string[] inspector)
	{
		foreach (string item in inspector)
		{
			int dot = item.IndexOf('.'), eq = item.IndexOf('=');
			string script = item.Substring(0, dot), field = item.Substring(dot + 1, eq - dot - 1), value = item.Substring(eq + 1);
			foreach (GameObject go in Engine.Objects)
				foreach (Component c in go.GetComponents(typeof(MonoBehaviour)))
				{
					System.Reflection.FieldInfo f = c.GetType().Name == script ? c.GetType().GetField(field) : null;
					if (f != null) f.SetValue(c, f.FieldType.IsEnum ? Enum.Parse(f.FieldType, value) : Convert.ChangeType(value, f.FieldType, System.Globalization.CultureInfo.InvariantCulture));
				}
		}
	}

	static void SerializeAll()
	{
		foreach (GameObject go in Engine.Objects)
			foreach (MonoBehaviour mb in go.GetComponents(typeof(MonoBehaviour))) Art.Serialize(mb);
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

	// A model prefab: a parent with the given parts (meshes around its origin).
	static GameObject Model(string name, params Mesh[] parts)
	{
		GameObject model = new GameObject(name);
		foreach (Mesh m in parts) Art.Part(m.name, m, model.transform, Vector3.zero);
		return Engine.MakePrefab(model);
	}

	// A screen text, as the editor's loading and note texts are.
	static GameObject TextObject(string name, float x, float y)
	{
		GUIText t = Art.Text(name);
		t.transform.position = new Vector3(x, y, 0);
		return t.gameObject;
	}

	// A touch control on a GUITexture, at viewport point x y, size pixels wide and high.
	static GUITexture Pad(string name, float x, float y, float size) { return Pad(name, x, y, size, size); }

	static GUITexture Pad(string name, float x, float y, float width, float height)
	{
		GameObject go = new GameObject(name, typeof(GUITexture));
		go.transform.position = new Vector3(x, y, 0);
		go.transform.localScale = Vector3.zero;
		go.guiTexture.texture = Art.Blank(name);
		go.guiTexture.pixelInset = new Rect(-width / 2, -height / 2, width, height);
		return go.guiTexture;
	}

	// The editor: Export, PaintVertices and the texture list on the camera, Example2 on the
	// rebuilder, the gizmos, joysticks, texts and boxes, the template and base models.
	static void Editor()
	{
		// Inactive until the Inspector values are in, so that Awake sees them as in Unity.
		GameObject cam = Camera();
		cam.SetActive(false);
		cam.AddComponent<Export>();
		cam.AddComponent<PaintVertices>();
		cam.AddComponent<GUITouchScrollJStextures>();
		cam.AddComponent<zoom>();
		cam.AddComponent<AxisGizmo>();
		cam.AddComponent<FPSCounter>();
		cam.AddComponent<Dropdownmenu>();
		Export ex = cam.GetComponent<Export>();
		PaintVertices pv = cam.GetComponent<PaintVertices>();
		GUITouchScrollJStextures tex = cam.GetComponent<GUITouchScrollJStextures>();
		FPSCounter fps = cam.GetComponent<FPSCounter>();
		fps.wide = 100; fps.high = 30;
		cam.GetComponent<Dropdownmenu>().scriptholder = cam;
		cam.GetComponent<Dropdownmenu>().dropdownStrings = new[] { "Import", "Export" };

		GameObject loading = TextObject("loadingText", 0.4f, 0.5f);
		GameObject rebuilder = new GameObject("rebuilder");
		Example2 ex2 = rebuilder.AddComponent<Example2>();
		ex2.Startimport = cam;
		ex2.loadingText = loading;

		GameObject marker = new GameObject("PPtransform", typeof(MeshFilter), typeof(MeshRenderer));
		marker.GetComponent<MeshFilter>().sharedMesh = Art.Box("PPtransform", Vector3.one * 0.05f);
		marker.renderer.sharedMaterial = new Material(Shader.Find("Diffuse")) { name = "PPtransform" };
		marker.layer = 8;
		GameObject markerSym = new GameObject("PPtransformSym");
		GameObject markerHit = new GameObject("PPtransformHit");

		GameObject board = new GameObject("sprayboard", typeof(MeshFilter), typeof(MeshRenderer));
		board.GetComponent<MeshFilter>().sharedMesh = Art.Plane("sprayboard", 1f, 1);
		board.renderer.sharedMaterial = new Material(Shader.Find("Transparent/Diffuse")) { name = "sprayboard" };
		board.renderer.sharedMaterial.mainTexture = Art.Blank("sprayboard", 8, 8);
		board.AddComponent<MeshCollider>();
		// On the marker's layer, which the brush rays leave out and the board's own ray hits; its
		// tag marks it as the source of the pixels that poly painting copies.
		board.layer = 8;
		board.tag = "SrcPixel";
		GameObject cut = new GameObject("cuttool", typeof(MeshFilter), typeof(MeshRenderer));
		cut.GetComponent<MeshFilter>().sharedMesh = Art.Plane("cuttool", 4f, 1);
		cut.renderer.sharedMaterial = new Material(Shader.Find("Diffuse")) { name = "cuttool" };

		ex.loadingText = loading;
		ex.rebuilder = rebuilder;
		ex.text = Art.Text("text");
		// Polybox covers the poly painting panel (Export's r2 window), so taps on it paint nothing.
		ex.Polybox = Pad("Polybox", 0.45f, 0.25f, 512, 230);
		ex.Ignorebox = Pad("Ignorebox", 0.1f, 0.5f, 100);
		ex.UndoBox = Pad("UndoBox", 0.1f, 0.1f, 80);
		ex.brushtexture = new[] { Art.Blank("brushtexture1", 16, 16), Art.Blank("brushtexture2", 16, 16), Art.Blank("brushtexture3", 16, 16), Art.Blank("brushtexture4", 16, 16) };
		ex.createsph = new[] { Art.Blank("createsph1"), Art.Blank("createsph2"), Art.Blank("createsph3"), Art.Blank("objfiletype") };
		ex.instimage = Art.Blanks("instimage", 3);
		ex.rowSize = new Vector2(120, 120);
		ex.windowRects = new Rect[4];

		pv.loadingText = loading;
		pv.mpos = Art.Text("mpos");
		pv.SrcWidth = Art.Text("SrcWidth");
		pv.TargetWidth = Art.Text("TargetWidth");
		pv.moveJoystick = Pad("moveJoystick", 0.85f, 0.2f, 150).gameObject.AddComponent<Joystick>();
		pv.ApplyButton = Pad("ApplyButton", 0.15f, 0.2f, 100).gameObject.AddComponent<Joystick>();
		pv.PPtransform = marker.transform;
		pv.PPtransformSym = markerSym.transform;
		pv.PPtransformHit = markerHit.transform;
		pv.sprayboard = Engine.MakePrefab(board);
		pv.cuttool = Engine.MakePrefab(cut);
		pv.rebuilder = rebuilder;
		pv.handleparent = new GameObject("handleparent");
		pv.handleparent2 = new GameObject("handleparent2");
		pv.verthandle = Art.Box("verthandle", Vector3.one * 0.05f);
		pv.preview = new GameObject("preview", typeof(Light)).light;
		pv.cubeobject = new GameObject("cubeobject").transform;
		pv.brushSize = Art.Blank("brushSize", 16, 16);
		pv.newbrushSize = Art.Blank("newbrushSize", 16, 16);
		pv.background = Art.Blank("background", 64, 64);
		// startmesh[0] stands for NewScene 0, which loads no template.
		// The sphere has the 500 vertices or more that the triangle tools work on.
		Mesh[] templates = { Art.Box("Box", Vector3.one), Art.Sphere("Sphere", 1f, 20, 30), Art.Plane("Plane", 2f, 8), Art.Moved(Art.Sphere("Head", 0.5f, 6, 8), new Vector3(0, 1.25f, 0)) };
		pv.startmesh = new GameObject[Templates + 1];
		pv.startmesh[0] = Model("Template0", Art.Box("Box", Vector3.one));
		pv.startmesh[1] = Model("Template1", templates[0]);
		pv.startmesh[2] = Model("Template2", templates[1]);
		pv.startmesh[3] = Model("Template3", templates[2]);
		pv.startmesh[4] = Model("Template4", Art.Box("Body", new Vector3(1f, 1.5f, 0.6f)), templates[3]);
		pv.basemesh = new[] { Model("BaseBox", Art.Box("Box", Vector3.one)), Model("BaseSphere", Art.Sphere("Sphere", 1f, 8, 12)), Model("BasePlane", Art.Plane("Plane", 2f, 8)), null };
		tex.rowSize = new Vector2(300, 40);
		tex.windowMargin = new Vector2(10, 10);
		tex.listMargin = new Vector2(10, 10);
		tex.velocity = Art.Text("velocity");
		tex.gtext = Art.Text("gtext");

		foreach (string axis in new[] { "x", "y", "z" })
		{
			GameObject handle = new GameObject("linerengizmo " + axis);
			linerengizmo g = handle.AddComponent<linerengizmo>();
			g.select = axis;
			g.cam = cam;
		}
		Art.Fill(ex, "stexture", "texturepaint", "texturepaintBump", "objtexture", "onlinetex", "Previewtexturepaint", "Previewnormalmap", "PreviewDisplacemap", "textureholder", "createbox", "selectionRect");
		Art.Fill(pv, "texturepaint", "newbackgroundsize2", "spraytexture", "selectionRect");
		Art.Fill(tex, "Previewimage");
		Art.Fill(ex2);
		tex.enabled = false;
		SerializeAll();
		cam.SetActive(true);
	}

	// An object at position with a generated mesh, a material showing a blank texture, and a
	// collider when the demo casts rays at it.
	static GameObject Shape(string name, Mesh mesh, Vector3 position, bool collider)
	{
		GameObject go = Art.Part(name, mesh, null, position);
		if (collider) go.AddComponent<MeshCollider>();
		return go;
	}

	// White vertex colours, which the vertex painter (mVertexPaint1) paints over: the meshes a touch
	// can hit carry them, as a scene made for it would.
	static Mesh White(Mesh m)
	{
		Color[] c = new Color[m.vertexCount];
		for (int i = 0; i < c.Length; i++) c[i] = Color.white;
		m.colors = c;
		return m;
	}

	// The scripts the author kept, each on an object of its own, laid out so that the ones that
	// take touches sit apart on the screen: the paint target top left, the spinner top right, the
	// handle grid in the middle, the dragged plane at the bottom.
	static void Demos()
	{
		GameObject cam = Camera();
		cam.transform.position = new Vector3(0, 0, -10);
		PaintVertices editorPlane = cam.AddComponent<PaintVertices>();
		editorPlane.enabled = false;
		editorPlane.plane = Shape("VertPlane", Art.Plane("VertPlane", 2f, 1), new Vector3(-4, -3.5f, 0), false);
		colorpicker picker = cam.AddComponent<colorpicker>();
		picker.colorPicker = Art.Blank("colorPicker", 256, 256);
		picker.guitext = Art.Text("guitext");
		mVertexPaint1 painter = cam.AddComponent<mVertexPaint1>();
		painter.targetobj = Shape("PaintTarget", White(Art.Box("PaintTarget", Vector3.one * 2)), new Vector3(-4, 2.5f, 0), true).transform;

		Example1 reader = new GameObject("Example1").AddComponent<Example1>();
		reader.objFile = new TextAsset("g Wedge\nv 6 -4 0\nv 7 -4 0\nv 6 -3 0\nv 7 -3 1\nf 1 3 2\nf 2 3 4\n") { name = "objFile" };
		reader.defaultMaterial = new Material(Shader.Find("Diffuse")) { name = "defaultMaterial" };
		reader.loadingText = TextObject("loadingText", 0.4f, 0.5f);

		GameObject combiner = new GameObject("Combiner");
		combiner.AddComponent<combine>();
		combiner.transform.position = new Vector3(-6, 0, 0);
		Art.Part("CombinedA", Art.Box("CombinedA", Vector3.one * 0.5f), combiner.transform, new Vector3(0, 0.5f, 0));
		Art.Part("CombinedB", Art.Box("CombinedB", Vector3.one * 0.5f), combiner.transform, new Vector3(0, -0.5f, 0));

		Shape("Gradient", Art.Plane("Gradient", 1f, 2), new Vector3(6, 0, 0), false).AddComponent<colorchange>();

		VertexDragger dragger = new GameObject("VertexDragger").AddComponent<VertexDragger>();
		// A plane in its local x-z (corner 0 the largest, the last the smallest), turned to face the
		// camera at the bottom of the screen.
		Mesh flat = Art.Plane("DragPlane", 4f, 4);
		Vector3[] v = flat.vertices;
		for (int i = 0; i < v.Length; i++) v[i] = new Vector3(-v[i].x, 0, -v[i].y);
		flat.vertices = v;
		GameObject dragPlane = Shape("DragPlane", flat, new Vector3(0, -3.5f, 0), false);
		dragPlane.transform.rotation = Quaternion.Euler(-90, 0, 0);
		dragger.planeObj = dragPlane.transform;

		GameObject grid = Shape("HandleGrid", White(Art.Plane("HandleGrid", 2f, 3)), Vector3.zero, true);
		grid.tag = "Target";
		newvertmove grabber = grid.AddComponent<newvertmove>();
		grabber.handleparent = new GameObject("handleparent");
		grabber.defaultMaterial = new Material(Shader.Find("Diffuse")) { name = "defaultMaterial" };
		grabber.verthandle = White(Art.Box("verthandle", Vector3.one));
		new GameObject("PlaneHandle").AddComponent<vertscriptPlane>().transform.position = new Vector3(-3, -3, 0);

		Shape("Extruder", Art.Plane("Extruder", 1f, 2), new Vector3(6, 3, 0), false).AddComponent<testthreaded>();

		changebumpmap bump = Shape("Bumpy", Art.Box("Bumpy", Vector3.one), new Vector3(6, -2, 0), false).AddComponent<changebumpmap>();
		bump.bumpy = true;
		bump.tiling = true;
		bump.scaleX = bump.scaleY = 2;

		new GameObject("Mover").AddComponent<move>();
		new GameObject("TouchMover").AddComponent<touchMovement>();
		new GameObject("OffsetMover").AddComponent<offsetmove>();
		Shape("Spinner", White(Art.Box("Spinner", Vector3.one * 2)), new Vector3(4, 2.5f, 0), true).AddComponent<RotateThrow>();
		new GameObject("WaveLine").AddComponent<WaveLine>();
		new GameObject("buildamesh").AddComponent<buildamesh>();
		new GameObject("Dragwindow").AddComponent<Dragwindow>();
		new GameObject("objholder").AddComponent<objholder>();
	}
}
