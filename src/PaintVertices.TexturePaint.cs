using System;
using UnityEngine;

public partial class PaintVertices : MonoBehaviour
{
	public virtual void ExpertRotateObject(Transform hit)
	{
		RaycastHit raycastHit = default(RaycastHit);
		zDistance += Input.GetAxis("Mouse ScrollWheel") * 1f;
		if (Input.touchCount < 1)
		{
			// With no touch, the spin eases towards zero so a flick keeps turning briefly. The
			// smooth time is tied to the frame time, so the decay rate depends on frame rate.
			RotateVelocity.x = Mathf.SmoothDamp(RotateVelocity.x, 0f, ref xVelocity, Time.deltaTime * 10f);
			RotateVelocity.y = Mathf.SmoothDamp(RotateVelocity.y, 0f, ref yVelocity, Time.deltaTime * 10f);
			RotateVelocity.z = Mathf.SmoothDamp(RotateVelocity.z, 0f, ref zVelocity, Time.deltaTime * 10f);
		}
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if (Input.touchCount == 1)
		{
			touch = Input.touches[0];
			switch (touch.phase)
			{
			case TouchPhase.Began:
				RotateVelocity.x = 0f;
				RotateVelocity.y = 0f;
				RotateVelocity.z = 0f;
				// Rotation is armed only if the first touch lands on empty space. A touch that
				// starts on a collider cannot rotate until it is lifted.
				if (!Physics.Raycast(ray, out raycastHit, float.PositiveInfinity))
				{
					okrotate = true;
					ignoringRaycast = true;
				}
				else
				{
					okrotate = false;
				}
				break;
			case TouchPhase.Stationary:
				RotateVelocity.x = 0f;
				RotateVelocity.y = 0f;
				RotateVelocity.z = 0f;
				break;
			case TouchPhase.Moved:
				// Both flags are needed. ignoringRaycast is set here but never cleared in this
				// method, so it stays true after the first miss.
				if (!okrotate)
				{
					return;
				}
				if (!ignoringRaycast)
				{
					return;
				}
				RotateVelocity.x = touch.deltaPosition.x;
				RotateVelocity.y = touch.deltaPosition.y;
				break;
			}
		}
		if (Input.GetKeyDown(KeyCode.K))
		{
			// K adds a fixed 30-degree roll per frame before slider scaling, for keyboard testing
			// of the z axis.
			RotateVelocity.z = 30f;
		}
		// Rotation speed is scaled by the Export slider each frame. The result persists in
		// RotateVelocity, so the decay above starts from the scaled value.
		RotateVelocity *= gameObject.GetComponent<Export>().hSliderRotate;
		// A parented model is turned through its parent, so every sibling turns together about the
		// parent's pivot.
		if (hit.parent)
		{
			hit.parent.Rotate(RotateVelocity.x, RotateVelocity.y, RotateVelocity.z);
		}
		else
		{
			hit.Rotate(RotateVelocity.x, RotateVelocity.y, RotateVelocity.z);
		}
	}

