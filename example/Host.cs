/*
 * Turns text commands into stubbed input and frames, then prints the screen as text. Start must
 * run first: it registers Scene0.Build as scene 0 and runs the frame that loads it. Show lists the
 * controls from the last OnGUI pass, the player, the tiles, any fade and the lines heard since the
 * previous Show.
 */
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Host
{
    public static string Start()
    {
        SceneManager.scenes = new System.Action[] { Scene0.Build };
        SceneManager.LoadScene(0);
        Engine.Frame();
        return Show();
    }

    public static string Run(string command)
    {
        var words = command.Split(' ');
        // Text after the first space; with no space IndexOf gives -1, so rest is the whole
        // command.
        var rest = command.Substring(command.IndexOf(' ') + 1);
        if (words[0] == "type")
        {
            Input.typed = rest;
            Engine.Frame();
        }
        else if (words[0] == "click")
        {
            // No match yields the default tuple, whose style is null, hence the check below.
            var control = GUI.controls.FirstOrDefault(c => c.style.StartsWith(rest) || c.text.StartsWith(rest));
            if (control.style == null)
            {
                return "no control " + rest + "\n";
            }
            Input.tap = new Vector2(control.rect.x + control.rect.width / 2, control.rect.y + control.rect.height / 2);
            // The first frame's Update and OnGUI see the tap, which is then cleared; the second
            // frame redraws the controls after the scene has reacted.
            Engine.Frame();
            Engine.Frame();
        }
        else if (words[0] == "touch")
        {
            var position = new Vector2(words[1] == "left" ? Screen.width / 4 : Screen.width * 3 / 4, Screen.height / 2);
            int frames = int.Parse(words[2]);
            // N gives N+1 frames: Began, N-1 Stationary, then Ended; "touch left 0" sends only
            // Began.
            for (int i = 0; i <= frames; i++)
            {
                var phase = i == 0 ? TouchPhase.Began : i < frames ? TouchPhase.Stationary : TouchPhase.Ended;
                Input.touches = new[] { new Touch { phase = phase, position = position, fingerId = words[1] == "left" ? 0 : 1 } };
                Input.tap = i == 0 ? position : null;
                Engine.Frame();
            }
        }
        else if (words[0] == "wait")
        {
            // Seconds over the 0.02 s frame, rounded: "wait 1" runs 50 frames.
            for (int i = 0; i < System.Math.Round(float.Parse(rest) / Time.deltaTime); i++)
            {
                Engine.Frame();
            }
        }
        else
        {
            return "commands: type TEXT, click NAME, touch left|right N, wait S\n";
        }
        return Show();
    }

    public static string Show()
    {
        var screen = new StringBuilder();
        foreach (var (rect, text, style) in GUI.controls)
        {
            screen.AppendLine(text == "" ? style : style + ": " + text);
        }
        var player = Object.FindObjectOfType<PlayerController>();
        if (player)
        {
            var at = player.transform.position;
            screen.AppendLine($"player ({at.x:0.0}, {at.y:0.0}) boost {player.curBoost:0.00}" + (player.superSpeedObj.activeInHierarchy ? " super speed" : ""));
        }
        var tiles = Object.FindObjectOfType<TileManager>();
        screen.AppendLine("tiles " + string.Join(", ", tiles.spawnedTiles.Select(t => $"{t.name} ({t.transform.position.x:0}, {t.transform.position.y:0}) {t.transform.GetComponentsInChildren<Obstacle>().Length} crates")));
        if (Fade.alphaVal > 0)
        {
            screen.AppendLine($"fade {Fade.alphaVal:0.00}");
        }
        Engine.heard.ForEach(line => screen.AppendLine("heard " + line));
        Engine.heard.Clear();
        return screen.ToString();
    }
}
