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
        Color fade_color = fadeImage.color;
        while (fade_color.a > 0f)
        {
            fade_color.a = Mathf.Clamp01(fade_color.a - Time.deltaTime / fade_time);
            fadeImage.color = fade_color;
            yield return null;
        }
    }
}
