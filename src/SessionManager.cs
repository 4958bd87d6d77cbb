/*
 * Static fields hold the chosen category, level and screen name across scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SessionManager {

	public static int currentPaintingMaskIndex;
	public static int currentCategory;
	public static string currentScreen = "none";


}
