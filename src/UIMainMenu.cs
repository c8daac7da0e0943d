using UnityEngine;
using UnityEngine.UI;

public partial class UIMainMenu : MonoBehaviour
{
    [SerializeField]
    private GameObject Border;

    [SerializeField]
    private Text textCash;

    [SerializeField]
    private Button playButton;

    [SerializeField]
    private Button weaponsButton;

    [SerializeField]
    private Button marksmanButton;

    [SerializeField]
    private Button backButton;

    [SerializeField]
    private UILoading loading;

    private void Start()
    {
        if (PlayerPrefs.GetInt(GameConfiguration.KEY_FIRST_LEVEL_COMPLETED) == 0)
        {
            Border.SetActive(true);
        }
        else
        {
            Border.SetActive(false);
        }

        playButton.onClick.AddListener(delegate { OnPlay(); });
        weaponsButton.onClick.AddListener(delegate { OnWeapons(); });
        marksmanButton.onClick.AddListener(delegate { MarksMan(); });
        backButton.onClick.AddListener(delegate { OnBack(); });

        textCash.text = Singleton<GameConfiguration>.Instance.GetGameIntPrefsValue(Singleton<GameConfiguration>.Instance.gameCashKey).ToString();
        Zalrotro.IntegrationManager.Instance.ShowBanner();

    }

    private void OnPlay()
    {
        Singleton<GameConfiguration>.Instance.PlayButtonSound();
        Singleton<GameConfiguration>.Instance.SetGameObjectStatus(loading.gameObject, true);
#if UNITY_EDITOR
#else
                   Zalrotro.IntegrationManager.Instance.NextLevel();
                    Zalrotro.IntegrationManager.Instance.UpdateAnalytics("playpressed");
#endif
        loading.Init(GameConfiguration.GAMEPLAY_SCENE);
    }

    private void OnWeapons()
    {
        Singleton<GameConfiguration>.Instance.PlayButtonSound();
#if UNITY_EDITOR
#else
                    Zalrotro.IntegrationManager.Instance.UpdateAnalytics("weapons");
#endif
        Singleton<GameConfiguration>.Instance.SetGameObjectStatus(FindObjectOfType<UIWeaponsScreen>(true).gameObject, true);
    }

    /// <summary>
    /// marks man changer
    /// </summary>
    private void MarksMan()
    {
        Singleton<GameConfiguration>.Instance.PlayButtonSound();
#if UNITY_EDITOR
#else
                    Zalrotro.IntegrationManager.Instance.UpdateAnalytics("weapons");
#endif
        Singleton<GameConfiguration>.Instance.SetGameObjectStatus(FindObjectOfType<UIMarksmanScreen>(true).gameObject, true);
    }

    private void OnBack()
    {

        Singleton<GameConfiguration>.Instance.PlayButtonSound();
#if UNITY_EDITOR
#else
                    Zalrotro.IntegrationManager.Instance.UpdateAnalytics("backpressed");
#endif
    }
}
