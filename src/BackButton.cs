/*
 * Maps Escape presses and the back button to a screen change chosen by
 * SessionManager.currentScreen: "gamePlay" loads Menu, "selectionScreen" returns to the main menu,
 * and any other value quits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackButton : MonoBehaviour {

    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (SessionManager.currentScreen.Equals("gamePlay"))
            {
                SceneManager.LoadScene("Menu", LoadSceneMode.Single);
            }
            else if (SessionManager.currentScreen.Equals("selectionScreen"))
            {
                // Skipped when no MainMenuScript has registered itself, so the key does nothing on
                // this screen.
                if (MainMenuScript.instance != null)
                {
                    MainMenuScript.instance.GoToMainMenu();
                }
            }
            else
            {
                Application.Quit();
            }

        }
    }

    /// <summary>
    /// Same branches as the Escape check in Update; keep both in step when adding screens.
    /// </summary>
    public void backBtnClick()
    {
        if (SessionManager.currentScreen.Equals("gamePlay"))
        {
            SceneManager.LoadScene("Menu", LoadSceneMode.Single);
        }
        else if (SessionManager.currentScreen.Equals("selectionScreen"))
        {

            if (MainMenuScript.instance != null)
            {
                MainMenuScript.instance.GoToMainMenu();
            }

        }
        else {
                Application.Quit();
        }
    }

}
