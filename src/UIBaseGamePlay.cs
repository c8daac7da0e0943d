using UnityEngine;
using UnityEngine.SceneManagement;

public class UIBaseGamePlay : MonoBehaviour
{
    [SerializeField]
    private UILoading loading;

    public void OnHome()
    {
        ChangeTimeScale();
        Singleton<GameConfiguration>.Instance.PlayButtonSound();
#if UNITY_EDITOR
#else
                    Zalrotro.IntegrationManager.Instance.OnHomeButton();
                    Zalrotro.IntegrationManager.Instance.UpdateAnalytics("mainmenu");
#endif
        Singleton<GameConfiguration>.Instance.SetGameObjectStatus(loading.gameObject, true);
        loading.Init("MainMenu");
    }

    public void OnRestart()
    {
        ChangeTimeScale();
        Singleton<GameConfiguration>.Instance.PlayButtonSound();
#if UNITY_EDITOR
#else
                    Zalrotro.IntegrationManager.Instance.OnReplayButton();
                    Zalrotro.IntegrationManager.Instance.UpdateAnalytics("restrtlevel");
#endif
        Singleton<GameConfiguration>.Instance.SetGameObjectStatus(loading.gameObject, true);
        loading.Init(SceneManager.GetActiveScene().name);
    }

    public void OnResume()
    {
        ChangeTimeScale();
        Singleton<GameConfiguration>.Instance.PlayButtonSound();
        Singleton<GameConfiguration>.Instance.SetGameObjectStatus(FindObjectOfType<UIPauseScreen>().gameObject, false);
        Singleton<GameConfiguration>.Instance.SetGameObjectStatus(Singleton<GameManager>.Instance.actionCamera, true);

#if UNITY_EDITOR
#else
                      Zalrotro.IntegrationManager.Instance.UpdateAnalytics("resume");
#endif
    }

    public void OnNext()
    {
        Singleton<GameConfiguration>.Instance.PlayButtonSound();
#if UNITY_EDITOR
#else
                    Zalrotro.IntegrationManager.Instance.OnLoadingScreen();
                    Zalrotro.IntegrationManager.Instance.UpdateAnalytics("nextlevel");
#endif
        Singleton<GameConfiguration>.Instance.SetGameObjectStatus(loading.gameObject, true);
        loading.Init("MainMenu");
    }

    public void WatchVideo()
    {
    }

    private void ChangeTimeScale()
    {
        Time.timeScale = 1;
    }
}
