/*
 * Holds the game's current input mode in one static field, NULL until assigned.
 */
using UnityEngine;

public class ModeControl{
	
	public static Mode currentMode = Mode.NULL;
	public enum Mode
	{
		NULL,
		VR, 
		AR,
		Touch,
		JoyStick
	}
}
