// The start's scenes: each is built in code out of the game's components, wired as its inspector
// would be. Art is a blank placeholder: silent clips and empty images.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using EVROVIA;
using Heroes.ECMExt;
using HWRWeaponSystem;
using Root;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds every scene's objects in code and records which of them Program reports as shown or
/// hidden.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Masks below are built as 1 &lt;&lt; layer: 256 for enemies, 512 for the player.
    /// </summary>
    public const int EnemyLayer = 8;
    public const int PlayerLayer = 9;

    /// <summary>Each game scene's GameManager.gameMode.</summary>
    public static readonly Dictionary<string, ModeControl.Mode> modes = new Dictionary<string, ModeControl.Mode>
    {
        { "DemoTouch", ModeControl.Mode.Touch },
        { "DemoVRAR", ModeControl.Mode.VR },
    };

    /// <summary>The panels and images of the loaded scene that a player sees shown or hidden.</summary>
    public static readonly List<UnityEngine.Object> watched = new List<UnityEngine.Object>();

    /// <summary>
    /// Loaded once and kept across scenes; its prefabs are kept through DontDestroyOnLoad.
    /// </summary>
    static EnemiesData data;

    public static void Build(string scene)
    {
        // Starts the list afresh so only the new scene's panels are observed.
        watched.Clear();
        Services();
        // Mainmenu is tested before modes, so an entry added for it is never used; an unknown name
        // throws.
        if (scene == "Mainmenu") Mainmenu();
        else if (modes.ContainsKey(scene)) Game(modes[scene]);
        else if (scene == "End") End();
        else throw new ArgumentException("no scene named " + scene);
    }

    static AudioClip Clip(string name)
    {
        // One second of a single channel at 44100 Hz, not streamed.
        return AudioClip.Create(name, 44100, 1, 44100, false);
    }

    static void Set(object target, string field, object value)
    {
        // Writes a non-public instance field declared on the target's own type.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    static GameObject Child(string name, GameObject parent, Vector3 localPosition)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        // Set after parenting, so the position is relative to the parent.
        go.transform.localPosition = localPosition;
        return go;
    }

    static T UI<T>(string name, GameObject parent = null, bool active = true) where T : Component
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent.transform);
        // Set before the component is added, so on an inactive object its Awake waits until the
        // object is activated.
        go.SetActive(active);
        return go.AddComponent<T>();
    }

    static GameObject Panel(string name, bool active, GameObject parent = null)
    {
        // Panels are RawImage objects whose active flag is what Observe watches.
        GameObject go = UI<RawImage>(name, parent, active).gameObject;
        watched.Add(go);
        return go;
    }

    static T Watched<T>(T graphic) where T : Graphic
    {
        // Records the graphic itself, so its enabled flag is what gets watched, not its object.
        watched.Add(graphic);
        return graphic;
    }

    /// <summary>The services that every scene brings; the first of each stays across scenes.</summary>
    static void Services()
    {
        GameObject sound = new GameObject("SoundManager");
        AudioSources sources = new AudioSources();
        sources.backgroundMusic = sound.AddComponent<AudioSource>();
        sources.ambient = sound.AddComponent<AudioSource>();
        sources.sfxSimple = sound.AddComponent<AudioSource>();
        SoundManager soundManager = sound.AddComponent<SoundManager>();
        soundManager.sources = sources;
        soundManager.commonClips = new AudioClips { uiClick = Clip("click"), musicMenu = Clip("menu"), musicInGame = Clip("ingame"), bomb = Clip("bomb"), dividerSplit = Clip("split") };
        soundManager.randDeadSfx = new[] { Clip("dead1"), Clip("dead2") };
        soundManager.musicWin = Clip("win");
        soundManager.musicLose = Clip("lose");
        soundManager.testAmbience = Clip("ambience");

        AdManager ads = new GameObject("AdManager").AddComponent<AdManager>();
        ads.adsConfig = new AdsConfig { AndroidInterstitialID = "interstitial-android", IosInterstitialID = "interstitial-ios" };
        new GameObject("FacebookControl").AddComponent<FacebookControl>();
        // Sets the private ProID field, which has no public setter here.
        Set(new GameObject("UMController").AddComponent<UMController>(), "ProID", "remove_ads");
    }

    static void Camera(GameObject go)
    {
        // The tag lets Camera.main find this camera.
        go.tag = "MainCamera";
        go.AddComponent<Camera>();
    }

    static void Mainmenu()
    {
        Camera(new GameObject("Main Camera"));
        new GameObject("GameManager").AddComponent<GameManager>().isInMainmenu = true;
        new GameObject("MenuUI").AddComponent<MenuUI>();
    }

    static void End()
    {
        Camera(new GameObject("Main Camera"));
        FinalScoreMenu menu = new GameObject("FinalScoreMenu").AddComponent<FinalScoreMenu>();
        // The main panel starts shown and the skip panel hidden, each holding its own text.
        menu.MainPanel = Panel("MainPanel", true);
        menu.SkipPanel = Panel("SkipPanel", false);
        menu.survivedWave = UI<Text>("txtRecord", menu.MainPanel);
        menu.highestWaveSkip = UI<Text>("txtHighestWave", menu.SkipPanel);
    }

    /// <summary>The tuning from EnemiesData.json, with a prefab for each monster and item type.</summary>
    public static EnemiesData Data()
    {
        if (data != null) return data;
        // Reads EnemiesData.json from the program's base directory.
        data = JsonUtility.FromJson<EnemiesData>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "EnemiesData.json")));
        foreach (EnemyData enemy in data.data)
        {
            // Each enemy type gets an inactive template "Monster" + type that attacks the player's
            // layer.
            GameObject prefab = Prefab("Monster" + enemy.type);
            prefab.AddComponent<CharacterMotor>();
            Enemy script = prefab.AddComponent<Enemy>();
            script.type = enemy.type;
            script.AItypes = AItype.Attacker;
            script.targetMask = 1 << PlayerLayer;
            enemy.prefab = prefab;
        }
        foreach (ItemData item in data.items)
        {
            GameObject prefab = Prefab("Item" + item.type);
            // Each item type likewise gets a spinning template "Item" + type.
            prefab.AddComponent<Item>().type = item.type;
            prefab.AddComponent<Rotate>();
            item.prefab = prefab;
        }
        return data;
    }

    static GameObject Prefab(string name)
    {
        GameObject prefab = new GameObject(name);
        // Inactive, so the template's components stay idle while copies are made from it.
        prefab.SetActive(false);
        prefab.layer = EnemyLayer;
        prefab.AddComponent<SphereCollider>().radius = 2f;
        UnityEngine.Object.DontDestroyOnLoad(prefab);
        return prefab;
    }

    static void Game(ModeControl.Mode mode)
    {
        GameUI ui = new GameObject("GameUI").AddComponent<GameUI>();
        GameObject manager = new GameObject("GameManager");
        GameManager gameManager = manager.AddComponent<GameManager>();
        gameManager.gameMode = mode;
        // GameManager and WaveManager share the one cached data object.
        gameManager.data = Data();
        // The fade image starts inactive; its object is watched because FadeFX toggles it.
        manager.AddComponent<FadeFX>().fadeImage = UI<Image>("Fade", null, false);
        watched.Add(manager.GetComponent<FadeFX>().fadeImage.gameObject);

        WaveManager waves = new GameObject("WaveManager").AddComponent<WaveManager>();
        waves.enemies = Data();

        gameManager.gameUI = waves.gameUI = ui;
        ui.txtScore = UI<Text>("txtScore");
        ui.txtWave = UI<Text>("txtWave");
        ui.txtMsg = UI<Text>("txtMsg");
        ui.txtMsg2 = UI<Text>("txtMsg2");
        ui.txtArmor = UI<Text>("txtArmor");
        ui.AutoCountVR = Panel("AutoCountVR", false);
        ui.autoTxt = UI<Text>("autoTxt", ui.AutoCountVR);
        ui.survivedWaveVR = UI<Text>("survivedWaveVR", ui.AutoCountVR);
        // The pause menu starts hidden with its pause panel shown inside and the confirm panel
        // hidden.
        ui.pauseMenu = Panel("PauseMenu", false);
        ui.pausePanel = Panel("PausePanel", true, ui.pauseMenu);
        ui.quitConfirmPanel = Panel("QuitConfirmPanel", false, ui.pauseMenu);
        // Sound on starts shown and sound off hidden, both inside the pause panel.
        ui.soundOn = Panel("SoundOn", true, ui.pausePanel);
        ui.soundOff = Panel("SoundOff", false, ui.pausePanel);
        ui.senSlider = UI<Slider>("SensitivitySlider", ui.pausePanel);
        ui.text1 = Tutorial("Tutorial1", "Swipe to look around");
        ui.text2 = Tutorial("Tutorial2", "Hold the crosshair on a monster and the gun fires");

        GameObject player = new GameObject("Player");
        player.layer = PlayerLayer;
        // Starts 3.5 units up, on the player layer, with a heavily damped body.
        player.transform.position = new Vector3(0, 3.5f, 0);
        player.AddComponent<SphereCollider>().radius = 1.5f;
        Rigidbody body = player.AddComponent<Rigidbody>();
        body.mass = 50;
        body.drag = 10;
        gameManager.player = player.AddComponent<DamageManager>();
        player.AddComponent<GunUI>();

        // The rig at the player's centre carries the gun and the look script; the camera is its
        // child, so turning the rig turns the view.
        GameObject rig = Child("GunRig", player, Vector3.zero);
        GunController gun = rig.AddComponent<GunController>();
        ui.gunSen = rig.AddComponent<MouseLooking>();
        GameObject cam = Child("Main Camera", rig, Vector3.zero);
        Camera(cam);
        gun.playerCam = cam.GetComponent<Camera>();
        gun.enemyLayer = 1 << EnemyLayer;
        gun.colorRage = new Color(1, 0, 0);
        gun.rageBar = UI<Image>("RageBar");
        gun.rageBar.fillAmount = 0;
        GameObject aim = Child("Crosshair", rig, new Vector3(0, 0, 10));
        gun.aimObject = aim.transform;
        gun.aimParts = new GunAimSmallPart[4];
        // Four parts half a unit from the crosshair's centre, turned by 90 degrees each: up, left,
        // down, right.
        for (int i = 0; i < 4; i++)
            gun.aimParts[i] = Child("AimPart" + i, aim, Quaternion.Euler(0, 0, 90 * i) * Vector3.up * 0.5f).AddComponent<GunAimSmallPart>();
        gun.Guns = new WeaponLauncher[2];
        for (int i = 0; i < 2; i++)
        {
            // Barrel 0 sits half a unit left, barrel 1 half a unit right, both below and ahead of
            // the camera.
            GameObject barrel = Child("Gun" + i, rig, new Vector3(i == 0 ? -0.5f : 0.5f, -0.5f, 0.5f));
            WeaponLauncher launcher = barrel.AddComponent<WeaponLauncher>();
            launcher.TargetLayer = 1 << EnemyLayer;
            launcher.SoundGun = Clip("fire");
            launcher.SoundHit = Clip("hit");
            barrel.AddComponent<GunAnimation>();
            gun.Guns[i] = launcher;
        }

        Radar radar = new GameObject("Radar").AddComponent<Radar>();
        radar.player = rig.transform;
        // Blips cover 60 units around the rig on a 200 by 200 view, copied from an inactive blip.
        radar.distance = 60;
        radar.radarT = UI<RawImage>("RadarView").rectTransform;
        radar.radarT.sizeDelta = new Vector2(200, 200);
        radar.prefabUnit = UI<RawImage>("RadarBlip", null, false).gameObject;

        ScreenBorderFX border = new GameObject("ScreenBorderFX").AddComponent<ScreenBorderFX>();
        // The three borders are watched by their enabled flags.
        border.bloodImg = Watched(UI<RawImage>("BloodBorder"));
        border.rageImg = Watched(UI<RawImage>("RageBorder"));
        border.healImg = Watched(UI<RawImage>("HealBorder"));

        RawImage joystickBg = UI<RawImage>("Joystick");
        // Centred at (150, 150) and 300 across, so "drag 150 150" puts a finger at its middle.
        joystickBg.transform.position = new Vector3(150, 150, 0);
        joystickBg.rectTransform.sizeDelta = new Vector2(300, 300);
        VirtualJoystick joystick = joystickBg.gameObject.AddComponent<VirtualJoystick>();
        joystick.bgImg = joystickBg;
        joystick.joyStick = UI<RawImage>("JoystickKnob", joystickBg.gameObject);
        // The joystick is watched by its object's active flag.
        watched.Add(joystickBg.gameObject);

        GameObject fps = new GameObject("ShowFPS");
        fps.AddComponent<ShowFPS>().text = UI<Text>("txtFPS", fps);
    }

    static Twinkling Tutorial(string name, string text)
    {
        Text label = Watched(UI<Text>(name));
        label.text = text;
        // Starts disabled; Observe reports it once it is enabled.
        label.enabled = false;
        Twinkling twinkling = label.gameObject.AddComponent<Twinkling>();
        twinkling.text = label;
        // An empty image array, so the twinkling only has the text to work on.
        twinkling.images = new RawImage[0];
        return twinkling;
    }
}
