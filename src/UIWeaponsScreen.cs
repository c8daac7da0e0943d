using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;

public class UIWeaponsScreen : MonoBehaviour
{
    [SerializeField]
    private UIMarksmanScreen markMenScreen;

    [SerializeField]
    private List<GunAttributes> weaponData;

    [SerializeField]
    private GameObject baseScreen;

    [SerializeField]
    private Button btnAscending;

    [SerializeField]
    private Button btnDescending;

    [SerializeField]
    private Button btnPurchase;

    [SerializeField]
    private Text labelName;

    [SerializeField]
    private Text labelClip;

    [SerializeField]
    private Text labelScope;

    [SerializeField]
    private Text labelAccuracy;

    [SerializeField]
    private Text labelPrice;

    [SerializeField]
    private Text labelCash;

    [SerializeField]
    private Image imageView;

    [SerializeField]
    private Button btnGetCoins;

    [SerializeField]
    private GameObject config_screen;

    [SerializeField]
    private Text text_spendings;

    private int selectedWeapon;

    public List<GunAttributes> WeaponData
    {
        get
        {
            return weaponData;
        }
    }

    public int MaxWeapon
    {
        get
        {
            return weaponData.Count;
        }
    }

    public GameObject BaseScreen
    {
        get
        {
            return baseScreen;
        }
    }

    private void SetDisplayValue(int weapon)
    {
        var data = weaponData[weapon];
        labelAccuracy.text = data.gunAccuracy.ToString();
        labelClip.text = data.gunClipSize.ToString();
        labelName.text = data.gunName;
        labelPrice.text = data.gunPrice.ToString();
        imageView.sprite = data.gunSprite;
        labelScope.text = data.gunScope;
        text_spendings.text = data.gunPrice.ToString();

        if (PlayerPrefs.GetInt(data.gunName) == 1)
        {
            btnPurchase.gameObject.SetActive(true);
            labelPrice.gameObject.SetActive(false);

            if (data.isEquiped)
            {
                btnPurchase.transform.GetChild(0).GetComponent<Text>().text = GameConfiguration.SELECTED_UI_NAME;
            }
            else
            {
                btnPurchase.transform.GetChild(0).GetComponent<Text>().text = GameConfiguration.SELECT_UI_NAME;
            }
        }
        else
        {
            if (data.gunPrice != 0)
            {
                btnPurchase.gameObject.SetActive(false);
                labelPrice.gameObject.SetActive(true);
            }
            else
            {
                btnPurchase.gameObject.SetActive(true);
                btnPurchase.transform.GetChild(0).GetComponent<Text>().text = GameConfiguration.SELECT_UI_NAME;
                labelPrice.gameObject.SetActive(false);
            }
        }
    }

    public int GetSelectedWeaponIDByName(string _name)
    {
        for (int x = 0; x < WeaponData.Count; x++)
        {
            if (WeaponData[x].gunName.Equals(_name))
            {
                return x;
            }
        }

        return -1;
    }

    private void Start()
    {
        if (PlayerPrefs.GetInt(
                Singleton<GameConfiguration>.Instance.
                    gameCashKey) < GameConfiguration.INITIAL_CASH)
            PlayerPrefs.SetInt(
                Singleton<GameConfiguration>.Instance.gameCashKey,
                GameConfiguration.INITIAL_CASH);
        cashDisplay();

        selectedWeapon = PlayerPrefs.GetInt(GameConfiguration.KEY_SELECTED_WEAPON_ID);
        btnAscending.onClick.AddListener(delegate
        {
            OnAscending();
        });
        btnDescending.onClick.AddListener(delegate
        {
            OnDescending();
        });
        btnPurchase.onClick.AddListener(delegate
        {
            OnChangeWeapon();
        });

        btnGetCoins.onClick.AddListener(delegate
        {
            LoseAnimation();
        });
    }

    public void OnAscending()
    {
        Singleton<GameConfiguration>.Instance.PlayButtonSound();
#if UNITY_EDITOR
#else
                    Zalrotro.IntegrationManager.Instance.DisableBanner();
#endif
        selectedWeapon++;
        if (selectedWeapon >= weaponData.Count)
            selectedWeapon = weaponData.Count - 1;
        SetDisplayValue(selectedWeapon);
    }

    public void OnDescending()
    {
        Singleton<GameConfiguration>.Instance.PlayButtonSound();
#if UNITY_EDITOR
#else
                    Zalrotro.IntegrationManager.Instance.DisableBanner();
#endif
        selectedWeapon--;
        if (selectedWeapon < 0)
            selectedWeapon = 0;
        SetDisplayValue(selectedWeapon);
    }

    private void OnChangeWeapon()
    {
        Singleton<GameConfiguration>.Instance.PlayButtonSound();
#if UNITY_EDITOR
#else
                    Zalrotro.IntegrationManager.Instance.DisableBanner();
#endif
        PlayerPrefs.SetInt(GameConfiguration.KEY_EQUIPPED_WEAPON_ID, selectedWeapon);
        SetDisplayValue(selectedWeapon);
        if (PlayerPrefs.GetInt(weaponData[selectedWeapon].gunName) == 1)
        {
#if UNITY_EDITOR
#else
                                    Zalrotro.IntegrationManager.Instance.DisableBanner();
#endif

            PlayerPrefs.SetInt(GameConfiguration.KEY_SELECTED_WEAPON_ID, selectedWeapon);
        }
        else
        {
            if (PlayerPrefs.GetInt(
                    Singleton<GameConfiguration>.Instance.
                        gameCashKey) >= weaponData[selectedWeapon].gunPrice)
            {
                int curCash = PlayerPrefs.GetInt(Singleton<GameConfiguration>.Instance.gameCashKey);
                curCash = curCash - weaponData[selectedWeapon].gunPrice;
                PlayerPrefs.SetInt(Singleton<GameConfiguration>.Instance.gameCashKey, curCash);
                PlayerPrefs.SetInt(weaponData[selectedWeapon].gunName, 1);

                int count = PlayerPrefs.GetInt(Singleton<GameConfiguration>.Instance.gameUnitsPurchased);
                count++;
                PlayerPrefs.SetInt(Singleton<GameConfiguration>.Instance.gameUnitsPurchased, count);

                labelCash.text = curCash.ToString();
                PlayerPrefs.SetInt(GameConfiguration.KEY_SELECTED_WEAPON_ID, selectedWeapon);
            }
        }
    }

    public void cashDisplay()
    {
        labelCash.text = PlayerPrefs.GetInt(Singleton<GameConfiguration>.Instance.gameCashKey).ToString();
    }

    private void OnEnable()
    {
        labelCash.text = PlayerPrefs.GetInt(Singleton<GameConfiguration>.Instance.gameCashKey).ToString();
        selectedWeapon = PlayerPrefs.GetInt(GameConfiguration.KEY_SELECTED_WEAPON_ID);
        SetDisplayValue(selectedWeapon);
    }

    #region LoseGame Get Coins

    public void LoseAnimation()
    {
        GetComponent<Animation>().Play("OpenMenu");
        int value = PlayerPrefs.GetInt(Singleton<GameConfiguration>.Instance.gameCashKey) + (PlayerPrefs.GetInt(GameConfiguration.CURRENT_LEVEL_KEY)) * GameConfiguration.LOSE_CASH;
        labelCash.text = value.ToString();
        PlayerPrefs.SetInt(Singleton<GameConfiguration>.Instance.gameCashKey, value);
    }

    public void WatchVideo()
    {
    }

    #endregion LoseGame Get Coins
}
