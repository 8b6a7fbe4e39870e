/*
 * Coordinates one game scene. Awake indexes enemy and item data by type and creates object pools
 * for their prefabs, and the static getters serve that data to other scripts such as Enemy. Start
 * plays the right music, sets up the chosen control mode, finds the gun and WaveManager, and
 * starts the first wave after two seconds. Update mirrors wave numbers and detects the player's
 * death once, then runs End for Touch mode or EndVR otherwise. Pausing and quitting save data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using EVROVIA;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. The static getters dereference it, so calling them before any GameManager
    /// wakes throws a NullReferenceException.
    /// </summary>
    public static GameManager _instance { get; set; }

    public ModeControl.Mode gameMode;
    public int Score = 0;
    public int Wave = 0;
    public int EnemysCount;
    public WaveManager waveManager;
    public DamageManager player;
    public static GunController gunPlayer;
    public GameUI gameUI;

    public bool playing;

    public bool isInMainmenu;

    public bool isSwipeControl;

    public EnemiesData data;
    private PlayerData playerData;
    /// <summary>
    /// Filled in Awake. A repeated type overwrites the earlier entry, and looking up a missing type
    /// throws KeyNotFoundException.
    /// </summary>
    private Dictionary<MonsterType, EnemyData> dataDict = new Dictionary<MonsterType, EnemyData>();
    private Dictionary<ItemType, ItemData> itemDict = new Dictionary<ItemType, ItemData>();

    bool isShowTutorial2;

    /// <summary>
    /// Seconds counted down by EndVR. It is never reset, so the countdown runs once per scene load.
    /// </summary>
    private int timeDelayRestart = 5;
    WaitForSeconds oneSec = new WaitForSeconds(1f);

    void Awake()
    {
        _instance = this;

        if (data != null)
        {
            for (int i = 0; i < data.data.Length; i++)
            {
                dataDict[data.data[i].type] = data.data[i];

                // Each enemy prefab gets a pool created with 3; each item prefab gets one created
                // with 1.
                ObjectPoolExtensions.CreatePool(data.data[i].prefab, 3);
            }
            playerData = data.playerData;

            for (int i = 0; i < data.items.Length; i++)
            {
                itemDict[data.items[i].type] = data.items[i];

                ObjectPoolExtensions.CreatePool(data.items[i].prefab, 1);
            }
        }
    }

    /// <summary>
    /// FindObjectOfType finds only active objects, so once the joystick is hidden, a later call
    /// cannot find it to show it again.
    /// </summary>
    void SetJoystick(bool isEnable)
    {
        if (isInMainmenu)
            return;

        VirtualJoystick joystick = FindObjectOfType<VirtualJoystick>();

        if (joystick != null)
            joystick.gameObject.SetActive(isEnable);
    }

    void Start()
    {	
        // The main menu only starts its music. playing stays false there, which keeps
        // GunController idle.
        if (isInMainmenu)
        {
            SoundManager.Instance.StartMenuMusic();
            return;
        }
        else
        {
            SoundManager.Instance.StartInGameMusic();
            DataGame.isFirstTime = false;
        }

		// With no mode chosen yet, the mode set in the inspector is used.
		if (ModeControl.currentMode == ModeControl.Mode.NULL)
			ModeControl.currentMode = gameMode;

		switch (ModeControl.currentMode) 
		{
			case ModeControl.Mode.VR:
				GvrViewer.Instance.VRModeEnabled = true;
				GvrViewer.Instance.Recenter ();

                if (DataGame.isFirstTimeVR)// show tutorials
                    gameUI.StartTutorial();
                break;
			case ModeControl.Mode.AR:
				GvrViewer.Instance.VRModeEnabled = false;
				GvrViewer.Instance.Recenter ();
				break;
            case ModeControl.Mode.Touch:
                // Touch uses swipe aiming and hides the joystick; JoyStick does the reverse.
                isSwipeControl = true;
                SetJoystick(false);

                if (DataGame.isFirstTimeNormal)// show tutorials
                    gameUI.StartTutorial();
                break;
            case ModeControl.Mode.JoyStick:
                isSwipeControl = false;
                SetJoystick(true);
                break;
		}

        gunPlayer = FindObjectOfType<GunController>();

        playing = true;

        if (FindObjectOfType<WaveManager>())
        {
            waveManager = FindObjectOfType<WaveManager>();
        }

        StartCoroutine(IEStartGame());

		// start count game time, from 0 for each game
		if (FacebookControl.Instance != null)
		{
			FacebookControl.Instance.ResetTimeCount ();
			FacebookControl.Instance.StartCountTime ();
		}
    }

    /// <summary>
    /// Waits two seconds, then starts the first wave through WaveManager's static instance rather
    /// than the waveManager field.
    /// </summary>
    IEnumerator IEStartGame()
    {
        yield return EvroviaUtils.GetWaitForSeconds(2f);
        WaveManager.instance.SpawnNewWave();
    }

    public static DamageManager GetPlayerHp()
    {
        return _instance.player;
    }

    public static EnemyData GetData(MonsterType type)
    {
        return _instance.dataDict[type];
    }

    public static PlayerData GetPlayerData()
    {
        return _instance.playerData;
    }

    public static SpawnData GetSpawnData()
    {
        return _instance.data.spawnData;
    }

    public static ItemData GetItemData(ItemType type)
    {
        return _instance.itemDict[type];
    }

    /// <summary>
    /// Scores are ignored in the main menu.
    /// </summary>
    public void AddScore(int score)
    {
        if (isInMainmenu)
            return;

        Score += score;
        GameUI.OnScoreUpdate(Score);

    }

    public static void AddKillScore(int score)
    {
        _instance.AddScore (score);
    }

    // Update is called once per frame
    void Update()
    {
        if (isInMainmenu)
            return;
        
        if (waveManager)
        {
            Wave = waveManager.WaveNum;
            EnemysCount = waveManager.NumEnemyInWaveMax;
        }

        // Clearing playing makes this branch run once and stops GunController's updates.
        if (playing && player && player.Hp <= 0)
        {
            playing = false;
            
            // Touch ends through the End scene. Every other mode restarts in place through EndVR
            // and is reported to FacebookControl as VR.
            if (ModeControl.currentMode == ModeControl.Mode.Touch)
            {
				if (FacebookControl.Instance != null)
				{
					FacebookControl.Instance.EndCountTime();
					FacebookControl.Instance.GOWave(DataGame.survivedWave, ModeControl.Mode.Touch);
				}

                StartCoroutine(End());
            }
            else
            {
				if (FacebookControl.Instance != null)
				{
					FacebookControl.Instance.EndCountTime();
					FacebookControl.Instance.GOWave(DataGame.survivedWave, ModeControl.Mode.VR);
				}

                StartCoroutine(EndVR());
            }
        }
    }

    /// <summary>
    /// Fades out, waits four seconds of scaled time, then loads End. LoadScene completes on a later
    /// frame, so the FadeIn and music calls run before the switch.
    /// </summary>
    public IEnumerator End()
    {
        GetComponent<FadeFX>().FadeOut();

        yield return new WaitForSeconds(4f);
        SceneManager.LoadScene("End");

        GetComponent<FadeFX>().FadeIn();

        SoundManager.Instance.StartMenuMusic();
    }

    /// <summary>
    /// Shows the survived wave and a countdown, then reloads the VR/AR scene. timeDelayRestart
    /// starts at 5 and drops once per second, showing 4, 3, 2, 1, 0. The countdown pauses if
    /// timeScale is zero.
    /// </summary>
    IEnumerator EndVR()
    {
        gameUI.ShowAutoCountVR(true);
        gameUI.ShowSurvivedWaveVR();

        GetComponent<FadeFX>().FadeOut();

        DataGame.isSkipWave = true;

        while (timeDelayRestart > 0)
        {
            yield return oneSec;

            timeDelayRestart--;

            gameUI.ShowTimeCount(timeDelayRestart);
        }

        gameUI.ShowAutoCountVR(false);

        GetComponent<FadeFX>().FadeIn();

        SceneManager.LoadScene("DemoVRAR");
    }

	void OnApplicationPause(bool pause)
	{
        if(pause)
        {
            // Once the game is over its time was already counted.
            if(!isInMainmenu && playing && FacebookControl.Instance != null)
                FacebookControl.Instance.EndCountTime();

            // A game already paused stays paused, since PauseGame toggles.
            if (!isInMainmenu && ModeControl.currentMode == ModeControl.Mode.Touch && gameUI != null && Time.timeScale > 0)
                gameUI.PauseGame();

            DataGame.SaveData();
        }
        else
        {
            if (!isInMainmenu && FacebookControl.Instance != null)
                FacebookControl.Instance.StartCountTime();
        }
    }

    /// <summary>
    /// Saving here as well covers an app that is closed without first being paused.
    /// </summary>
    void OnApplicationQuit()
    {
        DataGame.SaveData();
    }

}
