/*
 * Runs the game through its own scenes with a stepped player loop, one test per job. Each test
 * loads a scene, advances game time with Run, drives the game through its public handlers, the
 * host's keys and axes and the stubs' records, and then checks state, UI text, played one-shots
 * and captured log lines. Numbers in the assertions come from the game's data: for example Grey
 * enemies start at 30 hp and the player at 100 armour. The spawn rate and the owned products are
 * changed on purpose in two tests and set back in finally blocks, so the tests that follow see the
 * normal values.
 */
using System.Linq;
using EVROVIA;
using UnityEngine;
using Xunit;

/// <summary>One test for each job, through the start's scenes and player loop.</summary>
public class JobTests : Play
{
    /// <summary>
    /// A property, not a cached field, so every use looks up the player's health component in
    /// whichever scene is loaded at that moment.
    /// </summary>
    static DamageManager Player { get { return GameManager.GetPlayerHp(); } }

    [Fact]
    public void Start_WakesTheServicesAndLoadsSavedSettings()
    {
        // The values are written before the menu loads, so they are in place when the start-up
        // code reads the settings.
        SecurityPlayerPrefs.SetFloat("sensitivity", 9);
        SecurityPlayerPrefs.SetInt("is_sound", 0);
        Load("Mainmenu");

        Assert.Equal(9, DataGame.sensitivity);
        Assert.False(DataGame.isSound);
        // Sound was saved as 0 (off), and the listener volume follows that setting.
        Assert.Equal(0, AudioListener.volume);
        AudioSource music = SoundManager.Instance.sources.backgroundMusic;
        Assert.True(music.isPlaying);
        Assert.Equal(SoundManager.Instance.commonClips.musicMenu, music.clip);
        Assert.NotNull(AdManager.Instance);
        Assert.Contains("FB: app activated", logs);
        Assert.True(UM_InAppPurchaseManager.Client.IsConnected);
    }

    [Fact]
    public void MenuTouch_OpensTheTouchGame()
    {
        Load("Mainmenu");
        Find<MenuUI>().OnClickTouch();
        Run(0.1f);

        Assert.Equal("DemoTouch", Host.activeScene);
        Assert.Equal(ModeControl.Mode.Touch, ModeControl.currentMode);
        Assert.Contains("FB event: Non VR Launch 1", logs);
    }

    [Fact]
    public void MenuVR_ShowsAnInterstitialThenOpensTheVRGame()
    {
        Load("Mainmenu");
        Find<MenuUI>().OnClickVR();
        Run(0.1f);

        Assert.Contains("AdMob: interstitial interstitial-android shown", logs);
        Assert.Contains("FB event: FullScreen Ads (Admob) 1", logs);
        Assert.Equal("DemoVRAR", Host.activeScene);
        Assert.Equal(ModeControl.Mode.VR, ModeControl.currentMode);
    }

    [Fact]
    public void MenuSkip_ShowsAVideoThenStartsAtTheBestWaveWithTheSkipHp()
    {
        Load("Mainmenu");
        // The record is set after the menu has loaded, so it is in place when the skip button
        // reads it.
        DataGame.highestWave = 6;
        Find<MenuUI>().OnClickSkipWave();
        Run(2.2f);

        Assert.Contains("Unity Ads: video rewardedVideo shown", logs);
        Assert.Equal("DemoTouch", Host.activeScene);
        Assert.Equal(6, Find<WaveManager>().WaveNum);
        // The skip start gives 200 armour, against the normal 100 checked in the AI test, and the
        // skip flag is cleared once it has been used.
        Assert.Equal(200, Player.Hp);
        Assert.False(DataGame.isSkipWave);
    }

