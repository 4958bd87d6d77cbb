using UnityEngine;
using UnityEngine.UI;
public class PlaySoundUI : MonoBehaviour
{
    public void PlaySound()
    {
        string soundsLocation = LoadJSON.CategoriesList[SessionManager.currentCategory].LEVELS_LIST[SessionManager.currentPaintingMaskIndex].SOUNDS_LOCATION;
        AudioClip[] audioclips = Resources.LoadAll<AudioClip>(soundsLocation);
        // Range(int, int) excludes the upper bound. With no clips clipIndex is 0, and the length
        // check skips playback.
        int clipIndex = UnityEngine.Random.Range(0, audioclips.Length);
        if (audioclips.Length>0)
        {
            MusicManager.instance.PlayMusic(audioclips[clipIndex]);
        }
     }
}
