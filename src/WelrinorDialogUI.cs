/*
 * General dialog with a title, text, optional icon, close button, a row of text buttons,
 * particles, a host animation and an overlay button. It starts hidden, and Initialize configures
 * every part and plays the show tween. A button click raises Closed with that button's label, then
 * tweens out and destroys the dialog. ShowOverlayButton places the overlay controller at a
 * position and shows it with a callback.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;
using System;
using Spine.Unity;

public class WelrinorDialogUI : MonoBehaviour, IWelrinorDialog
{
    public GameObject Imageicon;                    // to show or hide icon
    public GameObject Background;                   // to show or hide background
    public GameObject Heading;                      // to show or hide heading
    public GameObject Button;                       // template for dialog buttons

    public Welrinor.WelrinorDialogButton buttonPrefab;
    public WelrinorText titleTxt;
    public WelrinorText descriptionTxt;
    public Button closeButton;
    public Transform buttonParent;
    public Image icon;
    public OverlayButtonController overlayBtnCtrl;
    public DisableWelrinorEscape disableEscape;

    [SerializeField] SkeletonGraphic hostSpine;
    [SerializeField] ParticleSystemRenderer _ParticleSystem;


    PlaneTweener tweener;

    public Action<string> Closed = (string a) => { };

    public void SubscribeClosed(Action<string> subscriber)
    {
        Closed += subscriber;
    }


    public void Initialize(string title, string text, bool showCloseButton,
        string[] buttonsTextArr, Sprite icon, TweenMe.ShowEffect showEffect, WelrinorPivot pivot, string hostAnimName = "", bool showSnowFlake = true,
        Material _particleMaterial = null, bool ShowOverlayOnTop=false,bool isMapButtonTutorial = false)
    {
        gameObject.SetActive(true);
        closeButton.gameObject.SetActive(showCloseButton);
        titleTxt.Set(title);
        descriptionTxt.Set(text);

        // A material turns the particle effect on. Without one, the effect stays hidden.
        if(_particleMaterial != null)
        {
            _ParticleSystem.material = _particleMaterial;
            _ParticleSystem.gameObject.SetActive(true);
        }
        else
        {
            _ParticleSystem.gameObject.SetActive(false);
        }

        // The DisableWelrinorEscape component is turned on only when an icon is given and the
        // close button is hidden. With no icon it stays off.
        disableEscape.enabled = false;
        if (icon != null)
        {
            this.icon.sprite = icon;
            disableEscape.enabled = !showCloseButton;
        }

        //to off-on render
        Imageicon.SetActive(! isMapButtonTutorial);           
        // Map-button tutorials hide the icon, heading and background. A null icon hides the icon
        // in any case.
        Heading.SetActive(! isMapButtonTutorial);                     
        Background.SetActive(! isMapButtonTutorial);                
        if (icon == null)
            Imageicon.SetActive(false);
        
        if (buttonsTextArr != null && buttonsTextArr.Length > 0)
        {
            foreach (string buttonText in buttonsTextArr)
            {
                // Null or empty labels make no button, so { "OK", "", "Cancel" } gives two
                // buttons, each reporting its own label to ButtonClicked.
                if (string.IsNullOrEmpty(buttonText)) continue;
                var btnObj = Instantiate(Button);
                // Found before reparenting; the template must hold a WelrinorDialogButton in its
                // children.
                var dialogButton = btnObj.GetComponentInChildren<Welrinor.WelrinorDialogButton>();
                // Buttons are appended under buttonParent, and existing children are not removed.
                btnObj.transform.SetParent(buttonParent, false);
                btnObj.SetActive(true);
                WelrinorLog.Dbg("WelrinorDialogUI. Setting button text:" + buttonText);
                dialogButton.Set(buttonText, ButtonClicked);
            }   
        }

        if (overlayBtnCtrl != null)
            overlayBtnCtrl.Reset();

        tweener.showEffect = showEffect;

        if (pivot != WelrinorPivot.None)
        {
            GetComponent<RectTransform>().pivot = pivot.ToVector2();
        }

        if (hostSpine != null)
        {
            if (!string.IsNullOrEmpty(hostAnimName))
                hostSpine.AnimationState.SetAnimation(0, hostAnimName, true);
            else
                hostSpine.gameObject.SetActive(false);
        }

        tweener.ReportToFrostOverlay = false;
        tweener.Show(() =>
        {
            // Runs after the show tween completes. overrideSorting lets the overlay's own canvas
            // use the UI layer at order 100 instead of its parent canvas's sorting.
            if (ShowOverlayOnTop && overlayBtnCtrl != null && overlayBtnCtrl.GetComponent<Canvas>()!=null)  // to focus overlay BtnCtrl on top layer
            {
                Canvas _canvas  =overlayBtnCtrl.GetComponent<Canvas>();
                _canvas.sortingLayerName ="UI";
                _canvas.sortingOrder =100;
                _canvas.overrideSorting = true;
            }
        });
    }

    public void ButtonClicked(string text)
    {
        WelrinorLog.Dbg("WelrinorDialogUI. Button clicked:" + text);
        // Subscribers hear the label before the close tween, and the object is destroyed when the
        // tween finishes.
        Closed(text);
        tweener.Close(() =>
        {
            Destroy(gameObject);
        });
    }

    public void ShowOverlayButton(Vector2 position, Action onClick, bool reverse = false)
    {
        if (overlayBtnCtrl != null)
        {
            // z is set to 0 whatever the current depth.
            overlayBtnCtrl.transform.position = new Vector3(position.x, position.y, 0f);
            overlayBtnCtrl.Show(onClick, reverse);
        }
    }

    private void Awake()
    {
        tweener = GetComponent<PlaneTweener>();
        // Hidden right after creation, and Initialize shows it.
        gameObject.SetActive(false);
    }
}