    [Fact]
    public void RemoveAds_IsRefusedUnlessTheProductIsOwned()
    {
        Load("Mainmenu");
        UMController store = Find<UMController>();
        store.BuyPro();
        store.RestorePurchase();
        Assert.False(DataGame.isNoAds);
        // The store refuses both the purchase and the restore while the product is not owned.
        Assert.Contains("Billing: purchase of remove_ads refused", logs);

        UM_InAppPurchaseManager.Client.owned.Add("remove_ads");
        try
        {
            store.RestorePurchase();
            Assert.True(DataGame.isNoAds);
            // The flag is cleared between the two calls, so BuyPro has to set it again by itself.
            DataGame.isNoAds = false;
            store.BuyPro();
            Assert.True(DataGame.isNoAds);
        }
        finally
        {
            // Done in finally so that a failing assertion still leaves no owned product for later
            // tests.
            UM_InAppPurchaseManager.Client.owned.Clear();
        }
        // Emptied first, so the check below looks only at lines logged after remove_ads took
        // effect.
        logs.Clear();
        Find<MenuUI>().OnClickVR();
        Run(0.1f);
        Assert.DoesNotContain(logs, l => l.StartsWith("AdMob"));
        Assert.Equal("DemoVRAR", Host.activeScene);
    }

    [Theory]
    [InlineData(ModeControl.Mode.Touch)]
    [InlineData(ModeControl.Mode.JoyStick)]
    [InlineData(ModeControl.Mode.VR)]
    [InlineData(ModeControl.Mode.AR)]
    public void GameStart_AppliesTheModeAndStartsTheFirstWaveAfterTwoSeconds(ModeControl.Mode mode)
    {
        // Sets the mode the DemoTouch scene loads in, so each theory case runs the same scene
        // under a different control mode.
        Scenes.modes["DemoTouch"] = mode;
        Load("DemoTouch", 1.9f);

        Assert.Equal(mode, ModeControl.currentMode);
        Assert.Equal(mode == ModeControl.Mode.Touch, GameManager._instance.isSwipeControl);
        Assert.Equal(mode != ModeControl.Mode.Touch, Named("Joystick").activeSelf);
        if (mode == ModeControl.Mode.VR || mode == ModeControl.Mode.AR)
            Assert.Equal(mode == ModeControl.Mode.VR, GvrViewer.Instance.VRModeEnabled);
        Assert.Equal(mode == ModeControl.Mode.Touch || mode == ModeControl.Mode.VR, Visible("Tutorial1"));
        Assert.Equal(SoundManager.Instance.commonClips.musicInGame, SoundManager.Instance.sources.backgroundMusic.clip);
        // With 1.9 s run through Load the wave is still 0; 0.2 s more makes it 1, which brackets
        // the two-second start.
        Assert.Equal(0, Find<WaveManager>().WaveNum);
        Run(0.2f);
        Assert.Equal(1, Find<WaveManager>().WaveNum);
        Assert.Equal("1", TextOf("txtWave"));
    }

    [Fact]
    public void Waves_SpawnGrowingEnemiesAndTheNextWaveFollowsOnceAllAreDead()
    {
        Load("DemoTouch");
        HoldFire();
        Run(2.5f);
        WaveManager waves = Find<WaveManager>();
        Enemy first = Assert.Single(waves.curEnemyList);
        // A new enemy starts below a tenth of full size; by 4.6 s in all, it has grown to scale 1.
        Assert.True(first.transform.localScale.x < 0.1f);
        // Enemies spawn 40 units ahead, at a random x between -10 and 10.
        Assert.Equal(40, first.transform.position.z);
        Assert.InRange(first.transform.position.x, -10, 10);
        Run(2.1f);
        Assert.Equal(5, waves.curEnemyList.Count);
        Assert.Equal(5, waves.NumEnemyInWaveMax);
        Assert.All(waves.curEnemyList, e => Assert.Equal(MonsterType.Grey, e.type));
        Assert.Equal(1f, first.transform.localScale.x);

        foreach (Enemy enemy in waves.curEnemyList.ToArray())
            Hit(enemy, 1000);
        Assert.Equal(2, waves.WaveNum);
        Assert.Equal("2", TextOf("txtWave"));
        Assert.Equal("Wave 2", TextOf("txtMsg"));
    }

