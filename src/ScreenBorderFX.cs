/*
 * Flashes one full-screen border image at a time and fades its alpha from 1 to 0 with a quadratic
 * ease-out over the given seconds. A new request wins only when its priority is at least the one
 * playing. The winner stops the running fade, hides that image and starts its own fade. A finished
 * fade resets the priority to none. Awake stores the component in a static instance field, and
 * Start hides all three images.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class ScreenBorderFX : MonoBehaviour
{
    public const int FxNone = 0;
    public const int FxBlood = 1;
    public const int FxRage = 2;
    /// <summary>
    /// Shares the value 2 with FxRage, so heal and rage each cut the other off, and blood cannot
    /// interrupt either.
    /// </summary>
    public const int FxHeal = 2;
    public static ScreenBorderFX instance;
	float curAlpha;
	
	public RawImage bloodImg;
    public RawImage rageImg;
    public RawImage healImg;
    int curFxType;
    Coroutine _curCoroutine;
    RawImage _curFxImg;
    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        bloodImg.enabled = false;
        rageImg.enabled = false;
        healImg.enabled = false;
    }	
    public void ShowBloodFx(float time)
    {
        ShowFx(FxBlood, bloodImg, time);
    }
    public void ShowRageFx(float time)
    {
        ShowFx(FxRage, rageImg, time);
    }
    public void ShowHealFx(float time)
    {
        ShowFx(FxHeal, healImg, time);
    }
    void ShowFx(int fxPriority, RawImage fxImage, float time)
    {
        if (curFxType <= fxPriority)
        {
            curFxType = fxPriority;
            if (_curCoroutine != null)
            {
                StopCoroutine(_curCoroutine);
                _curCoroutine = null;
                _curFxImg.enabled = false;
            }
            _curCoroutine = StartCoroutine(IEShow(fxImage, time));
        }       
    }    
    IEnumerator IEShow(RawImage image, float time)
    {        
        _curFxImg = image;
        image.enabled = true;
        curAlpha = 1;
        var color = image.color;
        color.a = curAlpha;
        image.color = color;
		float timePass = 0;
		while (timePass < time)
        {
            yield return null;
            timePass += Time.deltaTime;
			curAlpha = QuadraticOut(1f, 0f, timePass / time);
            color.a = curAlpha;
            image.color = color;
        }
        image.enabled = false;
        curFxType = FxNone;
        _curCoroutine = null;
    }       
	float QuadraticOut(float from, float to, float t)
	{
		t = Mathf.Clamp01(t);
	    float difference = Difference(from, to);
	    // Ease-out t*(2-t): at t 0.5 the alpha is 1 - 0.75 = 0.25, so most of the fading happens
	    // early.
	    return from + difference*t*(2 - t);
	}
	float Difference(float a, float b)
	{
	    if (a > b) 
			return -Mathf.Abs(a-b);
	    return Mathf.Abs(a-b);	
	}	
}
