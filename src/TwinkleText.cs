/*
 * Subclass of Twinkling that adds its own Text reference and coroutine field.
 */
using UnityEngine;
using UnityEngine.UI;

public class TwinkleText: Twinkling
{
	public Text txt;
	Coroutine delayCorou;
}