    [Fact]
    public void Pickups_DropFromWaveTwoAndGoBackToThePoolWhenShot()
    {
        SpawnData spawn = Scenes.Data().spawnData;
        // Every kill then drops an item; the first wave is still checked to drop none, since drops
        // start with wave two.
        spawn.ItemSpawnRate = 1;
        try
        {
            Load("DemoTouch");
            HoldFire();
            Run(5);
            Assert.Null(Find<Item>());
            foreach (Enemy enemy in Find<WaveManager>().curEnemyList.ToArray())
                Hit(enemy, 1000);
            Run(3);
        }
        finally
        {
            // Put back in finally because the spawn data is shared with the tests that follow.
            spawn.ItemSpawnRate = 0.2f;
        }
        Item item = Find<Item>();
        Assert.NotNull(item);
        Hit(item, 10);
        Assert.False(item.gameObject.activeSelf);
    }

    [Fact]
    public void EnemyAI_ChasesThePlayerAndStrikesOncePerCooldown()
    {
        Load("DemoTouch");
        // The enemy is placed 10 units ahead, so after 0.5 s it has closed in to under 8.
        Enemy enemy = SpawnEnemy(MonsterType.Grey, new Vector3(0, 3.5f, 10));
        // An Animator is attached by hand so the test can read the attack parameter the AI sets.
        Animator anim = enemy.AnimationModel = enemy.gameObject.AddComponent<Animator>();
        HoldFire();
        Run(0.5f);
        Assert.True(enemy.transform.position.z < 8);
        Assert.Equal(100, Player.Hp);
        Run(0.6f);
        // The first strike comes between 0.5 s and 1.1 s and takes 5 armour; 100 - 5 = 95.
        Assert.Equal(95, Player.Hp);
        // The attack trigger fires once while the enemy stays in reach.
        anim.SetBool("Attack", false);
        Run(0.1f);
        // Set back to false while the enemy stays in reach, the bool stays false, so the trigger
        // is not set again on every frame.
        Assert.False(anim.GetBool("Attack"));
        // A strike pushes the player's body back, giving it a negative z velocity.
        Assert.True(Player.GetComponent<Rigidbody>().velocity.z < 0);
        Run(1);
        Assert.Equal(90, Player.Hp);
        Player.Hp = 5;
        Run(1);
        Assert.Equal(0, Player.Hp);
        Run(1);
        // From 5 armour one strike brings it to 0, and a further second keeps it at 0 rather than
        // going below.
        Assert.Equal(0, Player.Hp);
    }

    [Fact]
    public void Shooting_FiresAtWhatIsOnTheCrosshairAndSpreadsTheAimParts()
    {
        Load("DemoTouch");
        Enemy enemy = SpawnEnemy(MonsterType.Brute, new Vector3(0, 3.5f, 30));
        GunAimSmallPart part = Find<GunAimSmallPart>();
        Vector3 rest = part.transform.localPosition;
        Run(0.3f);

        Assert.True(enemy.Hp < GameManager.GetData(MonsterType.Brute).HP);
        Assert.NotEqual(rest, part.transform.localPosition);
        // Two different clip objects named fire show that two guns fired, not one gun twice.
        Assert.Equal(2, OneShots.Select(s => s.Key).Where(c => c.name == "fire").Distinct().Count());
    }

    [Fact]
    public void Shooting_KeepsFiringForOneSecondAfterTheTargetIsGone()
    {
        Load("DemoTouch");
        int shots = 0;
        foreach (HWRWeaponSystem.WeaponLauncher gun in Find<GunController>().Guns)
            GameObjMsgUtils.ListenMsg(gun.gameObject.GetInstanceID(), "OnShoot", value => shots++);
        Enemy enemy = SpawnEnemy(MonsterType.Brute, new Vector3(0, 3.5f, 30));
        Run(0.2f);
        // The target is moved off the crosshair at 0.2 s; shots are still counted between 0.9 s
        // and 1.0 s and none after 1.4 s, so firing stops about a second after the target left.
        enemy.transform.position = new Vector3(100, 3.5f, 0);
        Run(0.7f);
        int before = shots;
        Run(0.1f);
        Assert.True(shots > before);
        Run(0.4f);
        before = shots;
        Run(0.5f);
        Assert.Equal(before, shots);
    }

