/*
 * Holds game settings and progress in static fields and persists them through SecurityPlayerPrefs,
 * storing booleans as 1 or 0. LoadData reads only on its first call. SaveData must be called for
 * changes to persist. survivedWave and isSkipWave are never saved.
 */
using UnityEngine;

public static class DataGame
{
	public const float MAX_SENSITIVITY = 12;
	public static bool isSound = true;
	public static float sensitivity = 6;
	public static int highestWave = 1;
	public static int survivedWave = 1;
	public static bool isNoAds = false;
	public static bool isSkipWave = false;
	public static bool isFirstTime = true;
	public static bool isFirstTimeNormal = true;
	public static bool isFirstTimeVR = true;

	public static bool isLoaded;

	public static void SaveData()
	{
		SecurityPlayerPrefs.SetFloat("sensitivity", sensitivity);
		SecurityPlayerPrefs.SetInt("highest_wave", highestWave);
		SecurityPlayerPrefs.SetInt("is_no_ads", isNoAds ? 1 : 0);
		SecurityPlayerPrefs.SetInt("is_sound", isSound ? 1 : 0);
		SecurityPlayerPrefs.SetInt("is_first_time", isFirstTime ? 1 : 0);
		SecurityPlayerPrefs.SetInt("is_first_normal", isFirstTimeNormal ? 1 : 0);
		SecurityPlayerPrefs.SetInt("is_first_vr", isFirstTimeVR ? 1 : 0);
	}
	public static void LoadData()
	{
		// Later calls keep the in-memory values and do not reread storage.
		if (!isLoaded)
		{
			sensitivity = SecurityPlayerPrefs.GetFloat("sensitivity", 6);
			highestWave = SecurityPlayerPrefs.GetInt("highest_wave", 1);
			isNoAds = SecurityPlayerPrefs.GetInt("is_no_ads", 0) == 1;
			isSound = SecurityPlayerPrefs.GetInt("is_sound", 1) == 1;

			isFirstTime = SecurityPlayerPrefs.GetInt("is_first_time", 1) == 1;
			isFirstTimeNormal = SecurityPlayerPrefs.GetInt("is_first_normal", 1) == 1;
			isFirstTimeVR = SecurityPlayerPrefs.GetInt("is_first_vr", 1) == 1;
			isLoaded = true;
		}
	}
	/// <summary>
	/// isLoaded stays true, so a later LoadData will not reread the cleared storage. survivedWave
	/// is not reset here.
	/// </summary>
	public static void ClearData()
	{
		isSound = true;
		highestWave = 1;
		isNoAds = false;
		isFirstTime = true;
		isFirstTimeNormal = true;
		isFirstTimeVR = true;
		sensitivity = 6;
		SecurityPlayerPrefs.DeleteAll();
	}
	public static void UpdateWave(int wave)
	{
		survivedWave = wave;
		// With highestWave at 5, wave 7 raises it to 7, while wave 3 leaves it at 5.
		if (survivedWave > highestWave)
		{
			highestWave = survivedWave;
		}
	}
}
