/*
 * Blinks a Text and a set of RawImages by ramping the alpha of one shared color up and down each
 * frame while isPlay is set. StartTwinkle shows the targets and starts the blink coroutine if none
 * is running, and StopTwinkle halts it and hides them. StartCountTime also ends the blink after
 * timeDelayStop seconds. SetTwinkle sets that delay beforehand; without it the delay is 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Twinkling : MonoBehaviour 
{
	public Text text;
	public RawImage[] images;
	bool isPlay;
	bool isInfinite;
	float timeDelayStop;
	float timePlay;
	bool isRaise;
	float alpha;
	public int tutorialStep;
	public GameUI gameUI;

	Color colorObj;
	Coroutine twinkCorou;
	Coroutine delayCorou;
	/// <summary>
	/// Takes the base color, apart from alpha, from the text if there is one, and otherwise from
	/// the first image.
	/// </summary>
	void Start()
	{
		isInfinite = false;
		isPlay = false;
		if (text != null)
			colorObj = text.color;
		else if (images.Length > 0)
			colorObj = images[0].color;
	}
	public void SetTwinkle(bool isInfinite, float timePlay, float timeDelayStop)
	{
		this.timeDelayStop = timeDelayStop;
		this.timePlay = timePlay;
		this.isInfinite = isInfinite;
	}
	public void StartTwinkle()
	{
		isPlay = true;
		if (twinkCorou != null)
			return;
		EnableAll(true);
		twinkCorou = StartCoroutine(IETwinkle());
	}
	public void StopTwinkle()
	{
		if(twinkCorou != null)
		{
			StopCoroutine(twinkCorou);
			twinkCorou = null;
			isPlay = false;
			EnableAll(false);
		}		
	}
	public void StartCountTime()
	{
		if(delayCorou != null)
			return;
		delayCorou = StartCoroutine(IETimeCount());
		StartTwinkle();
	}
	IEnumerator IETwinkle()
	{
		while(isPlay)
		{
			yield return null;
			Twinkle();
		}
	}
	IEnumerator IETimeCount()
	{
		isPlay = true;
		yield return new WaitForSeconds(timeDelayStop);
		isPlay = false;
		StopTwinkle();
		delayCorou = null;
	}
	void Twinkle()
	{
		// Alpha overshoots slightly past 0 and 1 before it flips, and it moves 2 units per second,
		// so each fade direction takes about half a second.
		if (alpha < 0)
			isRaise = true;
		if (alpha > 1)
			isRaise = false;
		if (isRaise)
			alpha += Time.deltaTime * 2;
		else
			alpha -= Time.deltaTime * 2;
		colorObj.a = alpha;
		if (text != null)
		{
			text.color = colorObj;
		}
		if(images.Length > 0)
		{
			foreach (var img in images) {
				img.color = colorObj;
			}
		}
	}
	void EnableAll(bool value)
	{
		if (text != null)
		{
			text.enabled = value;
		}
		if(images.Length > 0)
		{
			foreach (var img in images) {
				img.enabled = value;
			}
		}
	}
}
