/*
 * Loads a scene asynchronously after a short pause and shows the load progress on a slider each
 * frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UILoading : MonoBehaviour
{
    [SerializeField] Slider slider_Loading;

    AsyncOperation async;

    private void Start()
    {
        slider_Loading.value = 0;
    }

    private void Update()
    {
        if (async != null)
            slider_Loading.value = async.progress;
    }

    public void Init(string sceneName)
    {
        StartCoroutine(LoadScene(sceneName));
    }

    IEnumerator LoadScene(string sceneName)
    {
        // async stays null during this one-second wait, so Update leaves the slider at its start
        // value of 0.
        yield return new WaitForSeconds(1.0f);
        async = SceneManager.LoadSceneAsync(sceneName);
    }
}
