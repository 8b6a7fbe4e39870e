/*
 * Checks game rules through their visible results. Pure helpers, and private WaveManager methods
 * reached by reflection on bare components, are called directly. The other tests load a scene,
 * step it with Run, and read the player's Hp, enemy state, UI text, captured logs or recorded
 * one-shot sounds. HoldFire disables the gun wherever only the test's own hits should damage
 * enemies.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using EVROVIA;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests : Play
{
    const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

    /// <summary>
    /// A name matching no private instance method leaves GetMethod null, so the test fails with a
    /// NullReferenceException instead of an assertion.
    /// </summary>
    static object Call(object target, string method, params object[] args)
    {
        return target.GetType().GetMethod(method, Private).Invoke(target, args);
    }

    static T Field<T>(object target, string field)
    {
        return (T)target.GetType().GetField(field, Private).GetValue(target);
    }

    /// <summary>
    /// A throwaway WaveManager answers through its private GetWaveData, so no scene is loaded.
    /// </summary>
    static WaveData WaveData(int wave)
    {
        return (WaveData)Call(new GameObject().AddComponent<WaveManager>(), "GetWaveData", wave);
    }

    /// <summary>
    /// Columns are wave, monster count, brute count, number of random types and divider cap; the
    /// cap reads -1 in the rows for waves 50, 55 and 56.
    /// </summary>
    [Theory]
    [InlineData(1, 5, 0, 1, 1)]
    [InlineData(5, 10, 0, 3, 1)]
    [InlineData(10, 12, 1, 2, 1)]
    [InlineData(25, 18, 0, 4, 2)]
    [InlineData(30, 20, 2, 4, 3)]
    [InlineData(50, 20, 3, 4, -1)]
    [InlineData(55, 20, 1, 4, -1)]
    [InlineData(56, 15, 0, 4, -1)]
    public void Waves_SizeBrutesTypesAndDividerCap(int wave, int number, int brutes, int types, int maxDividers)
    {
        WaveData data = WaveData(wave);
        Assert.Equal(number, data.number);
        Assert.Equal(brutes, data.bruteNumber);
        Assert.Equal(types, data.random.Length);
        Assert.Equal(maxDividers, data.maxDividers);
    }

    [Fact]
    public void Waves_LastSlotsAreBrutesThenEachTypeNotYetSeen()
    {
        WaveManager waves = new GameObject().AddComponent<WaveManager>();
        WaveData data = WaveData(10);
        // GetTypeToSpawn takes no wave, so the wave-10 data (12 monsters, one brute) goes into its
        // private field.
        typeof(WaveManager).GetField("curWaveData", Private).SetValue(waves, data);
        // The live dictionary is returned, so writes to spawned change what the next call sees.
        Dictionary<MonsterType, int> spawned = Field<Dictionary<MonsterType, int>>(waves, "countTypeSpawned");
        FieldInfo count = typeof(WaveManager).GetField("curWaveSpawnedCount", Private);

        // Index 11 is the last of the 12 slots, and the single brute takes it.
        count.SetValue(waves, 11);
        Assert.Equal(MonsterType.Brute, Call(waves, "GetTypeToSpawn"));
        // Nine spawned, all Grey: Spider has not appeared yet, so it takes slot 9.
        count.SetValue(waves, 9);
        spawned[MonsterType.Grey] = 9;
        Assert.Equal(MonsterType.Spider, Call(waves, "GetTypeToSpawn"));
        count.SetValue(waves, 0);
        spawned.Clear();
        // With nothing spawned, the type comes from data.random; Cast boxes its values to compare
        // with Call's boxed result.
        Assert.Contains(Call(waves, "GetTypeToSpawn"), data.random.Cast<object>());
    }

    [Fact]
    public void Waves_AWaveClearedDuringItsBurstStartsTheNextOnce()
    {
        DataGame.survivedWave = 4;
        DataGame.isSkipWave = true;
        Load("DemoTouch");
        HoldFire();
        Run(2.5f);
        WaveManager waves = Find<WaveManager>();
        // Ends only because a killing hit takes the enemy out of curEnemyList at once; otherwise
        // it would spin on the same entry.
        while (waves.curEnemyList.Count > 0)
            Hit(waves.curEnemyList[0], 1000);
        Run(3);

        // 5, not 6: the count advances once for the cleared wave.
        Assert.Equal(5, waves.WaveNum);
    }

    [Fact]
    public void EliteCaps_EachCapHoldsItsOwnTypeAndAThirdHoldsBoth()
    {
        WaveManager waves = new GameObject().AddComponent<WaveManager>();
        // Caps of one divider and one red in a 12-monster wave.
        WaveData data = new WaveData { number = 12, maxDividers = 1, maxReds = 1 };
        typeof(WaveManager).GetField("curWaveData", Private).SetValue(waves, data);
        Dictionary<MonsterType, int> spawned = Field<Dictionary<MonsterType, int>>(waves, "countTypeSpawned");

        spawned[MonsterType.Divider] = 1;
        Assert.True((bool)Call(waves, "IsEliteSpawnEnough", MonsterType.Divider));
        Assert.False((bool)Call(waves, "IsEliteSpawnEnough", MonsterType.Red));
        Assert.False((bool)Call(waves, "IsEliteSpawnEnough", MonsterType.Grey));
        spawned.Clear();
        spawned[MonsterType.Red] = 1;
        Assert.True((bool)Call(waves, "IsEliteSpawnEnough", MonsterType.Red));
        Assert.False((bool)Call(waves, "IsEliteSpawnEnough", MonsterType.Divider));

        // Red's count of 1 is still in the dictionary, so in this 6-monster wave one red and one
        // divider have spawned when Red is checked against a cap of 0.
        data.number = 6;
        data.maxReds = 0;
        spawned[MonsterType.Divider] = 1;
        Assert.True((bool)Call(waves, "IsEliteSpawnEnough", MonsterType.Red));
    }

    [Fact]
    public void Utils_RangeCompareAndNumberFormats()
    {
        // 400 draws each: int Range excludes its upper bound (2 to 5), RangeInclusive keeps it (1
        // to 3), float Range stays within 2 to 6.
        for (int i = 0; i < 400; i++)
        {
            Assert.InRange(EvroviaUtils.Range(2, 6), 2, 5);
            Assert.InRange(EvroviaUtils.RangeInclusive(1, 3), 1, 3);
            Assert.InRange(EvroviaUtils.Range(2f, 6f), 2f, 6f);
        }
        // A reversed int range returns its first argument.
        Assert.Equal(5, EvroviaUtils.Range(5, 2));
        Assert.Equal(4f, EvroviaUtils.Range(4f, 4f));
        // One pass over the whole draw table: both values about as likely.
        Assert.InRange(Enumerable.Range(0, 348).Count(i => EvroviaUtils.Range(0, 2) == 0), 160, 188);

        // The tolerance is static: 1.05 is within 0.1 of 1 and compares equal, 1.2 is above and
        // 0.8 below. It is set back to 0 because Play does not reset it.
        EvroviaUtils.compareRange = 0.1f;
        Assert.Equal(0, EvroviaUtils.CompareFloat(1.05f, 1f));
        Assert.Equal(1, EvroviaUtils.CompareFloat(1.2f, 1f));
        Assert.Equal(-1, EvroviaUtils.CompareFloat(0.8f, 1f));
        EvroviaUtils.compareRange = 0;

        // Number00 keeps the last two digits, padded and signed: 123 gives "23", 7 gives "07", -5
        // gives "-05". Number0 keeps one digit, so 14 gives "4".
        Assert.Equal("23", StringFormatUtils.Number00(123));
        Assert.Equal("07", StringFormatUtils.Number00(7));
        Assert.Equal("-05", StringFormatUtils.Number00(-5));
        Assert.Equal("4", StringFormatUtils.Number0(14));
    }

    [Fact]
    public void Messages_GoToTheirObjectAndNameUntilCleared()
    {
        List<object> got = new List<object>();
        // Each delivery adds another listener. The one added during message 3 hears 4 but not 3,
        // so listeners added while sending wait for the next send.
        GameObjMsgUtils.ListenMsg(-7, "Hit", v =>
        {
            got.Add(v);
            GameObjMsgUtils.ListenMsg(-7, "Hit", w => got.Add("late"));
        });
        // Neither a different message name nor a different object id reaches the listener.
        GameObjMsgUtils.SendMsg(-7, "Other", 1);
        GameObjMsgUtils.SendMsg(-8, "Hit", 2);
        GameObjMsgUtils.SendMsg(-7, "Hit", 3);
        Assert.Equal(new object[] { 3 }, got);
        GameObjMsgUtils.SendMsg(-7, "Hit", 4);
        Assert.Equal(new object[] { 3, 4, "late" }, got);
        // ClearObj drops every listener on -7, the late ones included, so message 5 adds nothing.
        GameObjMsgUtils.ClearObj(-7);
        GameObjMsgUtils.SendMsg(-7, "Hit", 5);
        Assert.Equal(3, got.Count);
    }

    [Fact]
    public void UpdateWave_RaisesTheRecordOnly()
    {
        // survivedWave follows the last call (3) while highestWave keeps the larger 5.
        DataGame.UpdateWave(5);
        DataGame.UpdateWave(3);
        Assert.Equal(3, DataGame.survivedWave);
        Assert.Equal(5, DataGame.highestWave);
    }

    /// <summary>
    /// Touch is reported as Normal and the AR row's tail carries Time=0 with no Mode. Ranges run
    /// 1-10 and 11-20, and wave 71 falls in an open range.
    /// </summary>
    [Theory]
    [InlineData(10, ModeControl.Mode.Touch, "Mode=Normal, WaveRange=1-10")]
    [InlineData(11, ModeControl.Mode.VR, "Mode=VR, WaveRange=11-20")]
    [InlineData(71, ModeControl.Mode.AR, "Time=0, WaveRange=71-inf")]
    public void GOWave_RecordsTheWaveRangeAndMode(int wave, ModeControl.Mode mode, string end)
    {
        Load("Mainmenu");
        FacebookControl.Instance.ResetTimeCount();
        FacebookControl.Instance.GOWave(wave, mode);
        // The event is read from the last captured log line, so GOWave must be the last thing to
        // log.
        Assert.StartsWith("FB event: GOWave 1 {Wave=" + wave + ", Time=", logs.Last());
        Assert.EndsWith(end + "}", logs.Last());
    }

    [Fact]
    public void Games_EachCountsItsTimeFromZeroAndLeavingDropsAnUnplayedSkip()
    {
        Load("Mainmenu");
        // timePlay is a private double; 100 is planted so that a later Time=0 proves the new game
        // counts from zero.
        typeof(FacebookControl).GetField("timePlay", Private).SetValue(FacebookControl.Instance, 100.0);
        DataGame.highestWave = 7;
        // The skip is chosen with a record of 7, but the game is quit before it plays, and the
        // next Touch game starts at wave 1.
        Find<MenuUI>().OnClickSkipWave();
        Run(1);
        Find<GameUI>().Quit();
        Run(0.05f);
        Find<MenuUI>().OnClickTouch();
        Run(2.6f);

        Assert.Equal(1, Find<WaveManager>().WaveNum);
        Assert.Equal("100", TextOf("txtArmor"));
        GameManager.GetPlayerHp().Hp = 0;
        Run(0.1f);
        Assert.Contains(logs, l => l.StartsWith("FB event: GOWave 1 {Wave=1, Time=0"));
    }

    static void PlayFire(Vector3 position, int times)
    {
        for (int i = 0; i < times; i++)
            SoundManager.Instance.PlaySfxBulletFire(SoundManager.Instance.commonClips.bomb, position);
    }

    [Fact]
    public void Sfx_InstanceLimitsInAndOutOfViewFreeAfterTheClip()
    {
        Load("DemoTouch");
        // Seven plays ahead at z=20 record five one-shots; three at x=100 add only two.
        PlayFire(new Vector3(0, 0, 20), 7);
        Assert.Equal(5, OneShots.Count);
        PlayFire(new Vector3(100, 0, 0), 3);
        Assert.Equal(7, OneShots.Count);
        // Two divider-split hits at one spot add a single one-shot.
        SoundManager.Instance.PlaySfxBulletHit(SoundManager.Instance.commonClips.dividerSplit, new Vector3(0, 0, 20));
        SoundManager.Instance.PlaySfxBulletHit(SoundManager.Instance.commonClips.dividerSplit, new Vector3(0, 0, 20));
        Assert.Equal(8, OneShots.Count);
        // After 1.1 s the earlier clips have ended, so one more fire is recorded.
        Run(1.1f);
        PlayFire(new Vector3(0, 0, 20), 1);
        Assert.Equal(9, OneShots.Count);
    }

    [Fact]
    public void Sfx_VolumeFallsWithDistanceDownToTheFloor()
    {
        Load("DemoTouch");
        // The source applies its own volume to each one-shot.
        SoundManager.Instance.SetSfxVolume(0.5f);
        PlayFire(new Vector3(0, 0, 30), 1);
        PlayFire(new Vector3(0, 0, 150), 1);
        PlayFire(new Vector3(0, 0, 280), 1);
        PlayFire(new Vector3(280, 0, 0), 1);
        SoundManager.Instance.PlaySfxMonsterDead(null, new Vector3(0, 0, 30), 0.5f);
        // 0.9 at distance 30, 0.5 at 150, 0.3 at 280 ahead but 0.1 at 280 to the side. The 0.5
        // passed to PlaySfxMonsterDead scales the 0.9 at 30 to 0.45.
        float[] volumes = OneShots.Select(s => s.Value).ToArray();
        Assert.Equal(0.9f, volumes[0], 3);
        Assert.Equal(0.5f, volumes[1], 3);
        Assert.Equal(0.3f, volumes[2], 3);
        Assert.Equal(0.1f, volumes[3], 3);
        Assert.Equal(0.45f, volumes[4], 3);
    }

    [Fact]
    public void Rage_KillsInRageAddNothingAndRageFiresEveryStep()
    {
        Load("DemoTouch");
        GunController gun = GameManager.gunPlayer;
        int shots = 0;
        foreach (HWRWeaponSystem.WeaponLauncher launcher in gun.Guns)
            GameObjMsgUtils.ListenMsg(launcher.gameObject.GetInstanceID(), "OnShoot", value => shots++);
        Run(0.5f);
        // No launcher shoots in the first half second.
        Assert.Equal(0, shots);

        gun.GoRageMode();
        // A rage gain while already raging leaves the bar full at 1.
        gun.IncreaseRage();
        Assert.Equal(1f, gun.rageBar.fillAmount);
        Run(1);
        // One second is 60 loop steps, and 45 to 55 shots are counted across all launchers.
        Assert.InRange(shots, 45, 55);
    }

    [Theory]
    [InlineData(ItemType.Hp)]
    [InlineData(ItemType.Bomb)]
    [InlineData(ItemType.Rage)]
    public void Items_ApplyTheirData(ItemType type)
    {
        Load("DemoTouch", 2.1f);
        HoldFire();
        Enemy enemy = SpawnEnemy(MonsterType.Grey, new Vector3(0, 3.5f, 40));
        Item item = GameManager.GetItemData(type).prefab.Spawn(new Vector3(0, 2, 30), Quaternion.identity).GetComponent<Item>();
        Hit(item, 10);
        Hit(item, 10);

        Assert.False(item.gameObject.activeSelf);
        // Each row checks its own effect and that the other two did not happen: Hp 120 and the
        // heal border only for Hp, a dead Grey only for Bomb, rage only for Rage.
        Assert.Equal(type == ItemType.Hp ? 120 : 100, GameManager.GetPlayerHp().Hp);
        Assert.Equal(type == ItemType.Hp, Visible("HealBorder"));
        Assert.Equal(type == ItemType.Bomb, enemy.isDead);
        Assert.Equal(type == ItemType.Rage, GameManager.gunPlayer.isRageMode);
    }

    [Fact]
    public void RedDeath_BlastsTheEnemiesAndThePlayerWithinRangeInAChain()
    {
        Load("DemoTouch");
        HoldFire();
        Run(2.1f);
        // Reds at z 7 and 13, Greys at 20 and 30. The Grey at 20 is 13 from the first red but 7
        // from the second, so it dies only through the chain.
        Enemy red = SpawnEnemy(MonsterType.Red, new Vector3(0, 3.5f, 7));
        Enemy nextRed = SpawnEnemy(MonsterType.Red, new Vector3(0, 3.5f, 13));
        Enemy grey = SpawnEnemy(MonsterType.Grey, new Vector3(0, 3.5f, 20));
        Enemy far = SpawnEnemy(MonsterType.Grey, new Vector3(0, 3.5f, 30));
        Hit(red, 1000);

        Assert.True(nextRed.isDead);
        Assert.True(grey.isDead);
        // The far Grey keeps Hp 30, and the player drops from 100 to 80.
        Assert.Equal(30, far.Hp);
        Assert.Equal(80, GameManager.GetPlayerHp().Hp);
        Assert.Contains(OneShots, shot => shot.Key == SoundManager.Instance.commonClips.bomb);
    }

    [Fact]
    public void EnemyAI_AnAttackerThatLosesItsTargetWanders()
    {
        Load("DemoTouch");
        HoldFire();
        Enemy enemy = SpawnEnemy(MonsterType.Grey, new Vector3(0, 3.5f, 40));
        // Losing the target turns the AI to Recond, with a wander point more than 1 away and off x
        // = 0.
        enemy.Target = null;
        Run(0.1f);

        Assert.Equal(AItype.Recond, enemy.AItypes);
        Assert.True(Vector3.Distance(enemy.PositionTarget, enemy.transform.position) > 1);
        Assert.NotEqual(0f, enemy.PositionTarget.x);
    }

    [Fact]
    public void EnemyAI_ClosesInOverAHeightGapUntilItCanStrike()
    {
        Load("DemoTouch");
        HoldFire();
        // Spawned 3 above the height used elsewhere and 5.5 ahead; within 1.5 s the player's Hp
        // falls from 100 to 95.
        SpawnEnemy(MonsterType.Grey, new Vector3(0, 6.5f, 5.5f));
        Run(1.5f);

        Assert.Equal(95, GameManager.GetPlayerHp().Hp);
    }

    [Fact]
    public void Joystick_ClampsToTheUnitCircleAndAThirdOfItsSize()
    {
        // For this test only; Play's constructor sets DemoTouch back to Touch.
        Scenes.modes["DemoTouch"] = ModeControl.Mode.JoyStick;
        Load("DemoTouch");
        VirtualJoystick joystick = Find<VirtualJoystick>();
        // A press far to the right clamps the input to length 1 and the knob to x=100.
        joystick.OnPointerDown(new PointerEventData { position = new Vector2(1000, 150) });
        Assert.Equal(1, joystick.GetInputJoyStick().magnitude, 3);
        Assert.Equal(100, joystick.joyStick.rectTransform.anchoredPosition.x, 0);
        // A drag 75 right of x=150 reads as half deflection on x.
        joystick.OnDrag(new PointerEventData { position = new Vector2(150 + 75, 150) });
        Assert.Equal(new Vector3(0.5f, 0, 0), joystick.GetInputJoyStick());
        joystick.OnPointerUp(new PointerEventData());
        Assert.Equal(Vector3.zero, joystick.GetInputJoyStick());
    }

    [Fact]
    public void Recoil_UsesTheAccelerationsPassedIn()
    {
        Transform slow = new GameObject().transform, fast = new GameObject().transform;
        GunAnimation.MovePhase phaseA = GunAnimation.MovePhase.Back, phaseB = GunAnimation.MovePhase.Back;
        float speedA = 0.1f, speedB = 0.1f, moveA = 0, moveB = 0;
        // One step runs first (0.02 s rounds to one); the two bounces differ only in the seventh
        // argument, 1 against 50.
        Run(0.02f);
        GunAnimation.UpdateBounce(slow, Vector3.zero, Vector3.up, 1, 10, 1, 1, ref phaseA, ref speedA, ref moveA);
        GunAnimation.UpdateBounce(fast, Vector3.zero, Vector3.up, 1, 10, 50, 1, ref phaseB, ref speedB, ref moveB);
        Assert.True(speedB > speedA);
        Assert.True(fast.localPosition.y < slow.localPosition.y);
    }

    [Fact]
    public void AimPart_ShotDuringTheReturnKicksFromWhereItIs()
    {
        Load("DemoTouch");
        GunAimSmallPart part = Find<GunAimSmallPart>();
        Vector3 rest = part.transform.localPosition;
        part.OnSpreadOut();
        // Steps until the part is returning (Forward), then 0.5 s more, and records its distance
        // from rest. This loops forever if Forward never comes.
        while (Field<GunAnimation.MovePhase>(part, "curMovePhase") != GunAnimation.MovePhase.Forward)
            Run(0.02f);
        Run(0.5f);
        float offset = (part.transform.localPosition - rest).magnitude;
        // One step after a second spread, the part lies between that distance and 0.05 beyond it,
        // so the kick starts from where the part is and not from rest.
        part.OnSpreadOut();
        Run(0.02f);
        Assert.InRange((part.transform.localPosition - rest).magnitude, offset, offset + 0.05f);
    }

    [Fact]
    public void Twinkling_BlinksImagesAloneAndEachTimedCountStartsAgain()
    {
        RawImage image = new GameObject("Blink").AddComponent<RawImage>();
        image.color = new Color(0, 1, 0);
        Twinkling blink = image.gameObject.AddComponent<Twinkling>();
        blink.images = new[] { image };
        blink.SetTwinkle(false, 0, 0.5f);
        Run(0.02f);
        // Two passes show that StartCountTime restarts the count: the image is visible and still
        // green after 0.2 s, and disabled 0.6 s after the start.
        for (int i = 0; i < 2; i++)
        {
            blink.StartCountTime();
            Run(0.2f);
            Assert.True(image.enabled);
            Assert.Equal(1, image.color.g);
            Run(0.4f);
            Assert.False(image.enabled);
        }
    }

    [Fact]
    public void SmallComponents_DoTheirWork()
    {
        // isInstance is static and Play does not reset it, so it is cleared before the scene
        // loads.
        typeof(ShowFPS).GetField("isInstance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
        Load("DemoTouch", 1.1f);
        // 60 steps of 1/60 s per second show as 60 FPS.
        Assert.Equal("60", TextOf("txtFPS"));
        Assert.Contains(".50 CAL", Host.labels);

        GameObject pickup = Object.Instantiate(GameManager.GetItemData(ItemType.Hp).prefab);
        pickup.SetActive(true);
        Run(0.5f);
        Assert.Equal(50, pickup.transform.eulerAngles.y, 0);

        GameObject fx = new GameObject("Fx");
        // The components are added while the object is inactive, so enabling it is what starts the
        // particles.
        fx.SetActive(false);
        ParticleSystem particles = fx.AddComponent<ParticleSystem>();
        fx.AddComponent<AutoPlayParticleOnEnable>();
        fx.SetActive(true);
        Assert.True(particles.isPlaying);

        BulletMove bullet = new GameObject("Bullet").AddComponent<BulletMove>();
        bullet.direction = Vector3.forward;
        bullet.velocity = 10;
        Run(1);
        // Velocity 10 for one second puts z near 10, while y drops to between -5.5 and -4.3.
        Assert.InRange(bullet.transform.position.z, 9.5f, 10.5f);
        Assert.InRange(bullet.transform.position.y, -5.5f, -4.3f);

        GameObject log = new GameObject("Log");
        log.AddComponent<Reporter>();
        log.AddComponent<ReporterGUI>();
        Debug.Log("reported line");
        Run(0.02f);
        Assert.Contains("reported line", Host.labels);
    }

    [Fact]
    public void SavedData_TheEndScreenKeepsTheRecordAndAHandEditReadsAsItsDefault()
    {
        Load("Mainmenu");
        DataGame.highestWave = 10;
        // The End screen is loaded with a record of 10, then is_no_ads is written by hand.
        Load("End");
        PlayerPrefs.SetInt("is_no_ads", 1);

        // Memory is reset and PlayerPrefs reread, so Mainmenu must load from storage.
        DataGame.highestWave = 1;
        DataGame.isLoaded = false;
        PlayerPrefs.Reload();
        Load("Mainmenu");
        Assert.Equal(10, DataGame.highestWave);
        // The hand-written 1 reads as no no-ads, so the VR click shows an interstitial.
        Assert.False(DataGame.isNoAds);
        Find<MenuUI>().OnClickVR();
        Assert.Contains("AdMob: interstitial interstitial-android shown", logs);
    }

    [Fact]
    public void Start_RefusesAnUnknownSceneOrMode()
    {
        // Exit code 2 for an unknown scene and for a known scene with an unknown mode.
        Assert.Equal(2, Program.Main(new[] { "Foo" }));
        Assert.Equal(2, Program.Main(new[] { "DemoTouch", "Foo" }));
    }
}
