using UnityEngine;

// The image that the phone's gallery picker handed back, for the texture list to take.
public class Picker {

	public static Texture2D Previewimage;
}
