/*
 * Drives screen navigation and one popup for UI screens placed as direct children of this object.
 * Init builds a table with a slot for every UIScreenType, fills slots from child UIScreen
 * components, keeps the first child UIPopup and records whichever screen starts visible.
 * GoToScreen pushes the current screen onto a history stack, then waits for its fade-out to finish
 * before showing the next one, and GoBack does the same with the popped entry. Update maps the
 * Escape, S, M, P and O keys, read through ControlFreak2 input, to these calls.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIManager : Singleton<UIManager> {
    
    public override void Awake() {
        base.Awake();
        Init();
    }

    void Update() {
        // Escape returns to the previous screen and does nothing while the history is empty.
        if (ControlFreak2.CF2Input.GetKeyUp(KeyCode.Escape)) {
            GoBack();
        }
        if (ControlFreak2.CF2Input.GetKeyUp(KeyCode.S)) {
            GoToScreen(UIScreenType.Setting);
        }
        if (ControlFreak2.CF2Input.GetKeyUp(KeyCode.M)) {
            GoToScreen(UIScreenType.MainMenu);
        }

        //// Test popup scripts
        if (ControlFreak2.CF2Input.GetKeyUp(KeyCode.P)) {
            // P opens a two-button test popup whose buttons both just dismiss it.
            ShowPopup(UIPopupType.TwoButtonPopup, "Test", "This is test!", new KeyValuePair<string, System.Action>("Yes", () => { DismissPopup(); }), new KeyValuePair<string, System.Action>("No", () => { DismissPopup(); }));
        }
        if (ControlFreak2.CF2Input.GetKeyUp(KeyCode.O)) {
            DismissPopup();
        }
    }

    Dictionary<UIScreenType, UIScreen> screenRefs;
    UIPopup popup;
    UIScreen activeScreen;

    void Init() {
        historyStack = new Stack<UIScreenType>();

        screenRefs = new Dictionary<UIScreenType, UIScreen>();
        // Seeding every enum value with null lets ShowScreen index any type without a missing-key
        // exception and log absent screens instead.
        foreach (UIScreenType scrType in UIScreenType.GetValues(typeof(UIScreenType))) {
            screenRefs.Add(scrType, null);
        }

        //Check & Bind the Screens
        if (transform.childCount > 0) {
            foreach (Transform child in transform) {
                if (child.GetComponent<UIScreen>() != null) {
                    // A later child with the same screenID overwrites an earlier one.
                    screenRefs[child.GetComponent<UIScreen>().screenID] = child.GetComponent<UIScreen>();
                } else if (popup == null && child.GetComponent<UIPopup>() != null) {
                    popup = child.GetComponent<UIPopup>();
                }
            }
            // Check if a screen is already visible 
            activeScreen = screenRefs.Where(n => n.Value != null && n.Value.isVisible).Select(n => n.Value).FirstOrDefault();
        }
    }

    #region NAVIGATION

    public void GoToScreen(UIScreenType type) {
        if (activeScreen != null) {
            // An empty stack always receives the current screen, even when navigating to that same
            // screen; after that, going to the already active screen adds no entry.
            if (historyStack.Count == 0) {
                historyStack.Push(activeScreen.screenID);
            } else if (!activeScreen.screenID.Equals(type)) {
                historyStack.Push(activeScreen.screenID);
            }

            // The next screen is shown only from the hide callback, once the fade-out ends, so two
            // screens never fade at the same time.
            activeScreen.Hide(() => {
                ShowScreen(type);
            });
        } else {
            ShowScreen(type);
        }
    }

    public void GoBack() {
        if (historyStack.Count != 0) {
            activeScreen.Hide(() => {
                // The pop happens inside the callback, so the entry stays on the stack until the
                // fade-out has finished.
                ShowScreen(historyStack.Pop());
            });
        }
    }
    #endregion

    #region SCREEN MGMT

    Stack<UIScreenType> historyStack;

    /// <summary>
    /// Sets activeScreen without hiding the previous screen or touching history; GoToScreen and
    /// GoBack handle both.
    /// </summary>
    public void ShowScreen(UIScreenType type) {
        if (screenRefs[type] != null) {
            screenRefs[type].Show();
            activeScreen = screenRefs[type];
        } else {
            Debug.Log(type.ToString() + " screen is missing from the UI Root");
        }
    }

    public void HideScreen(UIScreenType type) {
        if (screenRefs[type] != null) {
            screenRefs[type].Hide();
            // activeScreen is cleared whichever screen is hidden, so the next GoToScreen shows
            // directly and records no history.
            activeScreen = null;
        }
    }
    #endregion

    #region POPUP MGMT

    public void ShowPopup(UIPopupType type, string title, string description, params KeyValuePair<string, System.Action>[] buttonparams) {
        // Forwards to the single popup found in Init; each pair gives a button label and the
        // action that button runs.
        popup.Show(type, title, description, buttonparams);
    }

    public void DismissPopup() {
        popup.Dismiss();
    }
    #endregion
}