    [Fact]
    public void EnemyDeath_LeavesTheWaveScoresAndReturnsToItsPool()
    {
        Load("DemoTouch", 2.1f);
        HoldFire();
        Enemy enemy = SpawnEnemy(MonsterType.Grey, new Vector3(0, 3.5f, 30));
        Hit(enemy, 10);
        // A Grey enemy starts at 30 hp, so 10 damage leaves 20 and the next 20 kills it.
        Assert.Equal(20, enemy.Hp);
        Hit(enemy, 20);

        Assert.True(enemy.isDead);
        Assert.False(enemy.gameObject.activeSelf);
        Assert.DoesNotContain(enemy, Find<WaveManager>().curEnemyList);
        Assert.Equal("SCORE 1", TextOf("txtScore"));
        // One kill fills 0.01 of the rage bar, so a full bar takes 100 kills, as in the rage test.
        Assert.Equal(0.01f, Named("RageBar").GetComponent<UnityEngine.UI.Image>().fillAmount, 3);
        Assert.Contains(OneShots, s => s.Key.name.StartsWith("dead"));

        Enemy again = SpawnEnemy(MonsterType.Grey, new Vector3(0, 3.5f, 30));
        // The next spawn reuses the same pooled object, and its hp is reset: 10 damage again
        // leaves 20.
        Assert.Same(enemy, again);
        Hit(again, 10);
        Assert.Equal(20, again.Hp);
    }

    [Fact]
    public void Rage_AfterAHundredKillsLastsFiveSeconds()
    {
        Load("DemoTouch");
        for (int i = 0; i < 99; i++)
            GameManager.gunPlayer.IncreaseRage();
        Assert.False(GameManager.gunPlayer.isRageMode);
        GameManager.gunPlayer.IncreaseRage();
        // The 100th kill turns on rage mode; the short run lets the bar and border show it.
        Run(0.1f);

        Assert.True(GameManager.gunPlayer.isRageMode);
        Assert.True(Visible("RageBorder"));
        Assert.Equal(new Color(1, 0, 0), Named("RageBar").GetComponent<UnityEngine.UI.Image>().color);
        // After 5 s of rage the mode ends and the bar goes back to white.
        Run(5);
        Assert.False(GameManager.gunPlayer.isRageMode);
        Assert.Equal(Color.white, Named("RageBar").GetComponent<UnityEngine.UI.Image>().color);
    }

    [Fact]
    public void PlayerHit_LowersTheArmorAndFlashesBlood()
    {
        Load("DemoTouch");
        Hit(Player, 7);
        Run(0.05f);

        // 100 - 7 = 93, shown both in the armour text and in an immediate-mode label.
        Assert.Equal("93", TextOf("txtArmor"));
        Assert.Contains("ARMOR 93", Host.labels);
        Assert.True(Visible("BloodBorder"));
    }

    [Fact]
    public void GameOverTouch_FadesToTheEndScene()
    {
        Load("DemoTouch");
        HoldFire();
        Player.Hp = 0;
        Run(0.1f);

        Assert.True(Named("Fade").activeSelf);
        // The game-over event is logged for wave 1 in the normal mode.
        Assert.Contains(logs, l => l.StartsWith("FB event: GOWave 1 {Wave=1") && l.Contains("Mode=Normal"));
        Run(4);
        Assert.Equal("End", Host.activeScene);
        Assert.Equal(SoundManager.Instance.commonClips.musicMenu, SoundManager.Instance.sources.backgroundMusic.clip);
    }

