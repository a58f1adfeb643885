// Plain stand-in for the AndroidMediaBrowser plugin (the phone's gallery): Pick hands the app's
// Picker.Previewimage the first image in the gallery folder of the player's data folder, as a
// user's pick would, or nothing when that folder holds no image. The gallery is a screen of its
// own: as on the phone, the pick reaches the app when it comes back, half a second later.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;

namespace AndroidMediaBrowser
{
	public static class ImageBrowser
	{
		public static string Gallery { get { return Path.Combine(Application.DataFolder, "gallery"); } }

		public static void Pick()
		{
			Engine.Log("[phone] gallery opened: " + Gallery);
			if (!Directory.Exists(Gallery)) return;
			string file = Directory.GetFiles(Gallery).OrderBy(f => f, StringComparer.Ordinal)
				.FirstOrDefault(f => f.EndsWith(".png", StringComparison.OrdinalIgnoreCase) || f.EndsWith(".jpg", StringComparison.OrdinalIgnoreCase));
			if (file == null) return;
			Texture2D t = new Texture2D(2, 2);
			if (!t.LoadImage(File.ReadAllBytes(file))) return;
			t.name = Path.GetFileNameWithoutExtension(file);
			new GameObject("gallery").AddComponent<Return>().picked = t;
		}

		class Return : MonoBehaviour
		{
			public Texture2D picked;

			IEnumerator Start()
			{
				yield return new WaitForSeconds(0.5f);
				Engine.FindType("Picker").GetField("Previewimage").SetValue(null, picked);
				Destroy(gameObject);
			}
		}
	}
}
