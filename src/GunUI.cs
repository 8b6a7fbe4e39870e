/*
 * Draws an IMGUI overlay with the armor value from this object's DamageManager at the bottom left
 * and a fixed weapon label at the bottom right.
 */
using UnityEngine;

public class GunUI : MonoBehaviour
{
    public GUISkin skin;

    void OnGUI()
    {
        if (skin)
            GUI.skin = skin;

        // These values are written into the skin's label style itself, so each label sets its size
        // and alignment just before drawing.
        if (skin)
        {
            skin.label.fontSize = 25;
            skin.label.alignment = TextAnchor.UpperLeft;
        }

        if (GetComponent<DamageManager>())
            GUI.Label(new Rect(100, Screen.height - 100, 300, 30), "ARMOR " + GetComponent<DamageManager>().Hp);

        if (skin)
        {
            skin.label.fontSize = 13;
            skin.label.alignment = TextAnchor.UpperRight;
        }

        GUI.Label(new Rect(Screen.width - 300, Screen.height - 100, 200, 30), ".50 CAL");
    }

}