    [Fact]
    public void GameOverVR_CountsDownAndRestartsAtTheWaveReached()
    {
        DataGame.survivedWave = 3;
        DataGame.isSkipWave = true;
        // The survived wave and the skip flag are set before the scene loads, so the VR restart
        // can resume from wave 3.
        Load("DemoVRAR", 2.2f);
        HoldFire();
        Player.Hp = 0;
        Run(0.1f);

        Assert.Equal("Wave survived: 3", TextOf("survivedWaveVR"));
        Assert.True(Named("AutoCountVR").activeSelf);
        Run(1);
        // One second into the countdown the text shows 4 seconds left.
        Assert.Equal("Game will auto start at 4 ...", TextOf("autoTxt"));
        GameManager before = GameManager._instance;
        Run(4.2f);
        // A new GameManager shows that the scene was loaded again rather than reset in place.
        Assert.NotEqual(before, GameManager._instance);
        Assert.Equal("DemoVRAR", Host.activeScene);
        Run(2.2f);
        Assert.Equal(3, Find<WaveManager>().WaveNum);
    }

    [Fact]
    public void EndScreen_OffersTryAgainSkipNoSkipAndMainMenu()
    {
        Load("End");
        Find<FinalScoreMenu>().OnClickTryAgain();
        Run(0.05f);
        Assert.Equal("DemoTouch", Host.activeScene);

        DataGame.highestWave = 4;
        // Loading End again after setting the record makes the screen show wave 4 and offer the
        // skip panel on Try Again.
        Load("End");
        Assert.Equal("Your record is wave 4", TextOf("txtRecord"));
        Find<FinalScoreMenu>().OnClickTryAgain();
        Assert.True(Named("SkipPanel").activeSelf);
        Assert.False(Named("MainPanel").activeSelf);
        Find<FinalScoreMenu>().OnClickSkip();
        Run(2.2f);
        Assert.Contains("Unity Ads: video rewardedVideo shown", logs);
        Assert.Equal(4, Find<WaveManager>().WaveNum);

        Load("End");
        Find<FinalScoreMenu>().OnClickNonSkip();
        Run(2.2f);
        // Choosing not to skip starts again from wave 1.
        Assert.Equal(1, Find<WaveManager>().WaveNum);

        Load("End");
        Find<FinalScoreMenu>().OnClickMainMenu();
        Run(0.05f);
        Assert.Equal("Mainmenu", Host.activeScene);
    }

    [Fact]
    public void Pause_TogglesOnBackAndQuitsThroughAnAdToTheMenu()
    {
        Load("DemoTouch");
        GameUI ui = Find<GameUI>();
        Host.PressKey(KeyCode.Escape);
        Run(0.02f);
        // Escape pauses by setting the time scale to 0; the host's pause and resume that follow
        // leave the pause menu open.
        Assert.Equal(0, Time.timeScale);
        Assert.True(Named("PauseMenu").activeSelf);
        Host.Pause(true);
        Host.Pause(false);
        Assert.True(Named("PauseMenu").activeSelf);

        ui.OnSenSliderValueChange(12);
        Host.PressKey(KeyCode.Escape);
        Run(0.02f);
        Assert.Equal(1, Time.timeScale);
        Transform rig = Find<GunController>().transform;
        Host.SetAxis("Mouse X", 1);
        Run(0.5f);
        Host.SetAxis("Mouse X", 0);
        // Sensitivity 12 with Mouse X at 1 turns 60 degrees in 0.5 s, the same 10 degrees per
        // second per sensitivity unit as in the looking test.
        Assert.Equal(60, rig.eulerAngles.y, 0);

        Host.PressKey(KeyCode.Escape);
        Run(0.02f);
        ui.ShowQuitConfirm(true);
        Assert.True(Named("QuitConfirmPanel").activeSelf);
        Assert.False(Named("PausePanel").activeSelf);
        ui.Resume();
        Assert.Equal(1, Time.timeScale);
        Assert.False(Named("PauseMenu").activeSelf);

        ui.ShowMessage("Hello", 1);
        Assert.Equal("Hello", TextOf("txtMsg"));
        Run(1.1f);
        // A message shown for 1 s is cleared to an empty string once 1.1 s have passed.
        Assert.Equal("", TextOf("txtMsg"));

        ui.Quit();
        Run(0.05f);
        Assert.Equal("Mainmenu", Host.activeScene);
    }

