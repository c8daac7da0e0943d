/*
 * Shows a full-screen texture and fades it from the given alpha to zero over fadeLength seconds,
 * then destroys its own object.
 */
using System.Collections;
using UnityEngine;

public class PainFade : MonoBehaviour
{
    public GameObject painFadeObj;

    public void FadeIn(Color color, Texture2D fadeTexture, float fadeLength)
    {
        fadeTexture.Apply();
        painFadeObj.AddComponent<GUITexture>();
        // GUITexture position uses viewport coordinates, so 0.5, 0.5 centers it.
        painFadeObj.transform.position = new Vector3(0.5f, 0.5f, 1000);
        painFadeObj.GetComponent<GUITexture>().texture = fadeTexture;
        StartCoroutine(DoFade(fadeLength, true, color.a));
    }

    IEnumerator DoFade(float fadeLength, bool destroyTexture, float alpha)
    {
        Color tempColor = GetComponent<GUITexture>().color;
        tempColor.a = 0;
        GetComponent<GUITexture>().color = tempColor;

        alpha = Mathf.Clamp01(alpha);
        float time = 0.0f;
        while (time < fadeLength)
        {
            time += Time.deltaTime;
            // Alpha falls linearly: with fadeLength 2 and alpha 1, at 0.5 seconds it is
            // InverseLerp(2, 0, 0.5) = 0.75.
            tempColor.a = Mathf.InverseLerp(fadeLength, 0, time) * alpha;
            GetComponent<GUITexture>().color = tempColor;
            yield return null;
        }
        Destroy(gameObject);
    }
}
