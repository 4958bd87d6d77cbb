/*
 * Runs an endless menu demo: a hand moves between paint points and an image, and the image sprite
 * changes to show it being colored, while the play button pulses. The hand loop chains tweens
 * through completion callbacks. It goes from the initial position to paint 1, then image point 1
 * (second sprite), paint 2, image point 2 (third sprite) and back to the start, where the first
 * sprite returns. Both loops begin in Start and stop only when OnDestroy cancels all tweens.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuHandAnimation : MonoBehaviour {
    public Sprite Elephent1;
    public Sprite Elephent2;
    public Sprite Elephent3;
    public Image Elephent;
    public GameObject Hand;
    public Transform ElephentPoint1;
    public Transform ElephentPoint2;
    public Transform PaintPoint1;
    public Transform PaintPoint2;
    public Transform HandInitial;
    [Header("PLAY BUTTON ANIMATION")]
    public GameObject PlayButton;

    private void Start() {
        MoveHandToInitialPosition();
        PlayButtonAnimation();
    }

    void StartAnimation() {
        LeanTween.move(Hand, ElephentPoint1.position, 1).setOnComplete(() => {
            Elephent.sprite = Elephent2;
            LeanTween.move(Hand, HandInitial.position, 0.5f).setOnComplete(() => {
                LeanTween.move(Hand, ElephentPoint1.position, 1).setOnComplete(() => {
                    Elephent.sprite = Elephent3;
                });
            });
        });
    }

    void MoveHandToInitialPosition() {
        LeanTween.move(Hand, HandInitial.position, 1).setOnComplete(() => {
            MoveHandToPaint1Position();
            Elephent.sprite = Elephent1;
        });
    }

    void MoveHandToPaint1Position() {
        LeanTween.move(Hand, PaintPoint1.position, 1).setOnComplete(() => {
            // Each move takes one second; delayedCall adds the short pauses at the paint points
            // and after each sprite change.
            LeanTween.delayedCall(0.3f, MoveHandToElephentPoint1Position);
        });
    }

    void MoveHandToElephentPoint1Position() {
        LeanTween.move(Hand, ElephentPoint1.position, 1).setOnComplete(() => {
            Elephent.sprite = Elephent2;
            LeanTween.delayedCall(0.2f, MoveHandToPaint2Position);
        });
    }

    void MoveHandToElephentPoint2Position() {
        LeanTween.move(Hand, ElephentPoint2.position, 1).setOnComplete(() => {
            Elephent.sprite = Elephent3;
            LeanTween.delayedCall(0.2f, MoveHandToInitialPosition);
        });
    }

    void MoveHandToPaint2Position() {
        LeanTween.move(Hand, PaintPoint2.position, 1).setOnComplete(() => {
            LeanTween.delayedCall(0.3f, MoveHandToElephentPoint2Position);
            
        });
    }

    void PlayButtonAnimation() {
        // Each half of the pulse takes 0.5 s, and finishing the second half restarts the method,
        // so the button keeps shrinking to 0.8 and growing back.
        LeanTween.scale(PlayButton, new Vector3(0.8f, 0.8f, 0.8f), 0.5f).setOnComplete(() => {
            LeanTween.scale(PlayButton, Vector3.one, 0.5f).setOnComplete(PlayButtonAnimation);
        });
    }

    private void OnDestroy() {
        // cancelAll stops every LeanTween tween, not just this object's, so the chained callbacks
        // do not run after the scene's objects are gone.
        LeanTween.cancelAll();
    }
}
