/*
 * Clears the assigned painter's MobilePaint image when this object's collider is clicked.
 */
using UnityEngine;

namespace EvlaTix {
	public class ClearButton : MonoBehaviour {
		public GameObject painter;

		void OnMouseDown() {
			painter.GetComponent<MobilePaint>().ClearImage();
		}
	}
}
