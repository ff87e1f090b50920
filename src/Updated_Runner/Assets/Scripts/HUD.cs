/*
 * Draws the score and saved coin count in the top-right corner with IMGUI. While a player is
 * assigned, it also draws a three-layer boost bar near the top centre. The bar's fill width is
 * recomputed from the player's curBoost and boostMax on every OnGUI call, before drawing. Awake
 * also resets the shared static score to zero.
 */
using UnityEngine;

public class HUD : MonoBehaviour
{
    public GUISkin skin;

    public float boostBarLength;
    public float boostBarFill;

    public PlayerController pC;

    private void Awake()
    {
        // The length is fixed at half the screen width when Awake runs, so a later resize doesn't
        // change it.
        boostBarLength = Screen.width / 2;
        Score.score = 0;
    }

    private void OnGUI()
    {
        AdjustBoostBar();
        GUI.skin = skin;
        skin.box.fontSize = Screen.height / 25;
        GUI.Box(new Rect(Screen.width - Screen.width / 6, 0, Screen.width / 6, Screen.height / 10), "Score: " + Score.score.ToString());
        GUI.Box(new Rect(Screen.width - Screen.width / 6, Screen.height / 10, Screen.width / 6, Screen.height / 10), "Coins: " + PlayerPrefs.GetInt("Coins").ToString());

        // The bar disappears once the fill reaches the full length.
        if (pC && boostBarFill < boostBarLength)
        {
            // Back, fill and overlay share one origin and height, and only the fill width varies.
            // Drawing them in this order puts the overlay on top.
            GUI.Box(new Rect(Screen.width / 2 - boostBarLength / 2, Screen.height / 20, boostBarLength, boostBarLength / 12), string.Empty, "BarBack");
            GUI.Box(new Rect(Screen.width / 2 - boostBarLength / 2, Screen.height / 20, boostBarFill, boostBarLength / 12), string.Empty, "BarFill");
            GUI.Box(new Rect(Screen.width / 2 - boostBarLength / 2, Screen.height / 20, boostBarLength, boostBarLength / 12), string.Empty, "BarOver");
        }
    }

    private void AdjustBoostBar()
    {
        if (pC)
        {
            boostBarFill = boostBarLength * (pC.curBoost / pC.boostMax);
        }
    }
}
