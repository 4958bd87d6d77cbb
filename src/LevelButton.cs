/*
 * Sets a level thumbnail on a child Image and makes the child Button load the GamePlay scene when
 * clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelButton : MonoBehaviour
{
    Image image;
    Button button;
	// Use this for initialization
	void Start ()
    {
        
        image = GetComponentInChildren<Image>();
        button = GetComponentInChildren<Button>();

    }
	public void SetImage(Sprite sprite)
    {
        // Components are looked up again here because SetImage is called right after Instantiate,
        // before this object's Start has run.
        image = GetComponentInChildren<Image>();
        button = GetComponentInChildren<Button>();
        image.sprite = sprite;
        if (button != null)
        {
            button.onClick.AddListener(ButtonClicked); 
        }
    }
    public void ButtonClicked()
    {
        Debug.Log("Button Clicked "+ image.sprite.name);
        SceneManager.LoadScene("GamePlay");
    }

}
