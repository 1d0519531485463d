// The host's command loop: turns typed lines into clicks, keys and frames of the engine stand-in, and
// prints what the screen would show.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// The only key names that key accepts. A line that names any other key is refused before
    /// anything is held.
    /// </summary>
    public const string Usage = "usage: click NAME | key KEY[+KEY...] [FRAMES] | wait FRAMES | show";
    static readonly string[] Keys = { "left", "right", "up", "down", "a", "d", "w", "s", "space", "left shift", "left ctrl", "escape", "e", "h", "m", "n", "b" };
    /// <summary>
    /// These are child names under the player that Show looks up. A bar is printed only while its
    /// own object is active.
    /// </summary>
    static readonly string[] Bars = { "healthBar", "healthBar2", "healthBar3", "staminaBar", "purpleBar", "yellowBar", "blueBar", "bossHealthBar" };

    /// <summary>Builds the scenes and loads mainMenu, with Random seeded.</summary>
    public static void Start(int seed)
    {
        // Reset clears objects, timers, keys and the frame count, so Start can begin a fresh game
        // even after an earlier one.
        Engine.Reset();
        Scenes.Register();
        // The seed is set before the first frame, so the same seed and the same commands replay
        // the same Range draws.
        UnityEngine.Random.InitState(seed);
        SceneManager.LoadScene("mainMenu");
        // Step loads the waiting scene at the start of its frame and calls Start on the new
        // behaviours, so the menu exists before the first command.
        Engine.Step();
    }

    /// <summary>Runs one typed line; false for a wrong one, which does nothing.</summary>
    public static bool Run(string line)
    {
        // The line is split at the first space only, so "click How To Play" keeps the spaces in
        // its name. An empty line leaves words[0] empty, which matches no case.
        string[] words = line.Trim().Split(' ', 2);
        string rest = words.Length > 1 ? words[1].Trim() : "";
        int frames = 1;
        switch (words[0])
        {
            // Click runs inside the guard. A button label is only stored in Engine.clicked; the
            // frame stepped here lets OnGUI see it before Step clears it. A name that matches
            // nothing falls through to return false.
            case "click" when Engine.Click(rest):
                Engine.Step();
                return true;
            case "key":
                // A trailing number is the frame count. "key left+space 10" holds both keys for 10
                // frames. In "key left shift", "shift" does not parse as a number, so it stays
                // part of the key name.
                int last = rest.LastIndexOf(' ');
                if (last > 0 && int.TryParse(rest.Substring(last + 1), out int count))
                {
                    frames = count;
                    rest = rest.Substring(0, last);
                }
                string[] keys = rest.Split('+');
                if (frames < 0 || !keys.All(Keys.Contains)) return false;
                // Hold marks a key pressed only if it was not already held, and Step clears
                // pressed after the first frame. So the press shows in one frame and the hold in
                // all of them. With 0 frames nothing runs, and the key stays in pressed until the
                // next stepped frame.
                foreach (string key in keys) Engine.Hold(key);
                Engine.Step(frames);
                foreach (string key in keys) Engine.Release(key);
                return true;
            // "wait 0" is accepted and runs no frame.
            case "wait" when int.TryParse(rest, out frames) && frames >= 0:
                Engine.Step(frames);
                return true;
            case "show" when rest == "":
                Show();
                return true;
        }
        return false;
    }

    static void Show()
    {
        Console.WriteLine("scene " + Engine.Scene);
        GameObject cam = GameObject.Find("Main Camera");
        if (cam != null) Console.WriteLine($"camera {Format(cam.transform.position)}");
        foreach (GameObject o in Engine.Objects)
        {
            Text text = o.GetComponent<Text>();
            if (text != null && text.enabled) Console.WriteLine($"text {o.name}: {text.text}");
        }
        if (Engine.Buttons.Count > 0) Console.WriteLine("buttons " + string.Join(", ", Engine.Buttons));
        // Instantiate names each copy after its prefab plus "(Clone)". With no player, the ?.
        // leaves player null.
        playerController player = GameObject.Find("Player(Clone)")?.GetComponent<playerController>();
        if (player != null)
        {
            Console.WriteLine($"player {Format(player.transform.position)} health {F(player.health)} / {F(player.maxHealth)} stamina {player.stamina}"
                + $" speed {F(player.speed)} potions {player.potions} score {player.score}"
                + (player.pause ? " paused" : "") + (player.dead ? " dead" : "") + (player.win ? " win" : ""));
            foreach (Transform bar in Bars.Select(player.transform.Find).Where(b => b.gameObject.activeSelf))
            {
                Console.WriteLine($"bar {bar.name} {F(bar.localScale.x)}");
            }
        }
        bossScript boss = GameObject.Find("skelBoss(Clone)")?.GetComponent<bossScript>();
        if (boss != null) Console.WriteLine($"boss health {F(boss.health)}");
        // Only root objects are listed, and floor and wall tiles are skipped. Children such as
        // bars and the weapon appear only in the lines above.
        foreach (GameObject o in Engine.Objects.Where(o => o.transform.parent == null && !o.CompareTag("floor") && !o.CompareTag("wall")))
        {
            Console.WriteLine($"{o.name} {Format(o.transform.position)}");
        }
    }

    /// <summary>
    /// Prints up to three decimals with a dot in any locale: 0.12345 gives "0.123" and 2 gives "2".
    /// </summary>
    static string F(float value) => value.ToString("0.###", CultureInfo.InvariantCulture);
    /// <summary>
    /// z is shown only when nonzero: the menu camera gives "(0, 0, -5)", while a point at z 0 gives
    /// "(1.5, 2)".
    /// </summary>
    static string Format(Vector3 p) => p.z == 0 ? $"({F(p.x)}, {F(p.y)})" : $"({F(p.x)}, {F(p.y)}, {F(p.z)})";
}
