using UnityEngine;
	public class colorpicker : MonoBehaviour {
	
		public Texture2D colorPicker;
		public Color colorpick;
		public GUIText guitext;
		public Color col=Color.white;
		public float vSliderValue=0;
		public float vSliderValue2=0;

		public virtual void OnGUI() {
	
			Color tmp = default(Color);
	
			if (GUI.RepeatButton(new Rect(0, 0, 256, 256), colorPicker)) {
	
				Vector2 mousePos=Event.current.mousePosition;
				float x=mousePos.x+3;	// adjust the input point a few pixels
				float y=256-mousePos.y-1;// remove the heightvalue of the window header
	
				// GetPixel samples the texture with y counted from the bottom, so the GUI y
				// (counted from the top) is flipped against the 256-pixel button height.
				tmp = colorPicker.GetPixel((int)x,(int)y);
				HSBColor hsbc = new HSBColor(tmp);
				colorpick=tmp;
	
				guitext.material.color=tmp;
				guitext.text=guitext.material.color.ToString();
				
			}

			// The slider sets the blue of the picked colour.
			colorpick.b = GUI.VerticalSlider (new Rect (330,25,100,30), colorpick.b, 1.0f, 0.0f);
		}
}
