/*
 * Plays a comic intro: each strip in comicSprites tweens to the matching finalPos, and a 10 s wait
 * then moves on to the next one. The skip button calls ShowNextFrame at once and stops that wait.
 * After the last strip the versus screen appears, and 1.5 s later the menu button replaces skip;
 * KillScene loads the menu scene. finalPos needs an entry for each strip, as both are read at
 * currentFrame.
 */
using UnityEngine;
using Welrinor;
using System.Collections;

public class ComicStripsManager : MonoBehaviour {
    [SerializeField]
    private AnimationCurve animCurve;
    [SerializeField]
    private LeanTweenType leanTweenType;

    [SerializeField]
    private GameObject[] comicSprites;
    [SerializeField]
    private Transform[] finalPos;
    [SerializeField]
    private float speed;
    [SerializeField]
    private GameObject versusBG;
    [SerializeField]
    private GameObject goodGuys;
    [SerializeField]
    private GameObject badGuys;
    [SerializeField]
    private GameObject actionImage;
    [SerializeField]
    private GameObject rotatingBG;
    [SerializeField]
    private GameObject skipButton;
    [SerializeField]
    private GameObject goToMenuButton;

    [SerializeField]
    private int currentFrame;

    private Coroutine waitator;

    private void Start() {
        currentFrame = 0;
        LeanMoveComicStrip();
    }

    private void LeanMoveComicStrip() {
        // The first strip waits 1 s before it moves; the skip button appears when a move starts.
        LeanTween.move(comicSprites[currentFrame], finalPos[currentFrame].position, 1f).setEase(leanTweenType).setOnComplete(()=>
        {
            OnComplete ();
        }).setDelay(currentFrame == 0 ? 1f : 0f).setOnStart(() =>
        {
            skipButton.SetActive(true);
        });
        
    }

    private IEnumerator SnapComicStrip() {
        while(true) {
            // Moves the strip at most speed units per frame; MoveTowards lands exactly on the
            // target, which ends the loop.
            comicSprites[currentFrame].transform.position = Vector3.MoveTowards(comicSprites[currentFrame].transform.position, finalPos[currentFrame].position, speed);
            if(comicSprites[currentFrame].transform.position == finalPos[currentFrame].position) {
                break;
            }
            yield return null;
        }
        OnComplete();
    }

    private void OnComplete() {
        // waitator keeps the pending 10 s wait so a skip can stop it before it advances again.
        waitator = StartCoroutine(DelayCall(()=>
            {
                ShowNextFrame();
            }));
    }

    public void ShowNextFrame() {
        // At the last strip there is no further frame: skip is hidden and the versus screen
        // starts.
        if(currentFrame >= comicSprites.Length - 1) {
            skipButton.SetActive(false);
            StartCoroutine(Show());
        } else {
            // Stops the pending wait so its timer cannot advance a second time after a skip.
            if(null != waitator) {
                StopCoroutine(waitator);
            }
            currentFrame ++;
            LeanMoveComicStrip();
        }
    }

    public void KillScene() {
        WelrinorSceneManager.LoadSceneAsync(Constants.Levels.MENU);
    }

    public void BtnSkipDelay() {
        ShowNextFrame();
    }

    private IEnumerator Show() {
        versusBG.SetActive(true);
        rotatingBG.SetActive(true);
        goodGuys.SetActive(true);
        badGuys.SetActive(true);
        actionImage.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        skipButton.SetActive(false);
        goToMenuButton.SetActive(true);
    }

    private IEnumerator DelayCall(System.Action callback) {
        yield return new WaitForSeconds(10f);
        callback.Invoke();
    }
}
