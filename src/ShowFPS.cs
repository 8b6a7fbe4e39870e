/*
 * Counts frames and, once more than f_UpdateInterval seconds of real time have passed, divides the
 * count by the elapsed time. It then writes the rounded rate to a UI text through a cache of
 * number strings. Start keeps only the first instance across scene loads and destroys any later
 * copy.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ShowFPS : MonoBehaviour
{
    static bool isInstance = false;
    public float f_UpdateInterval = 0.5f;
    private float f_LastInterval;
    private int i_Frames;
    private float f_Fps;
    private int halfScrH;
    private int size;
    private int size2;
    public Text text;
    private string format = "00";
    private static Dictionary<int, string> _intStrings = new Dictionary<int, string>();
    void Start()
    {
        if (isInstance)
        {
            Destroy(gameObject);
        }
        isInstance = true;
        DontDestroyOnLoad(gameObject);
        f_LastInterval = Time.realtimeSinceStartup;
        i_Frames = 0;
        halfScrH = Screen.height / 2;
        size = Screen.height / 10;
        size2 = size * 2;
    }
    void Update()
    {
        i_Frames++;
        if (Time.realtimeSinceStartup > f_LastInterval + f_UpdateInterval)
        {
            // Uses realtimeSinceStartup, so the rate ignores timeScale; 30 frames over 0.52 s
            // gives about 57.7, shown as 58.
            f_Fps = i_Frames / (Time.realtimeSinceStartup - f_LastInterval);
            i_Frames = 0;
            f_LastInterval = Time.realtimeSinceStartup;
            text.text = GetIntString(Mathf.RoundToInt(f_Fps));
        }
    }

    public static string GetIntString(int number)
    {
        if (!_intStrings.ContainsKey(number))
        {
            _intStrings[number] = number.ToString();
        }
        return _intStrings[number];
    }
}
