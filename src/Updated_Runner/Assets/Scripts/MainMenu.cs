/*
 * Runs the title screen in IMGUI. If no saved name longer than two characters exists, it first
 * asks for one, then shows buttons whose labels are invoked as method names. Shop moves this
 * object's transform to face the player, where the user cycles, buys and accepts accessories saved
 * in PlayerPrefs. Play runs a timed Super/Run/Go countdown. Player, camera follow and HUD stay
 * disabled until StartMove enables them and disables this menu, either when the countdown ends or
 * when a click during Go gives a start boost.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    public GUISkin skin;

    public bool shopping;
    /// <summary>
    /// Static, so the value is shared and not reset by Awake. ChangeAccessory keeps it inside the
    /// accessories range.
    /// </summary>
    public static int accessorySelected;
    /// <summary>
    /// Indexed in parallel with accessPrices and accessories, and saved as a bool array under
    /// OwnedAccessories.
    /// </summary>
    public bool[] ownedAccessories;
    public int[] accessPrices;
    public GameObject[] accessories;
    /// <summary>
    /// True while a camera-move coroutine runs. OnGUI hides all menu controls meanwhile, so no
    /// second move can start.
    /// </summary>
    public bool changing;

    /// <summary>
    /// Set by SuperRunGo. It switches OnGUI to the countdown box and lets Update watch for the
    /// boost click.
    /// </summary>
    public bool starting;
    public PlayerController pC;
    public CameraController cC;
    public HUD hud;

    public bool showingName;
    public string playerName;

    /// <summary>
    /// Names the GUI style drawn during the countdown. SuperRunGo steps it from Super to Run to Go,
    /// and Update compares it against Go to open the boost window.
    /// </summary>
    string countdownStyle = "Super";

    /// <summary>
    /// Each entry is both a GUI style name and the name of a method passed to Invoke, so renaming a
    /// method breaks its button.
    /// </summary>
    public string[] mainButtons = { "Play", "Shop", "Quit" };

    private void Awake()
    {
        // The gameplay scripts stay idle while the menu is shown.
        pC.enabled = false;
        cC.enabled = false;
        hud.enabled = false;

        Fade.alphaVal = 1;
        StartCoroutine(Fade.FadeScreen(0, 1));

        // A step of 0 only applies the current selection, showing that accessory and hiding the
        // rest.
        ChangeAccessory(0);
        // An empty saved array counts as no save. A new array then marks only the first accessory
        // as owned and is stored at once.
        if (PlayerPrefsX.GetBoolArray("OwnedAccessories").Length > 0)
        {
            ownedAccessories = PlayerPrefsX.GetBoolArray("OwnedAccessories");
        }
        else
        {
            ownedAccessories = new bool[accessories.Length];
            ownedAccessories[0] = true;
            PlayerPrefsX.SetBoolArray("OwnedAccessories", ownedAccessories);
        }

        // A name needs at least three characters, the same rule the Accept button checks in OnGUI.
        if (PlayerPrefs.GetString("Name").Length > 2)
        {
            showingName = false;
            playerName = PlayerPrefs.GetString("Name");
        }
        else
        {
            showingName = true;
        }
    }

    private void OnGUI()
    {
        GUI.skin = skin;
        // Two thirds of the screen wide, with the height derived from the width by a fixed ratio,
        // so the title keeps its proportions at any resolution.
        GUI.Box(new Rect(Screen.width / 2 - Screen.width / 3, 0, Screen.width / 1.5f, Screen.width / 1.5f / 6.5038755059242249f), string.Empty, "Title");

        GUI.Box(new Rect(0, Screen.height - Screen.height / 10, Screen.width / 6, Screen.height / 10), "Coins: " + PlayerPrefs.GetInt("Coins").ToString());

        if (showingName)
        {
            skin.box.fontSize = Screen.height / 20;
            GUI.Box(new Rect(Screen.width / 2 - Screen.width / 8, Screen.height / 2 - (Screen.width / 4 / 2.3297872543334961f) / 2 - Screen.width / 4 / 4.5f, Screen.width / 4, Screen.width / 4 / 4.5f), string.Empty, "Name");
            // The text field is redrawn on every OnGUI call and its return value written back,
            // which is how IMGUI keeps the typed text.
            playerName = GUI.TextField(new Rect(Screen.width/2 - Screen.width/5, Screen.height / 2 - (Screen.width / 4 / 2.3297872543334961f) / 2, Screen.width / 2.5f, Screen.width / 4 / 2.3297872543334961f), string.Empty + playerName, "Box");
            if (GUI.Button(new Rect(Screen.width / 2 + Screen.width / 5, Screen.height / 2 - (Screen.width / 4 / 2.3297872543334961f) / 2, Screen.width / 4 / 2.3297872543334961f, Screen.width / 4 / 2.3297872543334961f), string.Empty, "Accept"))
            {
                // Names that are too short are ignored, and the prompt stays open.
                if (playerName.Length > 2)
                {
                    PlayerPrefs.SetString("Name", playerName);
                    showingName = false;
                }
            }
           
        }

        // The main buttons, shop and countdown are hidden while the name prompt or a camera move
        // is active.
        if (!changing && !showingName)
        {
            if (!shopping && !starting)
            {
                skin.label.alignment = TextAnchor.MiddleCenter;
                GUI.Label(new Rect(Screen.width - Screen.width / 6, Screen.height - Screen.height / 10, Screen.width / 6, Screen.height / 10), "Main Menu Music by -kestrel-");
                skin.label.alignment = TextAnchor.MiddleLeft;
                GUILayout.BeginArea(new Rect(Screen.width / 2 - Screen.width / 8, Screen.height / 4, Screen.width / 4, Screen.height));

                for (int i = 0; i < mainButtons.Length; i++)
                {
                    // The height is a quarter of the screen width over a fixed ratio, so the
                    // buttons scale with width.
                    if (GUILayout.Button(string.Empty, mainButtons[i], GUILayout.Height(Screen.width / 4 / 2.6899225711822512f)))
                    {
                        // Calls the private method with the button's name, such as Play, Shop or
                        // Quit.
                        Invoke(mainButtons[i], 0);
                    }

                    GUILayout.Space(Screen.height / 40);
                }


                GUILayout.EndArea();
            }
            else if (shopping && !starting)
            {
                skin.button.fontSize = Screen.height / 15;
                // An owned accessory offers Accept. An unowned one offers Buy with its price
                // instead.
                if (ownedAccessories[accessorySelected])
                {
                    if (GUI.Button(new Rect(Screen.width / 2 - Screen.width / 6, Screen.height / 1.25f, Screen.width / 3, Screen.height / 6), "Accept"))
                    {
                        StartCoroutine(Return());
                    }
                }
                else if (!ownedAccessories[accessorySelected])
                {
                    if (GUI.Button(new Rect(Screen.width / 2 - Screen.width / 6, Screen.height / 1.25f, Screen.width / 3, Screen.height / 6), "Buy: " + accessPrices[accessorySelected]))
                    {
                        // A purchase needs at least the price in coins. Ownership is saved before
                        // the coins are deducted, then the camera returns; for example, 50 coins
                        // and a price of 30 leave 20.
                        if (PlayerPrefs.GetInt("Coins") >= accessPrices[accessorySelected])
                        {
                            ownedAccessories[accessorySelected] = true;
                            PlayerPrefsX.SetBoolArray("OwnedAccessories", ownedAccessories);
                            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - accessPrices[accessorySelected]);
                            StartCoroutine(Return());
                        }
                    }
                }


                // Left and Right step by one. ChangeAccessory clamps the index, so the selection
                // stops at either end instead of wrapping.
                if (GUI.Button(new Rect(Screen.width / 2 - Screen.width / 5 - Screen.width / 12, Screen.height / 2, Screen.width / 12, (Screen.width / 12) / 1.3611111640930176f), string.Empty, "Left"))
                {
                    ChangeAccessory(-1);
                }
                if (GUI.Button(new Rect(Screen.width / 2 + Screen.width / 5, Screen.height / 2, Screen.width / 12, (Screen.width / 12) / 1.3611111640930176f), string.Empty, "Right"))
                {
                    ChangeAccessory(1);
                }
            }
            else if (starting)
            {
                GUI.Box(new Rect(Screen.width / 4, Screen.height / 2, Screen.width / 2, (Screen.width / 2) / 3.5348837375640869f), string.Empty, countdownStyle);
            }

        }
    }

    /// <summary>
    /// Moves the selection by i, clamps it to a valid index and activates only that accessory. With
    /// 3 accessories, index 2 plus 1 clamps back to 2.
    /// </summary>
    private void ChangeAccessory(int i)
    {
        accessorySelected += i;
        accessorySelected = Mathf.Clamp(accessorySelected, 0, accessories.Length - 1);

        for (int a = 0; a < accessories.Length; a++)
        {
            if (a == accessorySelected)
            {
                accessories[a].SetActive(true);
            }
            else
            {
                accessories[a].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Only during the Go phase, a click starts the run early with a boost. Movement is set 20
    /// above moveSpeed, the start boost ends after 3 seconds and the music pitch rises. StartMove
    /// then disables this component, which stops Update, so the click can't fire twice.
    /// </summary>
    private void Update()
    {
        if(countdownStyle == "Go")
        {
            if (starting)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    PlayerController.boosting = true;
                    pC.movement = pC.moveSpeed + 20;
                    pC.startBoost = true;
                    pC.Invoke("EndStartBoost", 3);
                    FindObjectOfType<SoundMaker>().PlaySound(3);
                    FindObjectOfType<MusicManager>().GetComponent<AudioSource>().pitch = 1.2f;
                    pC.StopBoost(3);
                    StartMove();
                }
            }
        }
    }

    /// <summary>
    /// Triggers the run animation on the player's child Animator, then starts the countdown.
    /// </summary>
    private void Play()
    {
        pC.GetComponentInChildren<Animator>().SetTrigger("Run");
        StartCoroutine(SuperRunGo());
    }

    /// <summary>
    /// Hands control to gameplay by enabling the player, camera follow and HUD and switching the
    /// music. Disabling this menu stops its OnGUI and Update.
    /// </summary>
    private void StartMove()
    {
        pC.enabled = true;
        cC.enabled = true;
        hud.enabled = true;
        FindObjectOfType<MusicManager>().Change();
        GetComponent<MainMenu>().enabled = false;
    }

    /// <summary>
    /// Uses realtime waits, so Time.timeScale doesn't stretch it. The phases last 0.5 s of Super,
    /// 0.5 s of Run and 0.75 s of Go, 1.75 s in all, before StartMove runs.
    /// </summary>
    private IEnumerator SuperRunGo()
    {
        starting = true;
        FindObjectOfType<MusicManager>().PlaySound();
        yield return new WaitForSecondsRealtime(.5f);
        countdownStyle = "Run";
        yield return new WaitForSecondsRealtime(.5f);
        countdownStyle = "Go";
        yield return new WaitForSecondsRealtime(.75f);
        StartMove();
    }

    private void Shop()
    {
        shopping = true;
        StartCoroutine(LookAtPlayer());
    }

    /// <summary>
    /// Blends position and rotation over about one second of scaled frame time. It then snaps to
    /// the exact end pose, because the last loop step stops short of t = 1.
    /// </summary>
    private IEnumerator LookAtPlayer()
    {
        changing = true;
        float elapsedTime = 0f;
        Vector3 startPos = transform.position;
        Quaternion startRot = transform.rotation;
        Vector3 endPos = new Vector3(-2, 3.5f, 0);
        Quaternion endRot = Quaternion.Euler(20, -90, 0);
        while (elapsedTime < 1)
        {
            transform.position = Vector3.Lerp(startPos, endPos, elapsedTime / 1);
            transform.rotation = Quaternion.Lerp(startRot, endRot, elapsedTime / 1);
            elapsedTime += Time.deltaTime;
            yield return null;
        }
        transform.position = endPos;
        transform.rotation = endRot;
        changing = false;
    }

    /// <summary>
    /// Mirrors LookAtPlayer back to the menu pose. Shopping is cleared only after the camera
    /// arrives, so the main buttons reappear when the move ends.
    /// </summary>
    private IEnumerator Return()
    {
        changing = true;
        float elapsedTime = 0f;
        Vector3 startPos = transform.position;
        Quaternion startRot = transform.rotation;
        Vector3 endPos = new Vector3(0, 8, -10);
        Quaternion endRot = Quaternion.Euler(20, 0, 0);
        while (elapsedTime < 1)
        {
            transform.position = Vector3.Lerp(startPos, endPos, elapsedTime / 1);
            transform.rotation = Quaternion.Lerp(startRot, endRot, elapsedTime / 1);
            elapsedTime += Time.deltaTime;
            yield return null;
        }
        transform.position = endPos;
        transform.rotation = endRot;
        shopping = false;
        changing = false;
    }

    private void Quit()
    {
        Application.Quit();
    }
}
