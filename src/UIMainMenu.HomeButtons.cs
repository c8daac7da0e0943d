/*
 * Handles the main menu's buttons: starting play through level selection, settings, rating, more
 * games, the privacy page, quitting with a confirmation popup, and buying ad removal. Each handler
 * plays the button sound, and most report a named analytics event. The remove-ads purchase
 * finishes asynchronously through IntegrationManager's OnItemPurchased event, which this class
 * subscribes to before requesting the product.
 */
using Zalrotro;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class UIMainMenu : MonoBehaviour
{
    [SerializeField] Button btn_RemoveAds;

    [SerializeField] Button btn_PrivacyPolicy;

    [SerializeField] Button btn_Start;
    [SerializeField] Button btn_MoreGames;
    [SerializeField] Button btn_RateUs;
    [SerializeField] Button btn_Setting;
    [SerializeField] Button btn_Quit;

    [SerializeField] string link_PrivacyPolicy;

    private void Awake()
    {
        btn_RemoveAds.onClick.AddListener(OnRemoveAds);
        btn_PrivacyPolicy.onClick.AddListener(OnPrivacyPolicy);

        btn_Start.onClick.AddListener(OnStart);
        btn_MoreGames.onClick.AddListener(OnMoreGames);
        btn_RateUs.onClick.AddListener(OnRateUs);
        btn_Setting.onClick.AddListener(OnSetting);
        btn_Quit.onClick.AddListener(OnQuit);
    }

    private void Update()
    {
    }

    void OnRemoveAds()
    {
        GameConfiguration.Instance.PlayButtonSound();
        // Subscribes before the request so the result callback reaches OnItemPurchased.
        IntegrationManager.Instance.OnItemPurchased += OnItemPurchased;
        IntegrationManager.Instance.Purchase_NonConsumable("remove_ads");
    }

    void OnItemPurchased(bool _result, string _productID)
    {
        if (_result)
        {
            // Only the "remove_ads" product writes the "RemoveAds" string pref as "true"; any
            // successful result unsubscribes the handler.
            if (_productID.Equals("remove_ads"))
            {
                PlayerPrefs.SetString("RemoveAds", "true");
                IntegrationManager.Instance.UpdateAnalytics("RemoveAds_Purchased");
            }

            IntegrationManager.Instance.OnItemPurchased -= OnItemPurchased;
        }
    }

    void OnPrivacyPolicy()
    {
        GameConfiguration.Instance.PlayButtonSound();
        IntegrationManager.Instance.UpdateAnalytics("privacypolicy");
        // Opens the address set in the inspector field link_PrivacyPolicy.
        Application.OpenURL(link_PrivacyPolicy);
    }

    //Start
    void OnStart()
    {
        GameConfiguration.Instance.PlayButtonSound();
        // Level selection is initialized before it is shown, so unlocked levels and the highlight
        // match the saved prefs.
        FindObjectOfType<UILevelSelection>().Init();
        UIManager.Instance.GoToScreen(UIScreenType.LevelSelection);
        IntegrationManager.Instance.UpdateAnalytics("LevelSelectionScreen");
    }

    void OnMoreGames()
    {
        GameConfiguration.Instance.PlayButtonSound();
        btn_MoreGames.GetComponent<MoreGameButton>().OpenMoreGame();
        IntegrationManager.Instance.UpdateAnalytics("MoreGames");
    }

    void OnRateUs()
    {
        GameConfiguration.Instance.PlayButtonSound();
        // Builds the store page address from the running app's identifier.
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
        IntegrationManager.Instance.UpdateAnalytics("RateUs");
    }

    void OnSetting()
    {
        GameConfiguration.Instance.PlayButtonSound();
        UIManager.Instance.GoToScreen(UIScreenType.Setting);
        IntegrationManager.Instance.UpdateAnalytics("SettingScreen");
        IntegrationManager.Instance.OnSettingScreen();
    }

    //Quit
    void OnQuit()
    {
        GameConfiguration.Instance.PlayButtonSound();
        // Yes quits through OnYes, and No only dismisses the popup.
        UIManager.Instance.ShowPopup(UIPopupType.TwoButtonPopup, "Confirmation", "Are Yoo Sure! \n \n You Want To Quit From Game?", new KeyValuePair<string, Action>("Yes", OnYes), new KeyValuePair<string, Action>("No", OnNo));
        IntegrationManager.Instance.OnExitScreen();
    }

    void OnYes()
    {
        GameConfiguration.Instance.PlayButtonSound();
        IntegrationManager.Instance.UpdateAnalytics("ExitScreen");
        // Application.Quit has no effect when running in the editor.
        Application.Quit();
    }

    void OnNo()
    {
        GameConfiguration.Instance.PlayButtonSound();
        UIManager.Instance.DismissPopup();
    }
}
