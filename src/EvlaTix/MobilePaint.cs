using System.Collections.Generic;
using UnityEngine;

namespace EvlaTix {
	/// <summary>
	/// The painting canvas: the chosen level's picture, one screen pixel to one canvas pixel. In
	/// DrawMode.Default a held touch paints a disc of radius brushSize in paintColor; in
	/// DrawMode.FloodFill a touch fills the 4-connected region of the touched pixel's colour.
	/// </summary>
	public class MobilePaint : MonoBehaviour {
		public static MobilePaint instance;
		public Color paintColor = Color.black;
		public int brushSize = 4;
		public DrawMode drawMode = DrawMode.Default;

		private Texture2D canvas;
		private Color[] picture;

		void Awake () {
			instance = this;
			Level level = LoadJSON.CategoriesList[SessionManager.currentCategory].LEVELS_LIST[SessionManager.currentPaintingMaskIndex];
			Texture2D source = Resources.Load<Texture2D>(level.IMAGE_LOCATION);
			canvas = new Texture2D(source.width, source.height);
			picture = source.GetPixels();
			ClearImage();
		}

		void Update () {
			int x = (int)Input.mousePosition.x;
			int y = (int)Input.mousePosition.y;
			if (!Input.GetMouseButton(0) || !Inside(x, y)) {
				return;
			}
			if (drawMode == DrawMode.FloodFill) {
				if (Input.GetMouseButtonDown(0)) {
					FloodFill(x, y);
				}
			} else {
				for (int py = y - brushSize; py <= y + brushSize; py++) {
					for (int px = x - brushSize; px <= x + brushSize; px++) {
						if (Inside(px, py) && (px - x) * (px - x) + (py - y) * (py - y) <= brushSize * brushSize) {
							canvas.SetPixel(px, py, paintColor);
						}
					}
				}
			}
			canvas.Apply();
		}

		bool Inside (int x, int y) {
			return x >= 0 && y >= 0 && x < canvas.width && y < canvas.height;
		}

		void FloodFill (int x, int y) {
			Color target = canvas.GetPixel(x, y);
			if (target == paintColor) {
				return;
			}
			Stack<(int x, int y)> open = new Stack<(int x, int y)>();
			open.Push((x, y));
			while (open.Count > 0) {
				(int x, int y) p = open.Pop();
				if (!Inside(p.x, p.y) || canvas.GetPixel(p.x, p.y) != target) {
					continue;
				}
				canvas.SetPixel(p.x, p.y, paintColor);
				open.Push((p.x + 1, p.y));
				open.Push((p.x - 1, p.y));
				open.Push((p.x, p.y + 1));
				open.Push((p.x, p.y - 1));
			}
		}

		public void SetDrawModeBrush () {
			drawMode = DrawMode.Default;
		}

		public void SetDrawModeFill () {
			drawMode = DrawMode.FloodFill;
		}

		/// <summary>
		/// Puts the level's picture back on the canvas.
		/// </summary>
		public void ClearImage () {
			canvas.SetPixels(picture);
			canvas.Apply();
		}

		public Texture2D GetScreenshot () {
			Texture2D shot = new Texture2D(canvas.width, canvas.height);
			shot.SetPixels(canvas.GetPixels());
			shot.Apply();
			return shot;
		}
	}
}
