using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Fades the full-screen image of a fly level from its colour to clear.
/// </summary>
public class FadeManager : MonoBehaviour
{
    public Image fadeImage;
    public float fade_time = 1f;

    public void FadeOut()
    {
        StartCoroutine(fade_out());
    }

    IEnumerator fade_out()
    {
        Color ccolor = fadeImage.color;
        while (ccolor.a > 0f)
        {
            ccolor.a = Mathf.Clamp01(ccolor.a - Time.deltaTime / fade_time);
            fadeImage.color = ccolor;
            yield return null;
        }
    }
}
