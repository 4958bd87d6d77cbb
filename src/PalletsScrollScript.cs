/*
 * Steps a pallet scrollbar right or left with a click sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class PalletsScrollScript : MonoBehaviour
{
    public Scrollbar palletScrollBar;
    void Start()
    {
        
    }

    public void ShowRightPallet()
    {
        MusicManager.instance.PlayMusic(MusicManager.instance.clickButton);
        // Scrollbar values are clamped to 0..1, so one step jumps straight to an end.
        palletScrollBar.value++;
    }

    public void ShowLeftPallet()
    {
        MusicManager.instance.PlayMusic(MusicManager.instance.clickButton);
        palletScrollBar.value--;
    }


}
