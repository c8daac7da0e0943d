/*
 * Runs a gun selection screen where the player browses a serialized gun array with wrap-around
 * arrows, sees each gun's stats, buys it with saved cash or an in-app purchase, equips it, and
 * moves on to the gameplay scene. Ownership is stored in int prefs keyed by gameGunKey plus the
 * gun name, where nonzero means owned. Cash is kept under gameCashKey and the chosen index under
 * gameSelectedGun. SwitchGun is the single refresh point, called after each action that changes
 * the index or prefs. UILevelSelection calls Init before showing this screen, so gunIndex starts
 * at the saved selection.
 */
using Zalrotro;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIGunSelection : MonoBehaviour
{
    [SerializeField] GunAttributes[] guns;
    [SerializeField] Button btn_PreviousGun;
    [SerializeField] Button btn_NextGun;
    [SerializeField] Button btn_Back;
    [SerializeField] Button btn_Next;

    [SerializeField] Button btn_PurchaseGun;
    [SerializeField] Button btn_EquipGun;

    [SerializeField] Image spr_CurrentGun;

    [SerializeField] Text txt_GunName;
    [SerializeField] Text txt_GunScope;
    [SerializeField] Text txt_GunClipSize;
    [SerializeField] Text txt_GunAccuracy;

    /// <summary>
    /// Index of the gun on display, not necessarily the equipped one; Init sets it from the saved
    /// selection and the arrow buttons change it.
    /// </summary>
    int gunIndex;

    private void Awake()
    {
        btn_Back.onClick.AddListener(OnBack);
        btn_Next.onClick.AddListener(OnNext);

        btn_PreviousGun.onClick.AddListener(OnPreviousGun);
        btn_NextGun.onClick.AddListener(OnNextGun);
        btn_PurchaseGun.onClick.AddListener(OnPurchaseGun);
        btn_EquipGun.onClick.AddListener(OnEquipGun);
    }

    private void Start()
    {
        // The first gun is marked owned on every Start, so it never needs buying.
        GameConfiguration.Instance.SetGameIntPrefsValue(GameConfiguration.Instance.gameGunKey + guns[0].gunName, 1);
        // isEquiped is not saved; it is rebuilt here from the saved selected index, which must be
        // a valid index into guns.
        guns[GameConfiguration.Instance.GetGameIntPrefsValue(GameConfiguration.Instance.gameSelectedGun)].isEquiped = true;
    }

    public void Init()
    {
        gunIndex = GameConfiguration.Instance.GetGameIntPrefsValue(GameConfiguration.Instance.gameSelectedGun);
        SwitchGun(gunIndex);
    }

    void OnBack()
    {
        UIManager.Instance.GoBack();
        GameConfiguration.Instance.PlayButtonSound();
    }

    void OnNext()
    {
        GameConfiguration.Instance.PlayButtonSound();

        // Gameplay loads only if some gun carries the equipped flag; otherwise a popup asks the
        // player to equip one.
        if (IsAnyGunEquiped())
        {
            UIManager.Instance.GoToScreen(UIScreenType.Loading);
            // Looked up after the screen switch, then given the gameplay scene name to load.
            FindObjectOfType<UILoading>().Init(GameConfiguration.GAMEPLAY_SCENE);


            IntegrationManager.Instance.OnLoadingScreen();
            IntegrationManager.Instance.UpdateAnalytics("GamePlay");
        }
        else
            UIManager.Instance.ShowPopup(UIPopupType.OneButtonPopup, "Message", "Please Equipp Gun To Preceed Next.", new KeyValuePair<string, Action>("OK", OnOk));
    }

    bool IsAnyGunEquiped()
    {
        bool _value = false;

        foreach (GunAttributes _gun in guns)
            if (_gun.isEquiped)
            {
                _value = true;
                break;
            }

        return _value;
    }

    void OnPreviousGun()
    {
        gunIndex -= 1;
        // Wraps around: with 3 guns, going back from index 0 lands on 2.
        if (gunIndex < 0)
            gunIndex = guns.Length - 1;

        SwitchGun(gunIndex);
        GameConfiguration.Instance.PlayButtonSound();
    }

    void OnNextGun()
    {
        gunIndex += 1;
        // Wraps forward: with 3 guns, index 2 advances to 0.
        if (gunIndex > guns.Length - 1)
            gunIndex = 0;

        SwitchGun(gunIndex);
        GameConfiguration.Instance.PlayButtonSound();
    }

    void SwitchGun(int index)
    {
        txt_GunName.text = guns[index].gunName;
        spr_CurrentGun.sprite = guns[index].gunSprite;
        txt_GunScope.text = guns[index].gunScope;
        txt_GunClipSize.text = guns[index].gunClipSize.ToString();
        txt_GunAccuracy.text = guns[index].gunAccuracy.ToString() + "%";

        // A stored 0 means not owned: Next is disabled, and the purchase button, labelled with the
        // price, replaces the equip button.
        if (GameConfiguration.Instance.GetGameIntPrefsValue(GameConfiguration.Instance.gameGunKey + guns[index].gunName).Equals(0))
        {
            btn_Next.interactable = false;

            GameConfiguration.Instance.SetGameObjectStatus(btn_EquipGun.gameObject, false);
            GameConfiguration.Instance.SetGameObjectStatus(btn_PurchaseGun.gameObject, true);
            btn_PurchaseGun.transform.GetComponentInChildren<Text>().text = guns[gunIndex].gunPrice.ToString();
        }
        else
        {
            btn_Next.interactable = true;

            GameConfiguration.Instance.SetGameObjectStatus(btn_EquipGun.gameObject, true);
            GameConfiguration.Instance.SetGameObjectStatus(btn_PurchaseGun.gameObject, false);
            // For an owned gun, the equip button reads "Equipped" and is disabled if this gun
            // holds the equipped flag; otherwise it offers "Equipp".
            if (guns[gunIndex].isEquiped)
            {
                btn_EquipGun.interactable = false;
                btn_EquipGun.transform.GetComponentInChildren<Text>().text = "Equipped";
            }
            else
            {
                btn_EquipGun.interactable = true;
                btn_EquipGun.transform.GetComponentInChildren<Text>().text = "Equipp";
            }
        }
    }

    void OnPurchaseGun()
    {
        int _gunPrice = guns[gunIndex].gunPrice;
        int _cashInHand = GameConfiguration.Instance.GetGameIntPrefsValue(GameConfiguration.Instance.gameCashKey);

        // A price equal to cash is enough: price 500 with 800 cash saves 300 and marks the gun
        // owned, then refreshes the view and the top bar. If cash is short, a two-button popup
        // offers OK or an in-app purchase that runs DoInApp.
        if (_gunPrice <= _cashInHand)
        {
            _cashInHand = _cashInHand - _gunPrice;
            GameConfiguration.Instance.SetGameIntPrefsValue(GameConfiguration.Instance.gameCashKey, _cashInHand);
            GameConfiguration.Instance.SetGameIntPrefsValue(GameConfiguration.Instance.gameGunKey + guns[gunIndex].gunName, 1);

            SwitchGun(gunIndex);
            FindObjectOfType<UITopBar>().InitCashInHand();

            UIManager.Instance.ShowPopup(UIPopupType.OneButtonPopup, "Message", "Congrats!\n\n You have successfully purchased \n\n" + guns[gunIndex].gunName + " gun.", new KeyValuePair<string, Action>("OK", OnOk));
        }
        else
            UIManager.Instance.ShowPopup(UIPopupType.TwoButtonPopup, "Message", "Sorry! \n\n You don't have enough cash to purchased \n \n" + guns[gunIndex].gunName + " gun.", new KeyValuePair<string, Action>("OK", OnOk), new KeyValuePair<string, Action>("Buy $ " + guns[gunIndex].gunInAppPrice, DoInApp));

        GameConfiguration.Instance.PlayButtonSound();
    }

    /// <summary>
    /// Shared OK handler for every popup this screen shows.
    /// </summary>
    void OnOk()
    {
        UIManager.Instance.DismissPopup();
        GameConfiguration.Instance.PlayButtonSound();
    }

    void OnEquipGun()
    {
        // Saves the index, then clears every gun's flag before setting this one, so this method
        // leaves exactly one gun flagged.
        GameConfiguration.Instance.SetGameIntPrefsValue(GameConfiguration.Instance.gameSelectedGun, gunIndex);
        foreach (GunAttributes _gun in guns)
            _gun.isEquiped = false;
        guns[gunIndex].isEquiped = true;
        SwitchGun(gunIndex);

        GameConfiguration.Instance.PlayButtonSound();
    }

    /// <summary>
    /// Subscribes once, before starting the purchase, so the result callback is not missed.
    /// </summary>
    void DoInApp()
    {
        // Closes the insufficient-cash popup and plays the button sound before the store flow
        // starts.
        OnOk();
        IntegrationManager.Instance.OnItemPurchased -= OnItemPurchased;
        IntegrationManager.Instance.OnItemPurchased += OnItemPurchased;
        // The result arrives later through OnItemPurchased.
        IntegrationManager.Instance.Purchase_NonConsumable(guns[gunIndex].gunInAppId);
    }

    void OnItemPurchased(bool _result ,string _productID)
    {
        if (_result)
        {
            // Maps the store's product id back to a gun, ignoring guns with no id; an unmatched id
            // returns early.
            int _purchasedIndex = Array.FindIndex(guns, _gun => !string.IsNullOrEmpty(_gun.gunInAppId) && _gun.gunInAppId == _productID);
            if (_purchasedIndex < 0)
                return;

            IntegrationManager.Instance.UpdateAnalytics(guns[_purchasedIndex].gunName + "_Gun_Purchased");
            GameConfiguration.Instance.SetGameIntPrefsValue(GameConfiguration.Instance.gameGunKey + guns[_purchasedIndex].gunName, 1);
            // Refreshes the gun on display, which may differ from the purchased gun if the player
            // browsed meanwhile.
            SwitchGun(gunIndex);

            UIManager.Instance.ShowPopup(UIPopupType.OneButtonPopup, "Message", "Congrats!\n\n You have successfully purchased \n\n" + guns[_purchasedIndex].gunName + " gun.", new KeyValuePair<string, Action>("OK", OnOk));
            // Unsubscribes on success and, below, on failure, so no handler outlives the screen.
            IntegrationManager.Instance.OnItemPurchased -= OnItemPurchased;
        }
        else
            IntegrationManager.Instance.OnItemPurchased -= OnItemPurchased;
    }
}
