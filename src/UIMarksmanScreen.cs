using UnityEngine;
using UnityEngine.UI;

public class UIMarksmanScreen : MonoBehaviour
{
    [SerializeField]
    private UIWeaponsScreen weaponScreen;

    [SerializeField]
    private Button btnAscending;

    [SerializeField]
    private Button btnDescending;

    [SerializeField]
    private Button btnDefault;

    [SerializeField]
    private Text labelCash;

    [SerializeField]
    private Text labelName;

    [SerializeField]
    private Text labelClip;

    [SerializeField]
    private Text labelScope;

    [SerializeField]
    private Text labelAccuracy;

    [SerializeField]
    private Image imageView;

    [SerializeField]
    private Button btnPurchase;

    private int selectedWeapon;

    private void SetDisplayValue(int weapon)
    {

        var data = weaponScreen.WeaponData[weapon];
        labelAccuracy.text = data.gunAccuracy.ToString();
        labelClip.text = data.gunClipSize.ToString();
        labelName.text = data.gunName;
        imageView.sprite = data.gunSprite;
        labelScope.text = data.gunScope;

    }

    private void Start()
    {
        btnAscending.onClick.AddListener(delegate { OnAscending(); });
        btnDescending.onClick.AddListener(delegate { OnDescending(); });
        btnDefault.onClick.AddListener(delegate { OnDefaultWeapon(); });
        btnPurchase.onClick.AddListener(delegate { OnChangeMarksman(); });
    }

    private void OnEnable()
    {
        selectedWeapon = PlayerPrefs.GetInt(GameConfiguration.KEY_EQUIPPED_WEAPON_ID);
        SetDisplayValue(selectedWeapon);
        labelCash.text = PlayerPrefs.GetInt(Singleton<GameConfiguration>.Instance.gameCashKey).ToString();
    }

    private void OnAscending()
    {
        Singleton<GameConfiguration>.Instance.PlayButtonSound();
#if UNITY_EDITOR
#else
                    Zalrotro.IntegrationManager.Instance.DisableBanner();
#endif
        selectedWeapon++;
        if (selectedWeapon >= weaponScreen.MaxWeapon)
            selectedWeapon = weaponScreen.MaxWeapon - 1;

        PlayerPrefs.SetInt(GameConfiguration.KEY_SELECTED_WEAPON_ID, selectedWeapon);
        SetDisplayValue(selectedWeapon);
    }

    private void OnDescending()
    {
        Singleton<GameConfiguration>.Instance.PlayButtonSound();
#if UNITY_EDITOR
#else
                    Zalrotro.IntegrationManager.Instance.DisableBanner();
#endif
        selectedWeapon--;
        if (selectedWeapon < 0)
            selectedWeapon = 0;
        PlayerPrefs.SetInt(GameConfiguration.KEY_SELECTED_WEAPON_ID, selectedWeapon);
        SetDisplayValue(selectedWeapon);
    }

    private void OnDefaultWeapon()
    {
        Singleton<GameConfiguration>.Instance.PlayButtonSound();
#if UNITY_EDITOR
#else
                    Zalrotro.IntegrationManager.Instance.DisableBanner();
#endif
        PlayerPrefs.SetInt(GameConfiguration.KEY_EQUIPPED_WEAPON_ID, 0);
        SetDisplayValue(0);
        Singleton<GameConfiguration>.Instance.SetGameObjectStatus(weaponScreen.BaseScreen, true);
        Singleton<GameConfiguration>.Instance.SetGameObjectStatus(this.gameObject, false);
    }

    private void OnChangeMarksman()
    {
        Singleton<GameConfiguration>.Instance.PlayButtonSound();
#if UNITY_EDITOR
#else
                    Zalrotro.IntegrationManager.Instance.DisableBanner();
#endif
        PlayerPrefs.SetInt(GameConfiguration.KEY_EQUIPPED_WEAPON_ID, selectedWeapon);
        SetDisplayValue(selectedWeapon);
        Singleton<GameConfiguration>.Instance.SetGameObjectStatus(weaponScreen.BaseScreen, true);
        Singleton<GameConfiguration>.Instance.SetGameObjectStatus(this.gameObject, false);
    }
}