	public virtual void ScaleObject(Transform hit)
	{
		zDistance += Input.GetAxis("Mouse ScrollWheel") * 1f;
		float num = 1f;
		Vector3 vector = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, zDistance));
		float num2 = hit.position.magnitude + vector.magnitude;
		MonoBehaviour.print("mag" + num2);
		if (Input.touchCount == 1)
		{
			touch = Input.touches[0];
			switch (touch.phase)
			{
			case TouchPhase.Moved:
				// For a touch, the vertical drag replaces the mouse-derived value. The division by
				// 100 brings pixel deltas to roughly the scale of world units.
				vector.y = touch.deltaPosition.y / 100f;
				break;
			}
		}
		// Scaling is applied as a per-frame delta, so ScaleObj is reset each call to stop the
		// growth from compounding.
		ScaleObj.x = 0f;
		ScaleObj.y = 0f;
		ScaleObj.z = 0f;
		if (gameObject.GetComponent<Export>().toggleX)
		{
			// Every enabled axis gets the same delta, so selecting X, Y and Z together scales
			// uniformly.
			ScaleObj.x += vector.y * Time.deltaTime;
		}
		if (gameObject.GetComponent<Export>().toggleY)
		{
			ScaleObj.y += vector.y * Time.deltaTime;
		}
		if (gameObject.GetComponent<Export>().toggleZ)
		{
			ScaleObj.z += vector.y * Time.deltaTime;
		}
		Mathf.Clamp(ScaleObj.x, 0f, 999f);
		Mathf.Clamp(ScaleObj.y, 0f, 999f);
		Mathf.Clamp(ScaleObj.z, 0f, 999f);
		ScaleObj *= gameObject.GetComponent<Export>().hSliderScale;
		if (hit.parent)
		{
			hit.parent.localScale = hit.parent.localScale + new Vector3(ScaleObj.x, ScaleObj.y, ScaleObj.z);
		}
		else
		{
			hit.localScale = hit.localScale + new Vector3(ScaleObj.x, ScaleObj.y, ScaleObj.z);
		}
	}

	public virtual void newScaleObject()
	{
		// Reset first, so the "not below zero" checks below always pass on this fresh zero vector.
		ScaleObj = Vector3.zero;
		if (gameObject.GetComponent<Export>().toggleX && !(ScaleObj.x < 0f))
		{
			ScaleObj.x += moveJoystick.position.y * Time.deltaTime;
		}
		if (gameObject.GetComponent<Export>().toggleY && !(ScaleObj.y < 0f))
		{
			ScaleObj.y += moveJoystick.position.y * Time.deltaTime;
		}
		if (gameObject.GetComponent<Export>().toggleZ && !(ScaleObj.z < 0f))
		{
			ScaleObj.z += moveJoystick.position.y * Time.deltaTime;
		}
		Mathf.Clamp(ScaleObj.x, 0f, 999f);
		Mathf.Clamp(ScaleObj.y, 0f, 999f);
		Mathf.Clamp(ScaleObj.z, 0f, 999f);
		if (Input.touchCount == 1)
		{
			touch = Input.touches[0];
			switch (touch.phase)
			{
			case TouchPhase.Began:
				ScaleObj = Vector3.zero;
				break;
			case TouchPhase.Moved:
				if (gameObject.GetComponent<Export>().noaxisselected)
				{
					// Dragging with no axis chosen starts the axis-selection coroutine. It can
					// start again on every moved frame.
					StartCoroutine(SelectAxis());
				}
				break;
			}
		}
		ScaleObj *= gameObject.GetComponent<Export>().hSliderScale;
		if (plane.transform.parent)
		{
			plane.transform.parent.localScale = plane.transform.parent.localScale + new Vector3(ScaleObj.x, ScaleObj.y, ScaleObj.z);
		}
		else
		{
			plane.transform.localScale = plane.transform.localScale + new Vector3(ScaleObj.x, ScaleObj.y, ScaleObj.z);
		}
	}

	public virtual void finetuning()
	{
	}

	public virtual void Paintontexture()
	{
		RaycastHit raycastHit = default(RaycastHit);
		if (gameObject.GetComponent<Export>().toggleTexturepaint)
		{
			return;
		}
		if (gameObject.GetComponent<Export>().togglePolypainting)
		{
			return;
		}
		if (gameObject.GetComponent<Export>().toggleObj)
		{
			return;
		}
		// With no spray board yet, Reset is forced, so the branch below creates one and the method
		// returns before painting.
		if (!spraytest)
		{
			gameObject.GetComponent<Export>().toggleReset = true;
		}
		polyspeed = gameObject.GetComponent<Export>().PolySpeedValue;
		if (spraytest)
		{
			float polyAlpha = gameObject.GetComponent<Export>().PolyAlpha;
			Color color = spraytest.transform.renderer.material.color;
			// Only the board's alpha is replaced by the Export value. Its RGB is kept.
			float num = (color.a = polyAlpha);
			Color color2 = color;
			spraytest.transform.renderer.material.color = color2;
		}
		if (gameObject.GetComponent<Export>().togglePolyFront)
		{
			gameObject.GetComponent<Export>().polyon = true;
			if (spraytest)
			{
				// Joystick input is divided by the poly speed, so a larger value gives slower,
				// finer movement of the board.
				spraytest.transform.Translate(0f, (0f - moveJoystick.position.y) / polyspeed, 0f);
			}
		}
		else if (gameObject.GetComponent<Export>().togglePolyMove)
		{
			gameObject.GetComponent<Export>().polyon = true;
			if (spraytest)
			{
				spraytest.transform.Translate((0f - moveJoystick.position.x) / polyspeed, 0f, (0f - moveJoystick.position.y) / polyspeed);
			}
		}
		else if (gameObject.GetComponent<Export>().togglePolyRotate)
		{
			gameObject.GetComponent<Export>().polyon = true;
			if (spraytest)
			{
				spraytest.transform.Rotate(0f, 0f - moveJoystick.position.x, 0f);
			}
		}
		else if (gameObject.GetComponent<Export>().togglePolyScale)
		{
			gameObject.GetComponent<Export>().polyon = true;
			if (spraytest)
			{
				spraytest.transform.localScale = spraytest.transform.localScale + new Vector3((0f - moveJoystick.position.x) / polyspeed, 0f, (0f - moveJoystick.position.y) / polyspeed);
			}
		}
		else if (gameObject.GetComponent<Export>().toggleReset)
		{
			if (spraytest)
			{
				// The old board is destroyed before a new one is made, so at most one copy from
				// this method exists.
				UnityEngine.Object.Destroy(spraytest);
			}
			gameObject.GetComponent<Export>().polyon = false;
			spraytest = (GameObject)UnityEngine.Object.Instantiate(sprayboard);
			spraytexture = (Texture2D)spraytest.renderer.material.mainTexture;
			// A new board is placed under the cursor at the current scroll depth zDistance.
			spraytest.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, zDistance));
		}
		else
		{
			gameObject.GetComponent<Export>().polyon = false;
		}
		// The frame that rebuilds the board does not paint, so spraytexture is set before its
		// first use.
		if (gameObject.GetComponent<Export>().toggleReset)
		{
			return;
		}
		Texture2D texture2D = (Texture2D)plane.renderer.material.mainTexture;
		int num2 = 256;
		num2 = ~num2;
		int num3 = 512;
		num3 = ~num3;
		// ~256 clears bit 8, so this ray ignores layer 8 and can hit the target plane; ~512 clears
		// bit 9 for the second ray, which samples the spray board. Both rays must hit, or nothing
		// is painted this frame.
		if (!Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out hit, float.PositiveInfinity, num2))
		{
			return;
		}
		if (!Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out raycastHit, float.PositiveInfinity, num3))
		{
			return;
		}
		if (hit.transform.gameObject != plane)
		{
			return;
		}
		Vector3 vector = transform.position - hit.transform.position;
		MonoBehaviour.print("camera" + vector.magnitude);
		// The preview size grows with camera distance, so the brush keeps a steady size on screen.
		float num4 = vector.magnitude * radius;
		PPtransform.localScale = new Vector3(num4, num4, 0f);
		Vector2 textureCoord = hit.textureCoord;
		textureCoord.x *= texture2D.width;
		textureCoord.y *= texture2D.height;
		Vector2 textureCoord2 = raycastHit.textureCoord;
		textureCoord2.x *= spraytexture.width;
		textureCoord2.y *= spraytexture.height;
		SrcWidth.text = "Src: " + spraytexture.width.ToString();
		TargetWidth.text = "Target: " + texture2D.width.ToString();
		MonoBehaviour.print("plane" + textureCoord.x);
		MonoBehaviour.print("src" + textureCoord2.x);
		// On phones and tablets, multi-touch is left for gestures and never paints.
		if ((Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) && Input.touchCount > 1)
		{
			return;
		}
		if (!Input.GetMouseButton(0))
		{
			return;
		}
		MonoBehaviour.print("clicked");
		// Brush extent in source pixels is radius times the spray texture size. For example,
		// radius 0.25 on a 512 by 256 spray texture gives a 128 by 64 block.
		float num5 = radius * spraytexture.width;
		float num6 = radius * spraytexture.height;
		MonoBehaviour.print("maxbrushwidth" + num5);
		MonoBehaviour.print("brushSize" + brushSize.width);
		int num7 = default(int);
		int num8 = default(int);
		if (gameObject.GetComponent<Export>().toggleTexture)
		{
			for (num7 = 0; num7 < num6; num7++)
			{
				for (num8 = 0; num8 < num5; num8++)
				{
					// Pixels are copied only while the ray hits an object tagged "SrcPixel" and
					// the source index stays inside the spray texture. Cells past its right or top
					// edge are skipped, not wrapped.
					if (raycastHit.transform.tag != "SrcPixel" || (textureCoord2.y + num7 >= spraytexture.height) || (textureCoord2.x + num8 >= spraytexture.width))
					{
						continue;
					}
					Color pixel = spraytexture.GetPixel((int)(textureCoord2.x + num8), (int)(textureCoord2.y + num7));
					if (hit.transform.tag == "Target" && !(textureCoord.y + num7 >= texture2D.height) && !(textureCoord.x + num8 >= texture2D.width))
					{
						// The target is sampled half a brush left and down of the hit, so the
						// block is centred on the hit point. The source block starts at its own
						// hit point and is not centred.
						Color pixel2 = texture2D.GetPixel((int)(textureCoord.x + num8 - num5 / 2f), (int)(textureCoord.y + num7 - num6 / 2f));
						float num9 = pixel.a;
						float r = (1f - num9) * pixel2.r + num9 * pixel.r;
						float g = (1f - num9) * pixel2.g + num9 * pixel.g;
						float b = (1f - num9) * pixel2.b + num9 * pixel.b;
						Color color2 = new Color(r, g, b, newAlpha);
						color2 = Color.Lerp(pixel2, color2, opacity);
						texture2D.SetPixel((int)(textureCoord.x + num8 - num5 / 2f), (int)(textureCoord.y + num7 - num6 / 2f), color2);
					}
				}
			}
			// Apply uploads every SetPixel change to the GPU in a single call after the loop.
			// Calling it per pixel would be slow.
			texture2D.Apply();
			if (PlayerPrefs.GetInt("AutoSave") > 0)
			{
				int num10 = default(int);
				for (num10 = 0; num10 < plane.transform.parent.gameObject.transform.childCount; num10++)
				{
					StartCoroutine(plane.transform.parent.gameObject.transform.GetChild(num10).gameObject.GetComponent<statusholder>().backuptexture());
				}
			}
		}
	}

	public virtual Vector2 rayhit(RaycastHit hit, Texture2D tex, string target, int layerMask)
	{
		Vector2 result = default(Vector2);
		// Returns (0, 0) on a miss or a wrong tag, which cannot be told apart from a hit at the
		// texture corner. The hit parameter is a copy, so the caller's value is not changed.
		if (!Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out hit, float.PositiveInfinity, layerMask))
		{
			return result;
		}
		if (!(hit.transform.tag == target))
		{
			return result;
		}
		Vector2 textureCoord = hit.textureCoord;
		textureCoord.x *= tex.width;
		textureCoord.y *= tex.height;
		return textureCoord;
	}

	public virtual void ApplyMeshCollider()
	{
		// The collider mesh is cleared and then reassigned, so the collider rebuilds from the
		// edited mesh.
		if (unappliedMesh && unappliedMesh.GetComponent<MeshCollider>())
		{
			unappliedMesh.GetComponent<MeshCollider>().sharedMesh = null;
			unappliedMesh.GetComponent<MeshCollider>().sharedMesh = unappliedMesh.sharedMesh;
		}
	}

	public virtual int divideby3(int num)
	{
		// Divides by three until the value reaches 1 or 0. Powers of three give 1, and others give
		// 0, for example 9 → 1 and 10 → 0. Zero or negative input is returned unchanged.
		while (num != 1 && num > 0)
		{
			num /= 3;
		}
		return num;
	}

	public virtual void Paintontextureonly(Vector3 mospos)
	{
		if (gameObject.GetComponent<Export>().toggleTexturepaint)
		{
			return;
		}
		if (gameObject.GetComponent<Export>().togglePolypainting)
		{
			return;
		}
		if (gameObject.GetComponent<Export>().toggleObj)
		{
			return;
		}
		int num = 256;
		num = ~num;
		if (!Physics.Raycast(camera.ScreenPointToRay(mospos), out hit, float.PositiveInfinity, num))
		{
			return;
		}
		Texture2D texture2D = (Texture2D)hit.transform.gameObject.renderer.material.mainTexture;
		if (hit.transform.gameObject != plane)
		{
			return;
		}
		Vector3 vector = transform.position - hit.transform.position;
		MonoBehaviour.print("camera" + vector.magnitude);
		float num2 = brushSize.width * radius;
		// In this mode the projector preview is hidden by giving it zero scale.
		PPtransform.localScale = new Vector3(0f, 0f, 0f);
		Vector2 textureCoord = hit.textureCoord;
		textureCoord.x *= texture2D.width;
		textureCoord.y *= texture2D.height;
		if ((Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) && Input.touchCount > 1)
		{
			return;
		}
		if (!Input.GetMouseButton(0))
		{
			return;
		}
		MonoBehaviour.print("clicked");
		int num3 = default(int);
		int num4 = default(int);
		Texture2D texture2D2 = default(Texture2D);
		int num5 = default(int);
		Color color = default(Color);
		Color color2 = default(Color);
		Color color3 = default(Color);
		Color color4 = default(Color);
		float r = default(float);
		Color color5 = default(Color);
		Color color6 = default(Color);
		if (gameObject.GetComponent<Export>().toggleTexturepaintsrc)
		{
			// The brush is copied again when a differently named texture is chosen, so the scaling
			// below never resizes the shared brush asset.
			if (comparename != brushSize.name)
			{
				comparename = brushSize.name;
				Texture2D texture2D3 = (Texture2D)UnityEngine.Object.Instantiate(brushSize);
				newbrushSize = texture2D3;
			}
			// The cached brush is rebuilt whenever the scaled width changes. For example, a 64 px
			// brush at radius 0.5 gives 32, and at 0.75 gives 48. Its height is not compared.
			num5 = (int)(brushSize.width * radius);
			if (num5 != newbrushSize.width)
			{
				Texture2D texture2D3 = (Texture2D)UnityEngine.Object.Instantiate(brushSize);
				if (texturepaint)
				{
					texture2D2 = (Texture2D)UnityEngine.Object.Instantiate(texturepaint);
				}
				TextureScale.Bilinear(texture2D3, (int)(brushSize.width * radius), (int)(brushSize.height * radius));
				if (texture2D2)
				{
					TextureScale.Bilinear(texture2D2, (int)(brushSize.width * radius), (int)(brushSize.height * radius));
				}
				newbrushSize = texture2D3;
			}
			// The source texture must be scaled to the brush size here as well, because the brush
			// can be cached while this per-call copy is not. Each call allocates a new copy.
			if (!texture2D2)
			{
				texture2D2 = (Texture2D)UnityEngine.Object.Instantiate(texturepaint);
				TextureScale.Bilinear(texture2D2, (int)(brushSize.width * radius), (int)(brushSize.height * radius));
			}
			MonoBehaviour.print("newsize" + newbrushSize.width);
			for (num3 = 0; num3 < newbrushSize.height; num3++)
			{
				for (num4 = 0; num4 < newbrushSize.width; num4++)
				{
					color = texture2D2.GetPixel(num4, num3);
					color2 = texture2D.GetPixel((int)(textureCoord.x + num4 - newbrushSize.width / 2f), (int)(textureCoord.y + num3 - newbrushSize.height / 2f));
					color3 = texture2D.GetPixel((int)(textureCoord.x - num4 + newbrushSize.width / 2f), (int)(textureCoord.y + num3 - newbrushSize.height / 2f));
					color4 = newbrushSize.GetPixel(num4, num3);
					r = color4.a;
					newAlpha = 1f;
					// Painting at the live mouse position writes the brush forwards from the hit.
					// Any other position mirrors it horizontally about the hit, which lets a
					// second call stamp a mirrored stroke.
					if (mospos == Input.mousePosition)
					{
						// The brush alpha r weights the source over the existing pixel, and
						// opacity then blends that result back towards the original. With r = 0.5
						// and opacity = 0.5, the source contributes 25%.
						color6 = r * color + color2 * (1f - r);
						color6 = Color.Lerp(color2, color6, opacity);
					}
					else
					{
						float r2 = (1f - r) * color3.r + r * color.r;
						float g2 = (1f - r) * color3.g + r * color.g;
						float b2 = (1f - r) * color3.b + r * color.b;
						color5 = new Color(r2, g2, b2, newAlpha);
						color5 = Color.Lerp(color3, color5, opacity);
					}
					if (mospos == Input.mousePosition)
					{
						texture2D.SetPixel((int)(textureCoord.x + num4 - newbrushSize.width / 2f), (int)(textureCoord.y + num3 - newbrushSize.height / 2f), color6);
					}
					else
					{
						texture2D.SetPixel((int)(textureCoord.x - num4 + newbrushSize.width / 2f), (int)(textureCoord.y + num3 - newbrushSize.height / 2f), color5);
					}
				}
			}
			texture2D.Apply();
			UnityEngine.Object.Destroy(texture2D2);
			if (PlayerPrefs.GetInt("AutoSave") > 0)
			{
				// Autosave backs up every sibling of the plane under its parent, not only the
				// painted one. Every sibling must carry a statusholder, and the plane must have a
				// parent.
				for (int i = 0; i < plane.transform.parent.gameObject.transform.childCount; i++)
				{
					StartCoroutine(plane.transform.parent.gameObject.transform.GetChild(i).gameObject.GetComponent<statusholder>().backuptexture());
				}
			}
		}
	}

	public virtual void PaintontextureColoronly(Vector3 mospos)
	{
		if (gameObject.GetComponent<Export>().toggleTexturepaint)
		{
			return;
		}
		if (gameObject.GetComponent<Export>().togglePolypainting)
		{
			return;
		}
		if (gameObject.GetComponent<Export>().toggleObj)
		{
			return;
		}
		int num = 256;
		num = ~num;
		if (!Physics.Raycast(camera.ScreenPointToRay(mospos), out hit, float.PositiveInfinity, num))
		{
			return;
		}
		if (hit.transform.gameObject != plane)
		{
			return;
		}
		Texture2D texture2D = (Texture2D)hit.transform.gameObject.renderer.material.mainTexture;
		Vector3 vector = transform.position - hit.transform.position;
		float num2 = brushSize.width * radius;
		Vector2 textureCoord = hit.textureCoord;
		textureCoord.x *= texture2D.width;
		textureCoord.y *= texture2D.height;
		MonoBehaviour.print("hitcor" + hit.textureCoord);
		if ((Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) && Input.touchCount > 1)
		{
			return;
		}
		int num3 = default(int);
		int num4 = default(int);
		int num5 = default(int);
		Color color = default(Color);
		Color color2 = default(Color);
		Color color3 = default(Color);
		Color color4 = default(Color);
		float r = default(float);
		Vector2 vector2 = default(Vector2);
		Vector2 vector3 = default(Vector2);
		Vector2 vector4 = default(Vector2);
		Vector2 a = default(Vector2);
		float sqrMagnitude = default(float);
		float r2 = default(float);
		float g = default(float);
		float b = default(float);
		float r3 = default(float);
		Color color5 = default(Color);
		float r4 = default(float);
		float g2 = default(float);
		Color color6 = default(Color);
		if (Input.GetMouseButton(0) && gameObject.GetComponent<Export>().toggleColorpaintsrc)
		{
			if (comparename != brushSize.name)
			{
				comparename = brushSize.name;
				Texture2D texture2D3 = (Texture2D)UnityEngine.Object.Instantiate(brushSize);
				newbrushSize = texture2D3;
			}
			num5 = (int)(brushSize.width * radius);
			if (num5 != newbrushSize.width)
			{
				Texture2D texture2D3 = (Texture2D)UnityEngine.Object.Instantiate(brushSize);
				TextureScale.Bilinear(texture2D3, (int)(brushSize.width * radius), (int)(brushSize.height * radius));
				newbrushSize = texture2D3;
				testwidth = (int)(brushSize.width * radius);
			}
			MonoBehaviour.print("newsize" + newbrushSize.width);
			start = new Vector2(textureCoord.x, textureCoord.y);
			for (num3 = 0; num3 < newbrushSize.height; num3++)
			{
				for (num4 = 0; num4 < newbrushSize.width; num4++)
				{
					// The paint colour comes from the HSB picker in Export and is the same for
					// every cell. Only the brush alpha and opacity vary across the stamp.
					color = gameObject.GetComponent<Export>().hsb.ToColor();
					color2 = texture2D.GetPixel((int)(textureCoord.x + num4 - newbrushSize.width / 2f), (int)(textureCoord.y + num3 - newbrushSize.height / 2f));
					color3 = texture2D.GetPixel((int)(textureCoord.x - num4 + newbrushSize.width / 2f), (int)(textureCoord.y + num3 - newbrushSize.height / 2f));
					color4 = newbrushSize.GetPixel(num4, num3);
					r = color4.a;
					newAlpha = 1f;
					vector2 = new Vector2(textureCoord.x + num4, textureCoord.y + num3);
					vector3 = new Vector2(num4, num3) + start;
					vector4 = vector3 + new Vector2(2f, 2f);
					// The falloff uses the distance from the stroke segment to a point two pixels
					// beyond the current cell. Only the last cell's value is left in dist, and the
					// colour blend below does not use it.
					a = vector4 - Mathfx.NearestPointStrict(start, vector2, vector4);
					sqrMagnitude = a.sqrMagnitude;
					dist = Mathfx.GaussFalloff(Mathf.Sqrt(sqrMagnitude), num2) * opacity;
					if (mospos == Input.mousePosition)
					{
						r2 = (1f - r) * color2.r + r * color.r;
						g = (1f - r) * color2.g + r * color.g;
						b = (1f - r) * color2.b + r * color.b;
						color6 = new Color(r2, g, b, newAlpha);
						color6 = Color.Lerp(color2, color6, opacity);
					}
					else
					{
						r3 = (1f - r) * color3.r + r * color.r;
						r4 = (1f - r) * color3.g + r * color.g;
						g2 = (1f - r) * color3.b + r * color.b;
						color5 = new Color(r3, r4, g2, newAlpha);
						color5 = Color.Lerp(color3, color5, opacity);
					}
					if (mospos == Input.mousePosition)
					{
						texture2D.SetPixel((int)(textureCoord.x + num4 - newbrushSize.width / 2f), (int)(textureCoord.y + num3 - newbrushSize.height / 2f), color6);
					}
					else
					{
						texture2D.SetPixel((int)(textureCoord.x - num4 + newbrushSize.width / 2f), (int)(textureCoord.y + num3 - newbrushSize.height / 2f), color5);
					}
				}
			}
			texture2D.Apply();
			MonoBehaviour.print("dist" + dist);
			if (PlayerPrefs.GetInt("AutoSave") > 0)
			{
				for (int i = 0; i < plane.transform.parent.gameObject.transform.childCount; i++)
				{
					StartCoroutine(plane.transform.parent.gameObject.transform.GetChild(i).gameObject.GetComponent<statusholder>().backuptexture());
				}
			}
		}
	}
}
