/*
 * Drives the settings panel: Awake attaches the button and slider listeners, and Start then loads
 * the stored sensitivity and redraws both toggle buttons from the saved flags. Music and sound are
 * int preferences where 0 means on and any other value means off. Each toggle flips its stored
 * value and redraws through UpdateSprite, while the slider writes its float straight back to
 * preferences.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UISetting : MonoBehaviour
{

    [SerializeField]
    private Button btn_Music;

    [SerializeField]
    private Button btn_Sound;

    [SerializeField]
    private Button btn_Done;

    [SerializeField]
    private Slider slider_Sensitivity;

    [SerializeField]
    private Sprite spr_On;

    [SerializeField]
    private Sprite spr_Off;

    void Awake()
    {
        btn_Music.onClick.AddListener(OnMusicToggle);
        btn_Sound.onClick.AddListener(OnSoundToggle);
        btn_Done.onClick.AddListener(OnDone);
        slider_Sensitivity.onValueChanged.AddListener(OnSensitivity);
    }

    // Use this for initialization
    private void Start()
    {
        Init();
    }

    private void Init()
    {
        // Assigning a different value here fires the OnSensitivity listener added in Awake, which
        // writes the same value back to preferences. Unity runs Awake before Start, so the
        // listener is always attached by this point.
        slider_Sensitivity.value = Singleton<GameConfiguration>.Instance.GetGameFloatPrefsValue(Singleton<GameConfiguration>.Instance.gameSensitivityKey);
        UpdateSprite("Music");
        UpdateSprite("Sound");
    }


    private void OnMusicToggle()
    {
        // Any nonzero stored value counts as off, so a stored 1 or 5 both become 0 (on), while 0
        // becomes 1 (off).
        if (Singleton<GameConfiguration>.Instance.GetGameIntPrefsValue(Singleton<GameConfiguration>.Instance.gameMusicKey).Equals(0))
        {
            Singleton<GameConfiguration>.Instance.SetGameIntPrefsValue(Singleton<GameConfiguration>.Instance.gameMusicKey, 1);
        }
        else
        {
            Singleton<GameConfiguration>.Instance.SetGameIntPrefsValue(Singleton<GameConfiguration>.Instance.gameMusicKey, 0);
        }
        // Redraw after the write so the icon and the camera's mute state follow the new flag.
        UpdateSprite("Music");
        Singleton<GameConfiguration>.Instance.PlayButtonSound();
    }

    private void OnSoundToggle()
    {
        if (Singleton<GameConfiguration>.Instance.GetGameIntPrefsValue(Singleton<GameConfiguration>.Instance.gameSoundKey).Equals(0))
        {
            Singleton<GameConfiguration>.Instance.SetGameIntPrefsValue(Singleton<GameConfiguration>.Instance.gameSoundKey, 1);
        }
        else
        {
            Singleton<GameConfiguration>.Instance.SetGameIntPrefsValue(Singleton<GameConfiguration>.Instance.gameSoundKey, 0);
        }
        UpdateSprite("Sound");
        Singleton<GameConfiguration>.Instance.PlayButtonSound();
    }

    private void OnSensitivity(float value)
    {
        Singleton<GameConfiguration>.Instance.SetGameFloatPrefsValue(Singleton<GameConfiguration>.Instance.gameSensitivityKey, value);
    }

    /// <summary>
    /// Only the strings Music and Sound are handled; any other value changes nothing.
    /// </summary>
    private void UpdateSprite(string value)
    {
        if (value.Equals("Music"))
        {
            if (Singleton<GameConfiguration>.Instance.GetGameIntPrefsValue(Singleton<GameConfiguration>.Instance.gameMusicKey).Equals(0))
            {
                // Music is applied by muting the AudioSource on the object tagged MainCamera: a
                // stored 0 unmutes it and shows the on sprite.
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().mute = false;
                btn_Music.GetComponent<Image>().sprite = spr_On;
            }
            else
            {
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().mute = true;
                btn_Music.GetComponent<Image>().sprite = spr_Off;
            }
        }
        else if (value.Equals("Sound"))
        {

            // For sound, this method only changes the button icon and mutes no audio.
            if (Singleton<GameConfiguration>.Instance.GetGameIntPrefsValue(Singleton<GameConfiguration>.Instance.gameSoundKey).Equals(0))
            {
                btn_Sound.GetComponent<Image>().sprite = spr_On;
            }
            else
            {
                btn_Sound.GetComponent<Image>().sprite = spr_Off;
            }
        }


    }

    private void OnDone()
    {
        Singleton<UIManager>.Instance.GoBack();
        Singleton<GameConfiguration>.Instance.PlayButtonSound();
    }
}
