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
}
