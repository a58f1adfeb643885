/*
 * Per-frame input handlers for a MonoBehaviour that rotates and scales picked objects, moves a
 * spray board, and paints into the main texture of the `plane` object. Every handler reads its
 * mode toggles, sliders and chosen colour from the `Export` component on the same GameObject. The
 * painting methods cast a ray from the cursor, turn the hit's UV into pixel coordinates, blend
 * brush pixels into the target with SetPixel, and upload with Apply. They share cached fields
 * (`newbrushSize`, `comparename`, `newAlpha`, `hit`, `spraytexture`) across calls and frames. When
 * the AutoSave preference is above zero, each child of the plane's parent starts a `backuptexture`
 * coroutine after painting.
 */
using System;
using UnityEngine;

public partial class PaintVertices : MonoBehaviour
{
	public virtual void ExpertRotateObject(Transform hit)
	{
		RaycastHit raycastHit = default(RaycastHit);
		// The scroll wheel moves `zDistance`, which ScaleObject and the spray board placement in
		// Paintontexture use as the screen-to-world depth.
		zDistance += Input.GetAxis("Mouse ScrollWheel") * 1f;
		// With no finger down, each axis eases towards zero, so a flick keeps spinning and then
		// slows to a stop.
		if (Input.touchCount < 1)
		{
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
			// A touch that starts on empty space (the ray hits nothing) arms rotation. A touch
			// that starts on a collider disarms it for the rest of that gesture, so dragging on an
			// object does not spin it.
			case TouchPhase.Began:
				RotateVelocity.x = 0f;
				RotateVelocity.y = 0f;
				RotateVelocity.z = 0f;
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
				// `ignoringRaycast` is only ever set here, never cleared, so after the first
				// empty-space touch only `okrotate` gates the drag.
				if (!okrotate)
				{
					return;
				}
				if (!ignoringRaycast)
				{
					return;
				}
				// Screen drag in pixels becomes degrees per frame: x drag turns around the local x
				// axis and y drag around the local y axis.
				RotateVelocity.x = touch.deltaPosition.x;
				RotateVelocity.y = touch.deltaPosition.y;
				break;
			}
		}
		if (Input.GetKeyDown(KeyCode.K))
		{
			RotateVelocity.z = 30f;
		}
		// The product is stored back into the field, so it compounds across frames: with
		// hSliderRotate 0.5 and no new drag, a velocity of 10 becomes 5, then 2.5, on top of the
		// SmoothDamp decay.
		RotateVelocity *= gameObject.GetComponent<Export>().hSliderRotate;
		// When the hit object has a parent, the parent is turned instead, so the whole group
		// rotates together.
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
		// `pointer` is the cursor's world position at the current `zDistance` depth. Its y value
		// drives scaling for mouse input.
		Vector3 pointer = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, zDistance));
		float magnitudeSum = hit.position.magnitude + pointer.magnitude;
		MonoBehaviour.print("mag" + magnitudeSum);
		if (Input.touchCount == 1)
		{
			touch = Input.touches[0];
			switch (touch.phase)
			{
			case TouchPhase.Moved:
				// On a touch drag, pointer.y is replaced by the finger delta divided by 100. For
				// example, a 50-pixel drag gives 0.5.
				pointer.y = touch.deltaPosition.y / 100f;
				break;
			}
		}
		// The increment is rebuilt from zero every frame, so scale only changes while input
		// persists. A negative pointer.y shrinks the object.
		ScaleObj.x = 0f;
		ScaleObj.y = 0f;
		ScaleObj.z = 0f;
		if (gameObject.GetComponent<Export>().toggleX)
		{
			ScaleObj.x += pointer.y * Time.deltaTime;
		}
		if (gameObject.GetComponent<Export>().toggleY)
		{
			ScaleObj.y += pointer.y * Time.deltaTime;
		}
		if (gameObject.GetComponent<Export>().toggleZ)
		{
			ScaleObj.z += pointer.y * Time.deltaTime;
		}
		Mathf.Clamp(ScaleObj.x, 0f, 999f);
		Mathf.Clamp(ScaleObj.y, 0f, 999f);
		Mathf.Clamp(ScaleObj.z, 0f, 999f);
		// Example: pointer.y 0.5, deltaTime 0.02 and hSliderScale 2 add 0.02 to each enabled axis
		// of localScale.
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

	/// <summary>
	/// Same per-axis growth as ScaleObject, but driven by `moveJoystick` y and applied to `plane`
	/// (or its parent) rather than a raycast hit.
	/// </summary>
	public virtual void newScaleObject()
	{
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
			// A touch that just began zeroes the increment before the slider multiply, so that
			// frame adds nothing.
			case TouchPhase.Began:
				ScaleObj = Vector3.zero;
				break;
			case TouchPhase.Moved:
				// When no axis is chosen, a drag starts the SelectAxis coroutine on every moved
				// frame.
				if (gameObject.GetComponent<Export>().noaxisselected)
				{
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
		RaycastHit sprayHit = default(RaycastHit);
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
		// Without a spray board, reset is forced so the board gets created from `sprayboard`.
		if (!spraytest)
		{
			gameObject.GetComponent<Export>().toggleReset = true;
		}
		polyspeed = gameObject.GetComponent<Export>().PolySpeedValue;
		// The board's transparency follows the PolyAlpha slider each frame, so the target stays
		// visible through it.
		if (spraytest)
		{
			float polyAlpha = gameObject.GetComponent<Export>().PolyAlpha;
			Color color = spraytest.transform.renderer.material.color;
			color.a = polyAlpha;
			spraytest.transform.renderer.material.color = color;
		}
		// Only the first enabled mode in this chain acts. Each mode moves the board by joystick
		// input divided by `polyspeed`, so a larger PolySpeedValue gives slower motion.
		if (gameObject.GetComponent<Export>().togglePolyFront)
		{
			gameObject.GetComponent<Export>().polyon = true;
			if (spraytest)
			{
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
			// Reset replaces the board with a fresh instance placed under the cursor at
			// `zDistance` depth. It also re-caches the board's texture as the paint source.
			if (spraytest)
			{
				UnityEngine.Object.Destroy(spraytest);
			}
			gameObject.GetComponent<Export>().polyon = false;
			spraytest = (GameObject)UnityEngine.Object.Instantiate(sprayboard);
			spraytexture = (Texture2D)spraytest.renderer.material.mainTexture;
			spraytest.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, zDistance));
		}
		else
		{
			gameObject.GetComponent<Export>().polyon = false;
		}
		// A frame spent in reset mode does no painting.
		if (gameObject.GetComponent<Export>().toggleReset)
		{
			return;
		}
		Texture2D targetTexture = (Texture2D)plane.renderer.material.mainTexture;
		// The two rays follow the same cursor ray but each mask drops a different single layer
		// bit, so `hit` and `sprayHit` can land on different colliders. `hit` must be the plane.
		int targetMask = ~256;
		int sprayMask = ~512;
		if (!Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out hit, float.PositiveInfinity, targetMask))
		{
			return;
		}
		if (!Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out sprayHit, float.PositiveInfinity, sprayMask))
		{
			return;
		}
		if (hit.transform.gameObject != plane)
		{
			return;
		}
		Vector3 cameraOffset = transform.position - hit.transform.position;
		MonoBehaviour.print("camera" + cameraOffset.magnitude);
		// The preview marker grows with camera distance. For example, distance 10 and radius 0.05
		// give a scale of 0.5.
		float previewSize = cameraOffset.magnitude * radius;
		PPtransform.localScale = new Vector3(previewSize, previewSize, 0f);
		// textureCoord is UV in 0..1, scaled to pixels. For example, u 0.25 on a 512-wide texture
		// gives x 128.
		Vector2 targetPixel = hit.textureCoord;
		targetPixel.x *= targetTexture.width;
		targetPixel.y *= targetTexture.height;
		Vector2 sprayPixel = sprayHit.textureCoord;
		sprayPixel.x *= spraytexture.width;
		sprayPixel.y *= spraytexture.height;
		SrcWidth.text = "Src: " + spraytexture.width.ToString();
		TargetWidth.text = "Target: " + targetTexture.width.ToString();
		MonoBehaviour.print("plane" + targetPixel.x);
		MonoBehaviour.print("src" + sprayPixel.x);
		// On phones and tablets, two or more fingers are left for other gestures and never paint.
		if ((Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) && Input.touchCount > 1)
		{
			return;
		}
		if (!Input.GetMouseButton(0))
		{
			return;
		}
		MonoBehaviour.print("clicked");
		// The brush covers a `radius` fraction of the source texture. For example, radius 0.1 on a
		// 256-wide source gives 25.6, so the loop runs columns 0 through 25.
		float brushWidth = radius * spraytexture.width;
		float brushHeight = radius * spraytexture.height;
		MonoBehaviour.print("maxbrushwidth" + brushWidth);
		MonoBehaviour.print("brushSize" + brushSize.width);
		if (gameObject.GetComponent<Export>().toggleTexture)
		{
			for (int row = 0; row < brushHeight; row++)
			{
				for (int column = 0; column < brushWidth; column++)
				{
					// Pixels are copied only while the spray ray is on a SrcPixel-tagged collider
					// and the source offset stays inside the source texture.
					if (sprayHit.transform.tag != "SrcPixel" || (sprayPixel.y + row >= spraytexture.height) || (sprayPixel.x + column >= spraytexture.width))
					{
						continue;
					}
					Color sprayColor = spraytexture.GetPixel((int)(sprayPixel.x + column), (int)(sprayPixel.y + row));
					if (hit.transform.tag == "Target" && !(targetPixel.y + row >= targetTexture.height) && !(targetPixel.x + column >= targetTexture.width))
					{
						// Source pixels are read from the hit point onwards, but written into the
						// target centred on its hit point by subtracting half the brush size.
						Color targetColor = targetTexture.GetPixel((int)(targetPixel.x + column - brushWidth / 2f), (int)(targetPixel.y + row - brushHeight / 2f));
						float sprayAlpha = sprayColor.a;
						// Standard "over" compositing by the source alpha, then Lerp by `opacity`.
						// The output alpha comes from the shared `newAlpha` field, which the other
						// paint methods set to 1.
						float r = (1f - sprayAlpha) * targetColor.r + sprayAlpha * sprayColor.r;
						float g = (1f - sprayAlpha) * targetColor.g + sprayAlpha * sprayColor.g;
						float b = (1f - sprayAlpha) * targetColor.b + sprayAlpha * sprayColor.b;
						Color blended = new Color(r, g, b, newAlpha);
						blended = Color.Lerp(targetColor, blended, opacity);
						targetTexture.SetPixel((int)(targetPixel.x + column - brushWidth / 2f), (int)(targetPixel.y + row - brushHeight / 2f), blended);
					}
				}
			}
			// Apply uploads the SetPixel changes to the GPU once after the whole brush loop.
			targetTexture.Apply();
			if (PlayerPrefs.GetInt("AutoSave") > 0)
			{
				// This requires that `plane` has a parent and that every sibling carries a
				// statusholder.
				for (int i = 0; i < plane.transform.parent.gameObject.transform.childCount; i++)
				{
					StartCoroutine(plane.transform.parent.gameObject.transform.GetChild(i).gameObject.GetComponent<statusholder>().backuptexture());
				}
			}
		}
	}

	/// <summary>
	/// `hit` is passed by value, so the caller's RaycastHit is never filled in. The method returns
	/// pixel coordinates on `tex`, or (0,0) on a miss or tag mismatch. For example, UV (0.25, 0.5)
	/// on 512x256 gives (128, 128).
	/// </summary>
	public virtual Vector2 rayhit(RaycastHit hit, Texture2D tex, string target, int layerMask)
	{
		Vector2 result = default(Vector2);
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
		if (unappliedMesh && unappliedMesh.GetComponent<MeshCollider>())
		{
			// Clearing sharedMesh first makes the collider rebuild from the current mesh, even
			// when it is the same mesh object.
			unappliedMesh.GetComponent<MeshCollider>().sharedMesh = null;
			unappliedMesh.GetComponent<MeshCollider>().sharedMesh = unappliedMesh.sharedMesh;
		}
	}

	/// <summary>
	/// Repeated integer division by 3 until 1 or not positive. Traces: 27→9→3→1 returns 1, 10→3→1
	/// returns 1, 6→2→0 returns 0. A negative input is returned unchanged.
	/// </summary>
	public virtual int divideby3(int num)
	{
		while (num != 1 && num > 0)
		{
			num /= 3;
		}
		return num;
	}

	/// <summary>
	/// `mospos` is the screen point to paint at. When it differs from the current mouse position,
	/// the stroke is written mirrored.
	/// </summary>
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
		int mask = ~256;
		if (!Physics.Raycast(camera.ScreenPointToRay(mospos), out hit, float.PositiveInfinity, mask))
		{
			return;
		}
		Texture2D targetTexture = (Texture2D)hit.transform.gameObject.renderer.material.mainTexture;
		if (hit.transform.gameObject != plane)
		{
			return;
		}
		Vector3 cameraOffset = transform.position - hit.transform.position;
		MonoBehaviour.print("camera" + cameraOffset.magnitude);
		float brushExtent = brushSize.width * radius;
		// A zero scale hides the preview marker while texture-stamping.
		PPtransform.localScale = new Vector3(0f, 0f, 0f);
		Vector2 targetPixel = hit.textureCoord;
		targetPixel.x *= targetTexture.width;
		targetPixel.y *= targetTexture.height;
		if ((Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) && Input.touchCount > 1)
		{
			return;
		}
		if (!Input.GetMouseButton(0))
		{
			return;
		}
		MonoBehaviour.print("clicked");
		int row = default(int);
		int column = default(int);
		Texture2D scaledSource = default(Texture2D);
		int scaledWidth = default(int);
		Color sourceColor = default(Color);
		Color targetColor = default(Color);
		Color mirrorColor = default(Color);
		Color brushPixel = default(Color);
		float brushAlpha = default(float);
		Color mirrorPainted = default(Color);
		Color painted = default(Color);
		if (gameObject.GetComponent<Export>().toggleTexturepaintsrc)
		{
			// `newbrushSize` caches a brush copy between calls. It is recopied when the brush
			// asset changes by name, and recopied and resized when the wanted width (brush width ×
			// radius) differs from the cached width.
			if (comparename != brushSize.name)
			{
				comparename = brushSize.name;
				Texture2D brushCopy = (Texture2D)UnityEngine.Object.Instantiate(brushSize);
				newbrushSize = brushCopy;
			}
			scaledWidth = (int)(brushSize.width * radius);
			if (scaledWidth != newbrushSize.width)
			{
				Texture2D brushCopy = (Texture2D)UnityEngine.Object.Instantiate(brushSize);
				if (texturepaint)
				{
					scaledSource = (Texture2D)UnityEngine.Object.Instantiate(texturepaint);
				}
				TextureScale.Bilinear(brushCopy, (int)(brushSize.width * radius), (int)(brushSize.height * radius));
				if (scaledSource)
				{
					TextureScale.Bilinear(scaledSource, (int)(brushSize.width * radius), (int)(brushSize.height * radius));
				}
				newbrushSize = brushCopy;
			}
			// `scaledSource` is local and destroyed after the loop, so each call makes a new copy
			// of `texturepaint` resized to the brush size.
			if (!scaledSource)
			{
				scaledSource = (Texture2D)UnityEngine.Object.Instantiate(texturepaint);
				TextureScale.Bilinear(scaledSource, (int)(brushSize.width * radius), (int)(brushSize.height * radius));
			}
			MonoBehaviour.print("newsize" + newbrushSize.width);
			for (row = 0; row < newbrushSize.height; row++)
			{
				for (column = 0; column < newbrushSize.width; column++)
				{
					sourceColor = scaledSource.GetPixel(column, row);
					// Normal and mirror coordinates share a row but reflect x about the hit point.
					// For example, with width 4 and hit x 100, columns 0..3 write x 98..101
					// normally and x 102..99 mirrored.
					targetColor = targetTexture.GetPixel((int)(targetPixel.x + column - newbrushSize.width / 2f), (int)(targetPixel.y + row - newbrushSize.height / 2f));
					mirrorColor = targetTexture.GetPixel((int)(targetPixel.x - column + newbrushSize.width / 2f), (int)(targetPixel.y + row - newbrushSize.height / 2f));
					brushPixel = newbrushSize.GetPixel(column, row);
					brushAlpha = brushPixel.a;
					newAlpha = 1f;
					// Comparing against the live mouse position picks between the direct and
					// mirrored stamp for the whole loop.
					if (mospos == Input.mousePosition)
					{
						// brushAlpha weights the source over the existing pixel, and opacity then
						// blends that result back towards the original. With brushAlpha = 0.5 and
						// opacity = 0.5, the source contributes 25%.
						painted = brushAlpha * sourceColor + targetColor * (1f - brushAlpha);
						painted = Color.Lerp(targetColor, painted, opacity);
					}
					else
					{
						float r2 = (1f - brushAlpha) * mirrorColor.r + brushAlpha * sourceColor.r;
						float g2 = (1f - brushAlpha) * mirrorColor.g + brushAlpha * sourceColor.g;
						float b2 = (1f - brushAlpha) * mirrorColor.b + brushAlpha * sourceColor.b;
						mirrorPainted = new Color(r2, g2, b2, newAlpha);
						mirrorPainted = Color.Lerp(mirrorColor, mirrorPainted, opacity);
					}
					if (mospos == Input.mousePosition)
					{
						targetTexture.SetPixel((int)(targetPixel.x + column - newbrushSize.width / 2f), (int)(targetPixel.y + row - newbrushSize.height / 2f), painted);
					}
					else
					{
						targetTexture.SetPixel((int)(targetPixel.x - column + newbrushSize.width / 2f), (int)(targetPixel.y + row - newbrushSize.height / 2f), mirrorPainted);
					}
				}
			}
			targetTexture.Apply();
			// The resized source is destroyed here to release it before the next call builds
			// another.
			UnityEngine.Object.Destroy(scaledSource);
			if (PlayerPrefs.GetInt("AutoSave") > 0)
			{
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
		int mask = ~256;
		if (!Physics.Raycast(camera.ScreenPointToRay(mospos), out hit, float.PositiveInfinity, mask))
		{
			return;
		}
		if (hit.transform.gameObject != plane)
		{
			return;
		}
		Texture2D targetTexture = (Texture2D)hit.transform.gameObject.renderer.material.mainTexture;
		Vector3 cameraOffset = transform.position - hit.transform.position;
		// `brushExtent` is the brush footprint in target pixels. Below it feeds the Gaussian
		// falloff as its width.
		float brushExtent = brushSize.width * radius;
		Vector2 targetPixel = hit.textureCoord;
		targetPixel.x *= targetTexture.width;
		targetPixel.y *= targetTexture.height;
		MonoBehaviour.print("hitcor" + hit.textureCoord);
		if ((Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) && Input.touchCount > 1)
		{
			return;
		}
		int row = default(int);
		int column = default(int);
		int scaledWidth = default(int);
		Color paintColor = default(Color);
		Color targetColor = default(Color);
		Color mirrorColor = default(Color);
		Color brushPixel = default(Color);
		float brushAlpha = default(float);
		Vector2 cellPixel = default(Vector2);
		Vector2 brushCell = default(Vector2);
		Vector2 samplePoint = default(Vector2);
		Vector2 offset = default(Vector2);
		float sqrMagnitude = default(float);
		float r2 = default(float);
		float g = default(float);
		float b = default(float);
		float mirrorR = default(float);
		Color mirrorPainted = default(Color);
		float mirrorG = default(float);
		float mirrorB = default(float);
		Color painted = default(Color);
		// Unlike Paintontextureonly, the mouse-button check is combined with the colour-source
		// toggle, so the ray and pixel lookup still run when the button is up.
		if (Input.GetMouseButton(0) && gameObject.GetComponent<Export>().toggleColorpaintsrc)
		{
			if (comparename != brushSize.name)
			{
				comparename = brushSize.name;
				Texture2D brushCopy = (Texture2D)UnityEngine.Object.Instantiate(brushSize);
				newbrushSize = brushCopy;
			}
			scaledWidth = (int)(brushSize.width * radius);
			if (scaledWidth != newbrushSize.width)
			{
				Texture2D brushCopy = (Texture2D)UnityEngine.Object.Instantiate(brushSize);
				TextureScale.Bilinear(brushCopy, (int)(brushSize.width * radius), (int)(brushSize.height * radius));
				newbrushSize = brushCopy;
				// `testwidth` records the brush width in pixels after each resize.
				testwidth = (int)(brushSize.width * radius);
			}
			MonoBehaviour.print("newsize" + newbrushSize.width);
			// `start` stores the stroke centre in target pixels for the falloff sample below.
			start = new Vector2(targetPixel.x, targetPixel.y);
			for (row = 0; row < newbrushSize.height; row++)
			{
				for (column = 0; column < newbrushSize.width; column++)
				{
					// The paint colour comes from the HSB picker on Export and is read again for
					// every pixel.
					paintColor = gameObject.GetComponent<Export>().hsb.ToColor();
					targetColor = targetTexture.GetPixel((int)(targetPixel.x + column - newbrushSize.width / 2f), (int)(targetPixel.y + row - newbrushSize.height / 2f));
					mirrorColor = targetTexture.GetPixel((int)(targetPixel.x - column + newbrushSize.width / 2f), (int)(targetPixel.y + row - newbrushSize.height / 2f));
					brushPixel = newbrushSize.GetPixel(column, row);
					brushAlpha = brushPixel.a;
					newAlpha = 1f;
					cellPixel = new Vector2(targetPixel.x + column, targetPixel.y + row);
					brushCell = new Vector2(column, row) + start;
					samplePoint = brushCell + new Vector2(2f, 2f);
					// `dist` is a Gaussian falloff of the sample's distance from a nearest point,
					// scaled by opacity. In this method it is only printed after the loop and
					// holds the last pixel's value.
					offset = samplePoint - Mathfx.NearestPointStrict(start, cellPixel, samplePoint);
					sqrMagnitude = offset.sqrMagnitude;
					dist = Mathfx.GaussFalloff(Mathf.Sqrt(sqrMagnitude), brushExtent) * opacity;
					if (mospos == Input.mousePosition)
					{
						// Same alpha-over-then-opacity blend as the texture stamp, but with a flat
						// picker colour in place of source pixels, weighted by the brush alpha.
						r2 = (1f - brushAlpha) * targetColor.r + brushAlpha * paintColor.r;
						g = (1f - brushAlpha) * targetColor.g + brushAlpha * paintColor.g;
						b = (1f - brushAlpha) * targetColor.b + brushAlpha * paintColor.b;
						painted = new Color(r2, g, b, newAlpha);
						painted = Color.Lerp(targetColor, painted, opacity);
					}
					else
					{
						mirrorR = (1f - brushAlpha) * mirrorColor.r + brushAlpha * paintColor.r;
						mirrorG = (1f - brushAlpha) * mirrorColor.g + brushAlpha * paintColor.g;
						mirrorB = (1f - brushAlpha) * mirrorColor.b + brushAlpha * paintColor.b;
						mirrorPainted = new Color(mirrorR, mirrorG, mirrorB, newAlpha);
						mirrorPainted = Color.Lerp(mirrorColor, mirrorPainted, opacity);
					}
					if (mospos == Input.mousePosition)
					{
						targetTexture.SetPixel((int)(targetPixel.x + column - newbrushSize.width / 2f), (int)(targetPixel.y + row - newbrushSize.height / 2f), painted);
					}
					else
					{
						targetTexture.SetPixel((int)(targetPixel.x - column + newbrushSize.width / 2f), (int)(targetPixel.y + row - newbrushSize.height / 2f), mirrorPainted);
					}
				}
			}
			targetTexture.Apply();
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
