using UnityEngine;

/// <summary>
/// The saved settings and progress: the PlayerPrefs keys every screen reads, the first-run values,
/// and the helpers the screens share. Every scene has one; the saved values are shared.
/// </summary>
public class GameConfiguration : Singleton<GameConfiguration>
{
    public const string GAMEPLAY_SCENE = "GamePlaySniperSnow";
    public const string CURRENT_LEVEL_KEY = "SelectedLevel";
    /// <summary>
    /// The unlock key of level 2 (gameLevelKey + "2"), which GameManager writes when level 1 is won.
    /// </summary>
    public const string KEY_FIRST_LEVEL_COMPLETED = "Level2";
    public const string KEY_EQUIPPED_WEAPON_ID = "SelectedGun";
    public const string KEY_SELECTED_WEAPON_ID = "SelectedWeapon";
    public const string SELECTED_UI_NAME = "Selected";
    public const string SELECT_UI_NAME = "Select";
    public const int INITIAL_CASH = 1000;
    public const int LOSE_CASH = 100;

    public string gameCashKey = "Cash";
    /// <summary>0 means on, any other value off; the same for music.</summary>
    public string gameSoundKey = "Sound";
    public string gameMusicKey = "Music";
    public string gameSensitivityKey = "Sensitivity";
    /// <summary>The 1-based number of the level to play.</summary>
    public string gameSelectedLevelKey = CURRENT_LEVEL_KEY;
    /// <summary>Followed by a 1-based level number; 1 means unlocked.</summary>
    public string gameLevelKey = "Level";
    /// <summary>Followed by a gun name; 1 means owned.</summary>
    public string gameGunKey = "Gun";
    /// <summary>Index of the equipped gun.</summary>
    public string gameSelectedGun = KEY_EQUIPPED_WEAPON_ID;
    public string gameUnitsPurchased = "UnitsPurchased";

    [SerializeField]
    private AudioSource buttonSound;

    [SerializeField]
    private AudioClip buttonClip;

    public override void Awake()
    {
        base.Awake();
        // First run: level 1 is selected, and the sensitivity is MouseLooking's own default.
        if (!PlayerPrefs.HasKey(gameSelectedLevelKey))
        {
            SetGameIntPrefsValue(gameSelectedLevelKey, 1);
        }
        if (!PlayerPrefs.HasKey(gameSensitivityKey))
        {
            SetGameFloatPrefsValue(gameSensitivityKey, 1f);
        }
    }

    public void SetGameObjectStatus(GameObject obj, bool status)
    {
        obj.SetActive(status);
    }

    public int GetGameIntPrefsValue(string key)
    {
        return PlayerPrefs.GetInt(key);
    }

    public void SetGameIntPrefsValue(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public float GetGameFloatPrefsValue(string key)
    {
        return PlayerPrefs.GetFloat(key);
    }

    public void SetGameFloatPrefsValue(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
    }

    /// <summary>
    /// The click plays only while sound is on.
    /// </summary>
    public void PlayButtonSound()
    {
        if (GetGameIntPrefsValue(gameSoundKey).Equals(0))
        {
            buttonSound.PlayOneShot(buttonClip);
        }
    }
}
