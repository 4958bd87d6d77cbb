/*
 * Each time the object is enabled, its scrollbar is tweened from 0 to 1 over 0.8 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollerAnimation : MonoBehaviour {
    public Scrollbar bar;

    private void OnEnable() {
        LeanTween.value(0, 1, 0.8f).setOnUpdate((float value) => {
            bar.value = value;
        });
    }
}
