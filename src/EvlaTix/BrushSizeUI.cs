/*
 * Binds a Slider to MobilePaint.brushSize: Start copies the current size into the slider, then
 * each change writes back, truncated to an int.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EvlaTix {
	public class BrushSizeUI : MonoBehaviour {
		public MobilePaint mobilePaint;

		private Slider slider;
		void Start () {
			if (mobilePaint == null) {
				Debug.LogError ("No MobilePaint assigned at " + transform.name);
    		}
            slider = GetComponent<Slider>();
            slider.value = mobilePaint.brushSize;

            slider.onValueChanged.AddListener((float value) => {
				mobilePaint.brushSize = (int)value;
			});
		}
	}
}
