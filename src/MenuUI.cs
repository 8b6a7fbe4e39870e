using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Main menu: its buttons start the touch game, the VR game or a game from the best wave, each
/// through an ad.
/// </summary>
public class MenuUI : MonoBehaviour
{
    public static MenuUI Instance { get; set; }

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // As in a game, but without GameUI's pause on back.
        GameUI.ApplySound();
    }

    public void OnClickTouch()
    {
        FacebookControl.Instance.AddNonVRLaunch(1);
        AdManager.Instance.ShowAds(AdShowOption.NormalTouch);
    }

    public void OnClickVR()
    {
        FacebookControl.Instance.AddVRLaunch(1);
        AdManager.Instance.ShowAds(AdShowOption.VRTouch);
    }

    public void OnClickSkipWave()
    {
        // As on the end screen: the next game starts from the recorded wave.
        DataGame.survivedWave = DataGame.highestWave;
        DataGame.isSkipWave = true;
        FacebookControl.Instance.AddSkipWave(1);

        AdManager.Instance.ShowAds(AdShowOption.SkipWave);
    }

    /// <summary>
    /// Called after an ad closes: VRTouch opens the VR game, NormalTouch and SkipWave the touch game.
    /// </summary>
    public void HandleAdsClosed(AdShowOption option)
    {
        if (option == AdShowOption.VRTouch)
        {
            ModeControl.currentMode = ModeControl.Mode.VR;
            SceneManager.LoadScene("DemoVRAR");
        }
        else
        {
            ModeControl.currentMode = ModeControl.Mode.Touch;
            SceneManager.LoadScene("DemoTouch");
        }
    }
}
