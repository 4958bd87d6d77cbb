/*
 * Selects MobilePaint's fill mode with a click sound whenever its Toggle turns on; SetMode ignores
 * changes that turn the toggle off.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EvlaTix {
	public class ToggleFloodFillModeUI : MonoBehaviour {
		public MobilePaint mobilePaint;

		void Start () {
			if (mobilePaint == null) {
				Debug.LogError ("No MobilePaint assigned at " + transform.name);
    		}
			GetComponent<Toggle>().onValueChanged.AddListener((bool a) => {
				SetMode();
			});
		}
		
		public void SetMode() {
			if (GetComponent<Toggle>().isOn == true) {
				MusicManager.instance.PlayMusic(MusicManager.instance.clickButton);
				mobilePaint.SetDrawModeFill();
			}
		}
	}
}
