/*
 * Plays the NormalMap scene by typed lines and checks its results: a gray image fetched from a
 * file URL, processed and saved, gives a 16-pixel-wide normal map; an empty URL hides Download; a
 * failed second download keeps the first image; an unknown scene makes the run exit nonzero.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class NormalMapTests
{
	// Type a file:// URL, Download, Process, Save writes the normal map beside the data folder.
	[Fact]
	public void DownloadProcessSaveWritesTheNormalMapOfTheImage()
	{
		using (Run run = new Run())
		{
			string url = "file://" + run.GrayPng();
			run.Play("NormalMap", "type " + url, "click Download", "wait 2", "click Process", "wait 2", "click Save");
			Texture2D n = Run.Image(run.File("NormalMap.png"));
			Assert.Equal(16, n.width);
			// A normal facing straight out encodes as (0.5, 0.5, 1), so column 3 must be flat, and
			// column 12 must lean left.
			Color flat = n.GetPixel(3, 8), slope = n.GetPixel(12, 8);
			Assert.Equal(0.5f, flat.r, 2);
			Assert.Equal(0.5f, flat.g, 2);
			Assert.Equal(1f, flat.b, 2);
			Assert.True(slope.r < 0.4f, "a rise to the right tilts the normal to the left: " + slope);
			Assert.Equal(0.5f, slope.g, 2);
		}
	}

	[Fact]
	public void AnEmptyUrlDrawsNoDownloadButton()
	{
		using (Run run = new Run())
		{
			// Typing nothing after "type " empties the URL field between the two shows.
			run.Play("NormalMap", "show", "type ", "show");
			string[] shows = run.Shows;
			Assert.Contains("Download", shows[0]);
			Assert.DoesNotContain("Download", shows[1]);
		}
	}

	[Fact]
	public void AFailedDownloadKeepsThePreviousTexture()
	{
		using (Run run = new Run())
		{
			string url = "file://" + run.GrayPng();
			run.Play("NormalMap", "type " + url, "click Download", "wait 2",
				"type file://" + run.File("missing.png"), "click Download", "wait 2", "click Process", "wait 2", "click Save");
			Texture2D n = Run.Image(run.File("NormalMap.png"));
			Assert.Equal(16, n.width);
			// A sloped red channel still shows the gray image from the first download.
			Assert.True(n.GetPixel(12, 8).r < 0.4f);
		}
	}

	[Fact]
	public void AnUnknownSceneIsRefused()
	{
		using (Run run = new Run())
		{
			run.Play("NoSuchScene");
			Assert.NotEqual(0, run.Exit);
			Assert.Contains("Unknown scene", run.Output);
		}
	}
}
