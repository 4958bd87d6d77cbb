/*
 * On Start, tints this object's GUITexture with the canvas MobilePaint's current paint color.
 */
using UnityEngine;

namespace EvlaTix {
	public class GetStartColor : MonoBehaviour {
		public GameObject canvas;

		void Start () {
			GetComponent<GUITexture>().color = canvas.GetComponent<MobilePaint>().paintColor;
		}
	}
}
