/*
 * Pause menu that wires resume, restart and home to the base-class handlers, with a slider that
 * saves look sensitivity and makes MouseLooking reload it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPauseScreen : UIBaseGamePlay
{
    [SerializeField] Button btn_Resume;
    [SerializeField] Button btn_Restart;
    [SerializeField] Button btn_Home;

    [SerializeField] Slider gameSensitivitySlider;

    void Enable()
    {
        gameSensitivitySlider.value = GameConfiguration.Instance.GetGameFloatPrefsValue(GameConfiguration.Instance.gameSensitivityKey);
    }

    private void Start()
    {
        btn_Resume.onClick.AddListener(OnResume);
        btn_Restart.onClick.AddListener(OnRestart);
        btn_Home.onClick.AddListener(OnHome);

        gameSensitivitySlider.onValueChanged.AddListener(OnSensitivitySlider);
        // Set after the listener is added, so a changed value fires OnSensitivitySlider and saves
        // it again.
        gameSensitivitySlider.value = GameConfiguration.Instance.GetGameFloatPrefsValue(GameConfiguration.Instance.gameSensitivityKey);
    }

    void OnSensitivitySlider(float value)
    {
        // Reads the slider's value rather than the argument; both match here.
        GameConfiguration.Instance.SetGameFloatPrefsValue(GameConfiguration.Instance.gameSensitivityKey, gameSensitivitySlider.value);
        FindObjectOfType<MouseLooking>().SetSensitivity();
    }
}
