/*
 * Runs the in-game HUD and pause menu. Other scripts update score, wave and armor through static
 * methods that write through Instance. Escape toggles pause through PauseGame, and Resume restores
 * time and applies the gun sensitivity. Sound and sensitivity settings live in DataGame and are
 * applied on load. Timed messages, the VR restart countdown and a one-time tutorial sequence are
 * shown from here. Quitting asks for an ad, and HandleAdsClosed then loads the main menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using EVROVIA;

public class GameUI : MonoBehaviour
{
    public static GameUI Instance;

    /// <summary>
    /// True while paused; PauseGame flips it and Resume clears it.
    /// </summary>
    bool showPauseMenu;
    public AudioClip menuSound;
    public Text txtScore;
    public Text txtWave;
    public Text txtMsg;
    public Text txtMsg2;
    public Text txtArmor;
    public Text autoTxt;
    public Text survivedWaveVR;
    public GameObject pauseMenu;
    public GameObject quitConfirmPanel;
    public GameObject pausePanel;

    public GameObject soundOn;
    public GameObject soundOff;

    public Slider senSlider;

    public MouseLooking gunSen;

    private float timeTmp;

    public GameObject AutoCountVR;

    [Header("Tutorial Object")]
    public Twinkling text1;
    public Twinkling text2;

    WaitForSeconds twentySec = new WaitForSeconds(20f);
    WaitForSeconds oneSec = new WaitForSeconds(1f);
    WaitForSeconds threeSec = new WaitForSeconds(3f);

    bool isTouch;

    Coroutine twentySecCorou;
    Coroutine msgCorou;

    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // Caps rendering at 60 frames per second for the scene.
        Application.targetFrameRate = 60;

        LoadDataSetting();
    }

    // Update is called once per frame
    void Update()
    {		
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            PauseGame();
        }

        if (ModeControl.currentMode == ModeControl.Mode.VR)
        {
            // In VR the headset's back button quits to the menu without pausing.
            if(GvrViewer.Instance.BackButtonPressed)
                Quit();
        }
    }
		
    public void PauseGame()
    {
        if (!showPauseMenu)
        {
            // A time scale of 0 halts scaled-time movement, physics steps and WaitForSeconds
            // coroutines until Resume or Quit restores it.
            Time.timeScale = 0f;
            showPauseMenu = true;
        }
        else
        {
            // Unpausing is the Resume button's work, which also applies the new sensitivity.
            Resume();
            return;
        }

        // pauseMenu may be unassigned, in which case the pause happens without a menu.
        if (pauseMenu != null)
            pauseMenu.SetActive(showPauseMenu);

        SoundManager.Instance.PlayNormalClick();
    }

    /// <summary>
    /// These static updaters throw a NullReferenceException if no GameUI has woken yet.
    /// </summary>
    public static void OnScoreUpdate(int score)
    {
		Instance.txtScore.text = "SCORE " + score;
    }

    public static void OnWaveUpdate(int wave)
    {
        Instance.txtWave.text = wave.ToString();
        // Passes the wave on so DataGame can track it as well.
        DataGame.UpdateWave(wave);
    }

    public static void OnArmorUpdate(int armor)
    {
        Instance.txtArmor.text = armor.ToString();
    }
		
    public void Resume()
    {
        showPauseMenu = false;
        if (pauseMenu != null)
            pauseMenu.SetActive(showPauseMenu);

        // The slider writes DataGame.sensitivity live, but the gun picks it up only here, and only
        // in Touch mode.
        if(ModeControl.currentMode == ModeControl.Mode.Touch)
            gunSen.SetSensivity(DataGame.sensitivity);

        Time.timeScale = 1f;

        SoundManager.Instance.PlayNormalClick();
    }

    public void Quit()
    {
        // Time is restored before leaving so the next scene does not start frozen.
        Time.timeScale = 1;
        showPauseMenu = false;
        // A skip that this game did not start yet is dropped with it.
        DataGame.isSkipWave = false;

        SoundManager.Instance.PlayNormalClick();

        AdManager.Instance.ShowAds(AdShowOption.MainMenu);
    }

    /// <summary>
    /// If ShowMessage("A", 5) is followed by ShowMessage("B", 2) one second later, B clears two
    /// seconds after it appears, not at A's five-second mark.
    /// </summary>
    public void ShowMessage(string text, float time)
    {
        // A newer message cancels the earlier timer, so only its own time clears it.
        if (msgCorou != null)
            StopCoroutine(msgCorou);
        msgCorou = StartCoroutine(IETextMessage(text, time));
    }

    /// <summary>
    /// Both text fields show the same message. The wait uses scaled time, so a message stays up
    /// while the game is paused.
    /// </summary>
    IEnumerator IETextMessage(string text, float time)
    {
        txtMsg.text = text;
        txtMsg2.text = text;
        yield return new WaitForSeconds(time);

        txtMsg.text = string.Empty;
        txtMsg2.text = string.Empty;
    }

    public void ShowQuitConfirm(bool value)
    {
        // Swaps the pause panel for the confirm panel, or back again.
        pausePanel.SetActive(!value);
        quitConfirmPanel.SetActive(value);

        SoundManager.Instance.PlayNormalClick();
    }

    public void SwitchSoundClick()
    {
        DataGame.isSound = !DataGame.isSound;
        soundOn.SetActive(DataGame.isSound);
        soundOff.SetActive(!DataGame.isSound);

        if (DataGame.isSound)
            AudioListener.volume = 1;
        else
            AudioListener.volume = 0;

        SoundManager.Instance.PlayNormalClick();
        SoundManager.Instance.SetMusicVolume(AudioListener.volume);
        SoundManager.Instance.SetSfxVolume(AudioListener.volume);
    }

    public void LoadDataSetting()
    {
        ApplySound();

        // Scenes without these widgets still get their sound applied, but the toggle and slider
        // are skipped.
        if (soundOn == null)
            return;
        
        soundOn.SetActive(DataGame.isSound);
        soundOff.SetActive(!DataGame.isSound);

        // The slider range comes from DataGame, so its maximum and the stored value stay in step.
        senSlider.maxValue = DataGame.MAX_SENSITIVITY;
        senSlider.value = DataGame.sensitivity;
    }

    /// <summary>
    /// Applies the saved sound setting; the main menu, which has no GameUI, calls it too.
    /// </summary>
    public static void ApplySound()
    {
        if (DataGame.isSound)
            AudioListener.volume = 1;
        else
            AudioListener.volume = 0;

        SoundManager.Instance.SetMusicVolume(AudioListener.volume);
        SoundManager.Instance.SetSfxVolume(AudioListener.volume);
    }

    public void OnSenSliderValueChange(float value)
    {
        DataGame.sensitivity = value;
    }

    public void ShowAutoCountVR(bool value)
    {
        AutoCountVR.SetActive(value);
    }

    public void ShowSurvivedWaveVR()
    {
        survivedWaveVR.text = "Wave survived: " + DataGame.survivedWave;
    }

    public void ShowTimeCount(int time)
    {
        autoTxt.text = "Game will auto start at " + time + " ...";
    }

    public void HandleAdsClosed(AdShowOption option)
    {
        if (option == AdShowOption.MainMenu)
        {
            SceneManager.LoadScene("Mainmenu");
        }
    }

    public void StartTutorial()
    {
        StartCoroutine(IETutorial());
    }

    /// <summary>
    /// Plays about eight seconds: wait 1 s, flash text1 for 3 s, wait 1 s, flash text2 for 3 s. The
    /// mode's first-time flag is cleared only after the full sequence, so leaving early shows it
    /// again next time. AR and JoyStick modes clear no flag.
    /// </summary>
    IEnumerator IETutorial()
    {
        yield return oneSec;

        text1.StartTwinkle();

        yield return threeSec;

        text1.StopTwinkle();

        yield return oneSec;

        text2.StartTwinkle();

        yield return threeSec;

        text2.StopTwinkle();

        if (ModeControl.currentMode == ModeControl.Mode.Touch)
        {
            DataGame.isFirstTimeNormal = false;
        }
        else if (ModeControl.currentMode == ModeControl.Mode.VR)
        {
            DataGame.isFirstTimeVR = false;
        }
    }
}
