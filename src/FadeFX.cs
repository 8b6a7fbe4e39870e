/*
 * Moves fadeImage's alpha in a straight line from its current value to 1 or to 0 over fadeTime
 * seconds in one coroutine, turning the image on first and off once it ends at 0.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades a full-screen image over the view (FadeOut) or away again (FadeIn).
/// </summary>
public class FadeFX : MonoBehaviour
{
    public Image fadeImage;
    public float fadeTime = 1f;

    Coroutine fadeCorou;

    public void FadeOut()
    {
        Fade(1f);
    }

    public void FadeIn()
    {
        Fade(0f);
    }

    void Fade(float alpha)
    {
        // A new fade stops the running one and starts from the alpha that one reached, so two
        // coroutines never write the colour at once.
        if (fadeCorou != null)
            StopCoroutine(fadeCorou);
        fadeCorou = StartCoroutine(IEFade(alpha));
    }

    IEnumerator IEFade(float alpha)
    {
        fadeImage.gameObject.SetActive(true);
        Color color = fadeImage.color;
        float from = color.a;
        for (float t = 0; t < fadeTime; t += Time.deltaTime)
        {
            color.a = from + (alpha - from) * t / fadeTime;
            fadeImage.color = color;
            yield return null;
        }
        color.a = alpha;
        fadeImage.color = color;
        fadeImage.gameObject.SetActive(alpha > 0);
    }
}