    [Fact]
    public void Settings_AreSavedOnPauseAndLoadedAtTheNextStart()
    {
        Load("DemoTouch");
        GameUI ui = Find<GameUI>();
        ui.SwitchSoundClick();
        ui.OnSenSliderValueChange(10);
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(0, SoundManager.Instance.sources.sfxSimple.volume);
        // The application pause is what writes the settings to the prefs file here.
        Host.Pause(true);

        DataGame.isSound = true;
        DataGame.sensitivity = 6;
        DataGame.isLoaded = false;
        // Overwriting the values in memory, clearing the loaded flag and dropping the cached prefs
        // make the next load read only from the file, as a new run would.
        PlayerPrefs.Reload();
        Load("Mainmenu");
        Assert.False(DataGame.isSound);
        Assert.Equal(10, DataGame.sensitivity);
    }

    [Fact]
    public void Looking_TurnsTheViewBySwipeScaledBySensitivity()
    {
        Load("DemoTouch");
        Transform rig = Find<GunController>().transform;
        Host.SetAxis("Mouse X", 1);
        Run(1);
        // At the default sensitivity, Mouse X at 1 turns 60 degrees a second; doubling it to 12
        // adds 120 in the next second, reaching 180.
        Assert.Equal(60, rig.eulerAngles.y, 0);
        Find<GameUI>().gunSen.SetSensivity(12);
        Run(1);
        Assert.Equal(180, rig.eulerAngles.y, 0);
    }

    [Fact]
    public void Looking_TurnsTheViewByTheJoystickInJoyStickMode()
    {
        Scenes.modes["DemoTouch"] = ModeControl.Mode.JoyStick;
        Load("DemoTouch");
        // A press held at (300, 150) on the virtual joystick turns the view 30 degrees in 0.5 s.
        Find<VirtualJoystick>().OnPointerDown(new UnityEngine.EventSystems.PointerEventData { position = new Vector2(300, 150) });
        Run(0.5f);
        Assert.Equal(30, Find<GunController>().transform.eulerAngles.y, 0);
    }

    [Fact]
    public void Sound_InGameMusicFadesInAndClicksPlay()
    {
        Load("DemoTouch");
        AudioSource music = SoundManager.Instance.sources.backgroundMusic;
        // The in-game music starts near silent and fades up to 0.5 within about 5 seconds.
        Assert.InRange(music.volume, 0.001f, 0.05f);
        Run(5.1f);
        Assert.Equal(0.5f, music.volume);

        SoundManager.Instance.SetSfxVolume(0.5f);
        Find<GameUI>().PauseGame();
        Assert.Equal(SoundManager.Instance.commonClips.uiClick, OneShots.Last().Key);
        // The click plays at volume scale 1 even after the SFX volume has been set to 0.5.
        Assert.Equal(1, OneShots.Last().Value);
    }

    [Fact]
    public void Radar_ShowsEnemiesInRangeTurnedWithThePlayer()
    {
        Load("DemoTouch");
        Enemy enemy = SpawnEnemy(MonsterType.Grey, new Vector3(15, 3.5f, 30));
        HoldFire();
        Run(0.02f);
        RectTransform blip = Named("RadarBlip(Clone)").GetComponent<RectTransform>();
        Assert.True(blip.GetComponent<UnityEngine.UI.RawImage>().enabled);
        Vector3 pos = enemy.transform.position;
        // The radar maps 60 world units to 100 UI units: an enemy at x 15 appears at 15 / 60 * 100
        // = 25.
        Assert.Equal(pos.x / 60 * 100, blip.anchoredPosition.x, 1);
        Assert.Equal(pos.z / 60 * 100, blip.anchoredPosition.y, 1);

        Host.SetAxis("Mouse X", 1);
        enemy.transform.position = new Vector3(0, 3.5f, 100);
        Run(1);
        // At 100 units away the enemy is out of radar range, so its blip is hidden.
        Assert.False(blip.GetComponent<UnityEngine.UI.RawImage>().enabled);
        // The radar view's z rotation follows the player's y turn, here over 50 degrees after a
        // second of swiping.
        Assert.Equal(Find<GunController>().transform.eulerAngles.y, Named("RadarView").transform.eulerAngles.z, 0);
        Assert.True(Named("RadarView").transform.eulerAngles.z > 50);
    }

