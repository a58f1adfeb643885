// Stand-in for the community Joystick script, written from its callers: a touch joystick on a
// GUITexture. While a finger that went down on the texture holds it, position runs from -1 to 1 on
// each axis from the texture's centre; released, it is zero.
using UnityEngine;

public class Joystick : MonoBehaviour
{
	public GUITexture gui;
	public Vector2 position;
	public int tapCount;
	int finger = -1;

	public void Start()
	{
		if (gui == null) gui = GetComponent<GUITexture>();
	}

	public void Update()
	{
		if (gui == null || !gui.enabled) { Release(); return; }
		Rect r = gui.GetScreenRect();
		foreach (Touch t in Input.touches)
		{
			if (finger < 0 && t.phase == TouchPhase.Began && gui.HitTest(t.position)) finger = t.fingerId;
			if (t.fingerId != finger) continue;
			if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) { Release(); return; }
			Vector2 c = new Vector2(r.x + r.width * 0.5f, r.y + r.height * 0.5f);
			position = new Vector2(Mathf.Clamp((t.position.x - c.x) / (r.width * 0.5f), -1f, 1f), Mathf.Clamp((t.position.y - c.y) / (r.height * 0.5f), -1f, 1f));
			tapCount = t.tapCount;
			return;
		}
		Release();
	}

	void Release()
	{
		finger = -1;
		position = Vector2.zero;
		tapCount = 0;
	}
}
