using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pause menu that wires its buttons to the shared gameplay menu actions.
/// </summary>
public class UIPauseScreen : UIBaseGamePlay
{
    [SerializeField]
    private Button btn_Resume;

    [SerializeField]
    private Button btn_Restart;

    [SerializeField]
    private Button btn_Home;

    // Use this for initialization
    private void Start()
    {
        btn_Resume.onClick.AddListener(delegate { OnResume(); });
        btn_Restart.onClick.AddListener(delegate { OnRestart(); });
        btn_Home.onClick.AddListener(delegate { OnHome(); });
    }
}
