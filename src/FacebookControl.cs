/*
 * Keeps one persistent analytics object that starts the Facebook SDK, marks the app as activated,
 * and sends gameplay counters as named app events through PushEvent. Most public methods send a
 * fixed event name with the caller's value. GOWave instead attaches wave, mode, play time and a
 * ten-wave bucket as parameters. Play time is gathered separately: StartCountTime and EndCountTime
 * bracket each stretch of play and add it to a running total. GOWave reads that total, so those
 * calls must come before it for the figure to be current.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Facebook.Unity;

public class FacebookControl : MonoBehaviour {
	public static FacebookControl Instance {get;set;}

	void Awake() {
		Init ();
		DontDestroyOnLoad (gameObject);
	}

	/// <summary>
	/// The first instance becomes the static Instance, and any later copy destroys its own object.
	/// ActivateApp runs at once if the SDK is ready, otherwise from the init callback when
	/// initialisation completes.
	/// </summary>
	void Init() {
		if (Instance != null) {
			Destroy (gameObject);
			return;
		}
		Instance = this;

		if (FB.IsInitialized) {
			FB.ActivateApp ();
		} else {
			InitDelegate id = delegate() {
				FB.ActivateApp ();
			};
			FB.Init (id);
		}
	}

	void PushEvent(string key, float value, Dictionary<string, object> parameter) {
		// The value goes to the SDK as the event's value to sum; a null dictionary sends the event
		// with no parameters.
		FB.LogAppEvent (key, value, parameter);
	}

	#region Start

	public void AddVRLaunch(float plus) {
		PushEvent ("VR Launch", plus, null);
	}

	public void AddNonVRLaunch(float plus) {
		PushEvent ("Non VR Launch", plus, null);
	}

	#endregion

	#region Session Time
	double timePlay;
	DateTime timeStart;
	DateTime timeEnd;

	public void StartCountTime() {
		timeStart = DateTime.UtcNow;
	}

	public void EndCountTime() {
		timeEnd = DateTime.UtcNow;
		TimeSpan timeCount = timeEnd - timeStart;
		// Elapsed seconds are added rather than stored, so several start/end pairs accumulate
		// until ResetTimeCount; for example 30 s then 45 s gives 75.
		timePlay = timePlay + timeCount.TotalSeconds;
	}

	public void ResetTimeCount() {
		timePlay = 0;
	}
	#endregion

	#region Restart Game
	public void AddVRGameRestart(float plus) {
		PushEvent ("VR Restart", plus, null);
	}

	public void AddNonVRGameRestart(float plus) {
		PushEvent ("Non VR Restart", plus, null);
	}
	#endregion

	#region Showing Ads
	public void AddVRAds(float plus) {
		PushEvent ("VR Ads", plus, null);
	}

	public void AddFullscreenAdmobAds(float plus) {
		PushEvent ("FullScreen Ads (Admob)", plus, null);
	}

	public void AddVideoAds(float plus) {
		PushEvent ("Video Ads", plus, null);
	}
	#endregion

	#region Game Over

	Dictionary<string, object> parameter;
	const string paraVRTime = "VRGameOverTime";
	const string paraNonVRTime = "NonVRGameOverTime";
	const string paraWaveRange = "WaveRange";
	public void GOWave(int wave, ModeControl.Mode mode) {
		parameter = new Dictionary<string, object> ();

		// Save Player Ending Wave
		parameter ["Wave"] = wave;

		// Save Player Time Play
		parameter ["Time"] = timePlay;
		Debug.Log (timePlay);

		// Indicating Game Mode
		if (mode == ModeControl.Mode.Touch) {
			parameter ["Mode"] = "Normal";
		}
		if (mode == ModeControl.Mode.VR) {
			parameter ["Mode"] = "VR";
		}

		// Record GO Wave in Range (10 wave per bar)
		if (wave <= 10) {
			parameter [paraWaveRange] = "1-10";
		} else if (wave > 10 && wave <= 20) {
			parameter [paraWaveRange] = "11-20";
		} else if (wave > 20 && wave <= 30) {
			parameter [paraWaveRange] = "21-30";
		} else if (wave > 30 && wave <= 40) {
			parameter [paraWaveRange] = "31-40";
		} else if (wave > 40 && wave <= 50) {
			parameter [paraWaveRange] = "41-50";
		} else if (wave > 50 && wave <= 60) {
			parameter [paraWaveRange] = "51-60";
		} else if (wave > 60 && wave <= 70) {
			parameter [paraWaveRange] = "61-70";
		} else {
			parameter [paraWaveRange] = "71-inf";
		}
		PushEvent ("GOWave", 1, parameter);
	}
	#endregion

	#region Event Count
	public void AddSkipWave(float plus) {
		PushEvent ("Skip Wave Count", plus, null);
	}

	public void AddRestart(float plus) {
		PushEvent ("Restart Count", plus, null);
	}

	public void AddQuit(float plus) {
		PushEvent ("Quit Count", plus, null);
	}
	#endregion
}
