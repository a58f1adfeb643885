using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PaintTests
{
	static Texture2D Texture { get { return (Texture2D)Run.Paint.plane.renderer.material.mainTexture; } }

	static Color[] Painted(Texture2D t) { return t.GetPixels().Where(c => c != Color.white).ToArray(); }

	// A touch of the colour brush paints the chosen colour (blue at start) under the finger, as
	// wide as the brush's width times its size and as strong as its opacity; symmetry paints the
	// mirrored side too.
	[Fact]
	public void ColourBrushPaintsUnderTheFinger()
	{
		using (Run run = new Run())
		{
			run.Template(2, Run.Then(Run.Tools(3, "Colorpaint"), "tap 512 384"));
			Color[] full = Painted(Texture);
			Assert.NotEmpty(full);
			Assert.All(full, c => Assert.Equal(Color.blue, c));

			string[] brush = Run.Then(Run.Tools(3), "click brushSize", "slide 0.6 1", "slide 0.5 2", "click brushtexture1");
			run.Template(2, Run.Then(Run.Then(brush, Run.Again("Colorpaint")), "tap 512 384"));
			Color[] half = Painted(Texture);
			Assert.True(half.Length > full.Length, half.Length + " > " + full.Length);
			Assert.All(half, c => Assert.Equal(0.5f, c.r, 2));

			run.Template(2, Run.Then(Run.Tools(3, "Colorpaint"), "click SymmetryIcon", "wait 1", "tap 580 384"));
			Assert.Equal(2 * full.Length, Painted(Texture).Length);
		}
	}

	// The colour window's brightness, picker (a blank placeholder image: white) and hex code
	// set the colour; Apply fills the object; a hex code shorter than six characters is refused and
	// the colour stays.
	[Fact]
	public void ColourWindowSetsTheColourAndFills()
	{
		using (Run run = new Run())
		{
			run.Template(2, Run.Then(Run.Tools(3, "Changeicon"), "slide 0.5", "wait 1", "show"));
			Assert.Equal(new Color(0, 0, 0.5f, 1), Run.Export.hsb.ToColor());
			Assert.Matches("TextField .* 000080", run.Output);

			run.Template(2, Run.Then(Run.Tools(3, "Changeicon"), "tap 400 668", "click colorPicker", "wait 1"));
			Assert.Equal(Color.white, Run.Export.hsb.ToColor());
			Assert.Equal("FFFFFF", Run.Export.stringToEdit2);

			run.Template(2, Run.Then(Run.Tools(3), "click background(Clone)", "click \"\" 2", "type FF0000", "click Enter", "click Apply", "wait 1"));
			Assert.Equal(Color.red, Run.Export.colorp);
			Assert.All(Texture.GetPixels(), c => Assert.Equal(Color.red, c));

			run.Template(2, Run.Then(Run.Tools(3, "Changeicon"), "type FF0", "click Enter", "wait 1", "click Apply", "wait 1"));
			Assert.DoesNotContain("Exception", run.Output);
			Assert.Equal(Color.blue, Run.Export.hsb.ToColor());
			Assert.Equal(Color.blue, Run.Export.colorp);
		}
	}

	// The dropper takes the colour under the finger into the paint colour and the hex text.
	[Fact]
	public void DropperReadsTheColourUnderTheFinger()
	{
		using (Run run = new Run())
		{
			run.Template(2, Run.Then(Run.Tools(3, "droppericon"), "hold 512 384 2"));
			Assert.Equal(Color.white, Run.Export.colorp);
			Assert.Equal("FFFFFF", Run.Export.stringToEdit2);
		}
	}

	// An image of the given colour in the phone's gallery (the gallery stand-in's folder).
	static void Gallery(Run run, Color c)
	{
		Directory.CreateDirectory(run.File("gallery"));
		Texture2D t = new Texture2D(8, 8);
		t.SetPixels(Enumerable.Repeat(c, 64).ToArray());
		File.WriteAllBytes(run.File("gallery/green.png"), t.EncodeToPNG());
	}

	// The lines that open the colour window on the object and take the gallery's image into the
	// texture preview.
	static string[] Picked()
	{
		return Run.Then(Run.Tools(3), "click background(Clone)", "wait 1", "click background(Clone) 2", "wait 12");
	}

	// The gallery's image goes into the texture preview, generatebumpicon makes its normal map,
	// and Apply puts both on the object.
	[Fact]
	public void TextureAndNormalMapGoOnTheObject()
	{
		using (Run run = new Run())
		{
			Gallery(run, Color.green);
			run.Template(2, Run.Then(Picked(), "show"));
			Assert.Contains("[phone] gallery opened", run.Output);
			Assert.DoesNotContain("Exception", run.Output);
			Assert.Equal(Color.green, Run.Export.Previewtexturepaint.GetPixel(1, 1));

			run.Template(2, Run.Then(Picked(), "click generatebumpicon", "click \"\" 3", "click Apply", "wait 2"));
			Assert.Equal(Color.green, Texture.GetPixel(3, 3));
			statusholder status = Run.Paint.plane.GetComponent<statusholder>();
			Assert.True(status.bumpy);
			Color flat = status.generatedNormal.GetPixel(3, 3);
			Assert.Equal(0.5f, flat.r, 2);
			Assert.Equal(1f, flat.b, 2);
		}
	}

	// The texture brush paints the picture chosen in the colour window under the finger.
	[Fact]
	public void TextureBrushPaintsTheChosenPicture()
	{
		using (Run run = new Run())
		{
			Gallery(run, Color.green);
			string[] chosen = Run.Then(Run.Tools(3), "click Changeicon", "wait 1", "click \"\" 4", "wait 12", "click \"\" 3", "click Apply", "wait 2");
			run.Template(2, Run.Then(Run.Then(chosen, Run.Again("green(Clone)(Clone)")), "tap 512 384", "wait 1"));
			Assert.Equal("Texture Painting", Run.Note);
			Assert.NotEmpty(Texture.GetPixels().Where(c => c == Color.green));
		}
	}

	// The spray board shows the chosen picture; after Reset it stays, and a press copies the
	// board's pixels under the finger onto the object.
	[Fact]
	public void SprayBoardProjectsItsPicture()
	{
		using (Run run = new Run())
		{
			Gallery(run, Color.green);
			run.Template(2, Run.Then(Run.Tools(3), "click PicSprayicon", "wait 1", "click \"\" 4", "wait 12", "click \"\" 3", "click Apply", "wait 2",
				"click green(Clone)(Clone)", "wait 3", "click Reset", "wait 2", "hold 512 384 4", "wait 2"));
			Assert.Equal(Color.green, Run.Paint.spraytest.renderer.material.mainTexture is Texture2D ? ((Texture2D)Run.Paint.spraytest.renderer.material.mainTexture).GetPixel(0, 0) : Color.clear);
			Assert.Equal(9, Texture.GetPixels().Count(c => c == Color.green));

			// At half opacity the board's picture is blended with the white object, stroke by stroke.
			run.Inspector = new[] { "Export.hSliderOpacity=0.5" };
			run.Template(2, Run.Then(Run.Tools(3), "click PicSprayicon", "wait 1", "click \"\" 4", "wait 12", "click \"\" 3", "click Apply", "wait 2",
				"click green(Clone)(Clone)", "wait 3", "click Reset", "wait 2", "hold 512 384 4", "wait 2"));
			Assert.Equal(9, Texture.GetPixels().Count(c => c.r > 0.1f && c.r < 0.9f && c.g == 1 && c.b == c.r));
		}
	}

	// The colour rules the paint jobs rest on: hex to colour and back, and a brush stamp at the
	// texture's edge (the plane's left side), which goes on at the opposite edge.
	[Fact]
	public void HexColoursAndTheBrushAtTheEdge()
	{
		using (Run run = new Run())
		{
			run.Template(2, "wait 3");
			Assert.Equal("FF8000", Run.Export.RGBToHex(new Color(1f, 0.5f, 0f)));
			Color c = Run.Export.HexToRGB("3366CC");
			Assert.Equal(new Color(0.2f, 0.4f, 0.8f, 1f), c);
			Assert.Equal("3366CC", Run.Export.RGBToHex(c));

			run.Template(3, Run.Then(Run.Tools(3, "Colorpaint"), "tap 292 384"));
			Texture2D t = Texture;
			int[] columns = Enumerable.Range(0, t.width * t.height).Where(i => t.GetPixels()[i] != Color.white).Select(i => i % t.width).Distinct().ToArray();
			Assert.Contains(columns, x => x < 3);
			Assert.Contains(columns, x => x > t.width - 4);
		}
	}

	// Off the phone: the texture list shows the Default folder's images; a tap on one loads it
	// into the texture preview.
	[Fact]
	public void TextureListLoadsAnImageOfTheAppFolder()
	{
		using (Run run = new Run())
		{
			run.Play("MainMenu");
			Directory.CreateDirectory(run.File("app"));
			PlayerPrefs.SetString("Default", run.File("app"));
			Texture2D t = new Texture2D(4, 4);
			t.SetPixels(Enumerable.Repeat(Color.red, 16).ToArray());
			File.WriteAllBytes(run.File("app/red.png"), t.EncodeToPNG());
			run.Inspector = new[] { "platform=WindowsPlayer" };
			PlayerPrefs.SetInt("NewScene", 2);
			run.Play("objexportdata", Run.Then(Run.Tools(3), "click Changeicon", "wait 1", "click \"\" 4", "wait 3", "show", "click red.png", "wait 2"));
			Assert.Contains("Window (0,0,1024,768) Select Texture", run.Output);
			Assert.Equal(Color.red, Run.Export.Previewtexturepaint.GetPixel(0, 0));
		}
	}
}