    [Fact]
    public void BorderFlashes_FollowPriorityAndFadeOut()
    {
        Load("DemoTouch");
        ScreenBorderFX.instance.ShowRageFx(1);
        ScreenBorderFX.instance.ShowBloodFx(1);
        Assert.True(Visible("RageBorder"));
        // Blood does not replace a rage border that is showing, but heal does.
        Assert.False(Visible("BloodBorder"));
        ScreenBorderFX.instance.ShowHealFx(1);
        Assert.False(Visible("RageBorder"));
        Assert.True(Visible("HealBorder"));
        Run(0.5f);
        // Halfway through a one-second heal flash its alpha is between 0.2 and 0.3; by 1.1 s it is
        // hidden.
        Assert.InRange(Named("HealBorder").GetComponent<UnityEngine.UI.RawImage>().color.a, 0.2f, 0.3f);
        Run(0.6f);
        Assert.False(Visible("HealBorder"));
        ScreenBorderFX.instance.ShowBloodFx(1);
        Assert.True(Visible("BloodBorder"));
    }

    [Fact]
    public void Tutorial_ShowsOnTheFirstPlayOfAModeOnly()
    {
        Load("DemoTouch", 1.1f);
        Assert.True(Visible("Tutorial1"));
        Run(4);
        Assert.False(Visible("Tutorial1"));
        Assert.True(Visible("Tutorial2"));
        Run(3);
        Assert.False(DataGame.isFirstTimeNormal);
        // Only the flag of the mode that was played is cleared; the VR first-time flag stays set.
        Assert.True(DataGame.isFirstTimeVR);

        Load("DemoTouch", 1.5f);
        Assert.False(Visible("Tutorial1"));
    }

    [Fact]
    public void Ads_NoAdsBypassesEveryAdAndStillRoutes()
    {
        Load("End");
        DataGame.highestWave = 3;
        DataGame.isNoAds = true;
        Find<FinalScoreMenu>().OnClickSkip();
        Run(0.05f);
        Assert.Equal("DemoTouch", Host.activeScene);

        Find<GameUI>().Quit();
        Run(0.05f);
        Assert.Equal("Mainmenu", Host.activeScene);
        Find<MenuUI>().OnClickSkipWave();
        Run(0.05f);
        Assert.Equal("DemoTouch", Host.activeScene);
        // No AdMob line, no Unity Ads video line and no logged ad event appear while no-ads is on.
        Assert.DoesNotContain(logs, l => l.StartsWith("AdMob") || l.StartsWith("Unity Ads:") || l.Contains("Ads ("));
    }

    [Fact]
    public void SaveLoadClear_GoThroughThePrefsFile()
    {
        DataGame.sensitivity = 3;
        DataGame.highestWave = 9;
        DataGame.isFirstTimeVR = false;
        DataGame.SaveData();
        DataGame.ClearData();
        // Clearing the data resets sensitivity to its default of 6.
        Assert.Equal(6, DataGame.sensitivity);

        DataGame.sensitivity = 3;
        DataGame.SaveData();
        DataGame.sensitivity = 5;
        DataGame.isLoaded = false;
        PlayerPrefs.Reload();
        DataGame.LoadData();
        Assert.Equal(3, DataGame.sensitivity);
        // The highest wave loads as 1 rather than 9, so clearing also reset the saved record.
        Assert.Equal(1, DataGame.highestWave);
        DataGame.sensitivity = 5;
        DataGame.LoadData();
        // A second LoadData leaves sensitivity at 5, because data is only read again after
        // isLoaded is cleared.
        Assert.Equal(5, DataGame.sensitivity);
    }
}
