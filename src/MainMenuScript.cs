/*
 * Switches the menu scene between the main menu and the level-selection screen, playing audio,
 * recording the screen in SessionManager.currentScreen and logging it to analytics.
 */
using UnityEngine;

public class MainMenuScript : MonoBehaviour
{
    public static MainMenuScript instance;
    public GameObject selectionScreen;
    public GameObject MainMenuScreen;
    public GameObject BackButton;
    
    void Start()
    {
        MusicManager.instance.PlaySound(MusicManager.instance.mainmenu);
        // When currentScreen is "gamePlay", the scene opens on the selection screen instead of the
        // main menu.
        if (SessionManager.currentScreen.Equals("gamePlay")) {
            GoToSelectionScreen();
        }
    }
    void Awake() {
        // Unlike the other singletons this one is neither kept across scenes nor destroyed when
        // duplicated.
        if (instance == null) {
            instance = this;
        }
    }
    public void GoToSelectionScreen()
    {
        MusicManager.instance.PlaySound(MusicManager.instance.selection);
        MusicManager.instance.PlayMusic(MusicManager.instance.clickButton);
        SessionManager.currentScreen = "selectionScreen";
        selectionScreen.SetActive(true);
        BackButton.SetActive(true);
        MainMenuScreen.SetActive(false);
        GoogleAnalyticsController.Instance.LogScreen("go to Selection Screen");
    }
    public void GoToMainMenu()
    {
        MusicManager.instance.PlaySound(MusicManager.instance.mainmenu);
        selectionScreen.SetActive(false);
        BackButton.SetActive(false);
        MainMenuScreen.SetActive(true);
        GoogleAnalyticsController.Instance.LogScreen("go to Main Menu");
        SessionManager.currentScreen = "Menu";
    }
}
