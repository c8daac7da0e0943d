/*
 * Fades a screen's CanvasGroup alpha toward 0 or 1 each frame and runs an optional callback when
 * the fade ends; UIManager uses that callback to chain a hide before a show. Setting isVisible
 * picks the target alpha and starts fading, while Show and Hide also switch raycast blocking,
 * store the callback and fire the Inspector events. Awake wires the listed buttons and the back
 * button to UIManager navigation.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[RequireComponent(typeof(CanvasGroup))]
public class UIScreen : MonoBehaviour {
    public UIScreenType screenID;
    public List<NavigationPair> ButtonToScreenList;
    public Button backButton;
    public UnityEvent OnShow;
    public UnityEvent OnHide;

    /// <summary>
    /// Serialized though hidden in the Inspector and true by default; UIManager reads it at Init to
    /// find the initially visible screen.
    /// </summary>
    [HideInInspector][SerializeField]private bool visibility = true;
    
    public bool isVisible {
        get { return visibility; }
        set {
            visibility = value;
            if (value) {
                targetAlpha = 1;
            } else {
                targetAlpha = 0f;
            }
            // Any assignment restarts fading, even to the current value, so a stored callback
            // still runs on the next frame.
            isFading = true; 
        }
    }

    float timeToFade = 0.15f;
    bool isFading;
    float targetAlpha;
    float currentVelocity;

    System.Action _postFadeAction;
    CanvasGroup canvasGroup;

    void Awake() {
        canvasGroup = GetComponent<CanvasGroup>();

        BindButtonsToScreens();
        if (backButton != null)
            backButton.onClick.AddListener(() => { Singleton<UIManager>.Instance.GoBack(); });
    }

    void Update() {
        if (isFading) {
            FadeAnimation();
        }
    }

    #region BUTTON BINDING
    void BindButtonsToScreens() {
        if (ButtonToScreenList.Count != 0) {
            for (int i = 0; i < ButtonToScreenList.Count; i++) {
                Button tempButton = ButtonToScreenList[i].button;
                UIScreenType tempScreen = ButtonToScreenList[i].screen;
                // Copying into loop-local variables gives each lambda its own screen value instead
                // of sharing the loop index.
                tempButton.onClick.AddListener(() => { Singleton<UIManager>.Instance.GoToScreen(tempScreen); });
            }
        }
    }
    #endregion

    #region ANIMATIONS

    void FadeAnimation() {
        // SmoothDamp eases alpha over roughly timeToFade seconds, carrying currentVelocity from
        // one frame to the next.
        canvasGroup.alpha = Mathf.SmoothDamp(canvasGroup.alpha, targetAlpha, ref currentVelocity, timeToFade);
        // Within 0.01 the alpha snaps to the target, e.g. 0.995 becomes 1, because SmoothDamp only
        // approaches it.
        if (IsApproximately(canvasGroup.alpha, targetAlpha, 0.01f)) {
            canvasGroup.alpha = targetAlpha;
            isFading = false;
            if (_postFadeAction != null) {
                // The callback is left in place; the next Show or Hide replaces it.
                _postFadeAction();
            }
        }
    }

    bool IsApproximately(float a, float b, float tolerance) {
        return Mathf.Abs(a - b) < tolerance;
    }
    #endregion

    #region SHOW/HIDE SCRIPTS
    public void Show(System.Action postFadeAction = null) {
        isVisible = true;
        ToggleInteractivity(true);
        _postFadeAction = postFadeAction;
        OnShow.Invoke();
    }

    public void Hide(System.Action postFadeAction = null) {
        isVisible = false;
        ToggleInteractivity(false);
        _postFadeAction = postFadeAction;
        OnHide.Invoke();
    }

    public void ToggleInteractivity(bool val) {
        // Turning off raycast blocking stops clicks from reaching a hidden screen while it fades
        // out.
        canvasGroup.blocksRaycasts = val;
    }
    #endregion
}
