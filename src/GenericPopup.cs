/*
 * Owns two persistent popups: a Yes/No confirmation whose buttons run caller-supplied actions, and
 * a single-button message panel that closes itself. The single instance survives scene loads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class GenericPopup : MonoBehaviour {
    public static GenericPopup instance;
    public Text HeadingText;
    public Text MessageText;
    public Image ToolImage;
    public Button YesButton;
    public Button NoButton;
    public GameObject PopUpPanel;
    public Text HeadingText1;
    public Text MessageText1;
    public GameObject PopUpPanel1;
    public Button okButton;
 

    void Awake() {
        if (instance == null) {
            instance = this;
        } else if (instance != this) {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }
   
    public void ShowPopup(string heading, string msg, Sprite sprite, UnityAction yesCallBack, UnityAction noCallback) {
        HeadingText.text = heading;
        MessageText.text = msg;
        // A null sprite leaves the previous image shown.
        if (sprite != null) {
            ToolImage.sprite = sprite;
        }
        // Clearing listeners first means each Yes or No click runs only the actions from the
        // latest ShowPopup call.
        YesButton.onClick.RemoveAllListeners();
        NoButton.onClick.RemoveAllListeners();
        YesButton.onClick.AddListener(yesCallBack);
        NoButton.onClick.AddListener(noCallback);
        PopUpPanel.SetActive(true);
    }

    public void HidePopUp() {
        // Hiding also plays the click sound, so every caller that closes the popup gets that
        // feedback.
        MusicManager.instance.PlayMusic(MusicManager.instance.clickButton);
        PopUpPanel.SetActive(false);
    }
    public void ShowMessagePopup(string heading,string msg) {
        HeadingText1.text = heading;
        MessageText1.text = msg;
        PopUpPanel1.SetActive(true);
        okButton.onClick.RemoveAllListeners();
        okButton.onClick.AddListener(delegate {
            PopUpPanel1.SetActive(false);
        });
    }
}
