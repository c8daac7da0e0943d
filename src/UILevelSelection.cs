/*
 * Runs the level selection screen. Init hides level items whose unlock pref (gameLevelKey plus
 * level index) is 0 and highlights the saved selection. Items report taps through
 * SetSelectedLevelIndex and UpdateSprite. Next saves the chosen level before moving on to gun
 * selection.
 */
using UnityEngine;
using Zalrotro;
using UnityEngine.UI;

public class UILevelSelection : MonoBehaviour
{
    [SerializeField] Button btn_Back;
    [SerializeField] Button btn_Next;

    [SerializeField] UILevelItem[] levels;

    [SerializeField] Sprite spr_UnSelected;
    [SerializeField] Sprite spr_Selected;

    int selectedLevel;

    private void Awake()
    {
        btn_Back.onClick.AddListener(OnBack);
        btn_Next.onClick.AddListener(OnNext);
    }

    private void Start()
    {
        // Starts from the saved level, so pressing Next without a tap saves it again unchanged.
        selectedLevel = GameConfiguration.Instance.GetGameIntPrefsValue(GameConfiguration.Instance.gameSelectedLevelKey);
    }

    public void SetSelectedLevelIndex(int index)
    {
        selectedLevel = index;
    }

    public void UpdateSprite(int index)
    {
        foreach (UILevelItem _level in levels)
            _level.GetComponent<Image>().sprite = spr_UnSelected;

        // Level indices are 1-based and must match array order, so level 3 highlights levels[2].
        levels[index - 1].GetComponent<Image>().sprite = spr_Selected;
    }

    void OnBack()
    {
        UIManager.Instance.GoBack();
        GameConfiguration.Instance.PlayButtonSound();
    }

    void OnNext()
    {
        GameConfiguration.Instance.SetGameIntPrefsValue(GameConfiguration.Instance.gameSelectedLevelKey, selectedLevel);
        // Gun selection is initialized before its screen shows, so it opens on the saved gun.
        FindObjectOfType<UIGunSelection>().Init();
        UIManager.Instance.GoToScreen(UIScreenType.GunSelection);
        GameConfiguration.Instance.PlayButtonSound();
    }

    public void Init()
    {
        foreach (UILevelItem _level in levels)
        {
            int _levelIndex = _level.GetLevelIndex();
            if (GameConfiguration.Instance.GetGameIntPrefsValue(GameConfiguration.Instance.gameLevelKey + _levelIndex).Equals(0))
                GameConfiguration.Instance.SetGameObjectStatus(_level.gameObject, false);
            else
                GameConfiguration.Instance.SetGameObjectStatus(_level.gameObject, true);
        }

        UpdateSprite(GameConfiguration.Instance.GetGameIntPrefsValue(GameConfiguration.Instance.gameSelectedLevelKey));
    }
}
