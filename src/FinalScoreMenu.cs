/*
 * Runs the end-of-game screen. It shows the highest wave reached, saves game data, and offers a
 * retry, a retry starting from the highest wave, or a return to the main menu. The skip and
 * main-menu buttons only ask AdManager for an ad; the scene change happens in HandleAdsClosed,
 * chosen by the ad option.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FinalScoreMenu : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; if several copies exist, the last one to wake wins.
    /// </summary>
    public static FinalScoreMenu Instance { get; set; }

    public AudioClip menuSound;
    public Text survivedWave;

    public GameObject MainPanel;
    public GameObject SkipPanel;
    public Text highestWaveSkip;

    void Awake()
    {
        Instance = this;   
    }

    // Use this for initialization
    void Start()
    {	
        survivedWave.text = "Your record is wave " + DataGame.highestWave;

        highestWaveSkip.text = "Your highest wave is " + DataGame.highestWave;

        // Keeps the record even if the app is closed on this screen, which holds no GameManager.
        DataGame.SaveData();
    }

    public void OnClickTryAgain()
    {
        if (FacebookControl.Instance != null)
            FacebookControl.Instance.AddNonVRGameRestart(1);

        // A skip panel is offered only when there is a wave beyond the first to jump to. With
        // highestWave 1 the game scene loads directly.
        if(DataGame.highestWave > 1)
            OpenSkipWavePanel(true);
        else
            SceneManager.LoadScene("DemoTouch");
    }

    public void OnClickMainMenu()
    {
        AdManager.Instance.ShowAds(AdShowOption.MainMenu);
    }

    /// <summary>
    /// Exactly one of the two panels is visible at a time.
    /// </summary>
    public void OpenSkipWavePanel(bool value)
    {
        SkipPanel.SetActive(value);
        MainPanel.SetActive(!value);
    }

    public void OnClickSkip()
    {
        // These static DataGame values carry across the scene load that follows the ad.
        DataGame.survivedWave = DataGame.highestWave;       
        DataGame.isSkipWave = true;
        if (FacebookControl.Instance != null)
            FacebookControl.Instance.AddSkipWave(1);

        AdManager.Instance.ShowAds(AdShowOption.Continue);
    }

    public void OnClickNonSkip()
    {
        SceneManager.LoadScene("DemoTouch");
    }

    /// <summary>
    /// Options other than Continue and MainMenu are ignored here.
    /// </summary>
    public void HandleAdsClosed(AdShowOption option)
    {
        if (option == AdShowOption.Continue)
        {
            SceneManager.LoadScene("DemoTouch");
        }

        if (option == AdShowOption.MainMenu)
        {
            SceneManager.LoadScene("Mainmenu");
        }
    }
}
