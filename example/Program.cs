// The start: a console program that does the Unity player's part for this game. It lays out MainMenuScene and MainScene
// from the game's own classes, setting their serialized fields by reflection as Unity's loader does, reads the player's
// keys and clicks from standard input and prints what the screen shows. The scenes are in their plainest form: no art.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Must run before Engine.Load, which looks the scene up in Engine.Scenes and throws
    /// KeyNotFoundException for an unregistered name; calling it again only overwrites the same two
    /// entries.
    /// </summary>
    public static void Register()
    {
        Engine.Scenes["MainMenuScene"] = LayOutMainMenu;
        Engine.Scenes["MainScene"] = LayOutMainScene;
    }

    /// <summary>
    /// The menu is one object named Play, so a click named Play sends OnMouseDown to its
    /// MiniGameController; the click sound sits on its own object, so Engine.Played records
    /// ClickSound.
    /// </summary>
    private static void LayOutMainMenu() => Set(new GameObject("Play").AddComponent<MiniGameController>(), "_mClickSound", Sound("ClickSound"));

    private static void LayOutMainScene()
    {
        // Both start inactive, so neither they nor their children are woken, started or updated
        // until something shows them; Show reports their activeSelf.
        GameObject endScreen = Hidden(new GameObject("EndScreen"));
        GameObject miniGame = Hidden(new GameObject("MiniGame"));
        GameObject player = new GameObject("Player") { tag = "Player" };
        // With the default 1×1 box, the player's bottom is at y 0.5, the top of a 1-high tile laid
        // at y 0, so he starts standing.
        player.transform.position = new Vector3(-3f, 1f);
        Set(player.AddComponent<PlayerProperties>(), "_mEndGameScreen", endScreen);
        PlayerController controller = player.AddComponent<PlayerController>();
        // Light enough that a jump clears a brick.
        player.AddComponent<Rigidbody2D>().mass = 0.2f;
        player.AddComponent<Animator>();
        // Required: the stub's physics reads each body's BoxCollider2D for landing and contacts,
        // and a body without one fails there.
        player.AddComponent<BoxCollider2D>();

        GameObject camera = new GameObject("Camera");
        camera.transform.position = new Vector3(0f, 3.27f, -10f);
        Set(camera.AddComponent<CameraFollow>(), "_mPlayer", player);

        // The weights 1,2,2,2 make the first type the rarest.
        Set(new GameObject("TileSpawner").AddComponent<TileSpawner>(), "_mTileTypes",
            new List<GroundTile> { Tile<Brick>(), Tile<EatingStop>(), Tile<ToiletStop>(), Tile<RestingStop>() });

        GameObject hazard = new GameObject("Responsibility");
        hazard.transform.position = new Vector3(-10f, 1f);
        Set(hazard.AddComponent<ResponsibilityController>(), "_mDieSound", Sound("DieSound"));
        // A trigger with no Rigidbody2D: gravity never moves it, nothing lands on it, and touching
        // the player's box sends OnTriggerEnter2D to both objects.
        hazard.AddComponent<BoxCollider2D>().isTrigger = true;

        // The clock goes before the HUD, so that the score reads this frame's hour.
        TimeManager clock = new GameObject("Clock").AddComponent<TimeManager>();
        clock.Hours = Child("Hours", clock.gameObject).transform;
        clock.Minutes = Child("Minutes", clock.gameObject).transform;

        GameObject hud = new GameObject("HUD");
        // Show and the tests find these children by name through Find, which takes the first match
        // in Engine.Objects, so the five names must stay unique in the scene.
        Set(hud.AddComponent<StatManager>(), "_mEnergyProgress", Child("Energy", hud).AddComponent<Image>(),
            "_mHungerProgress", Child("Hunger", hud).AddComponent<Image>(), "_mComfortProgress", Child("Comfort", hud).AddComponent<Image>(),
            "_mBladderProgress", Child("Bladder", hud).AddComponent<Image>(), "_mScoreLabel", Child("Score", hud).AddComponent<Text>());

        GameObject balloon = Hidden(new GameObject("Balloon"));
        balloon.AddComponent<SpriteRenderer>();
        Set(balloon.AddComponent<Balloon>(), "_mPopSound", Sound("PopSound"));
        // As a child of the hidden MiniGame it is inactive in the hierarchy, so its Awake, Start,
        // Update and repeating invokes wait until MiniGame is shown.
        BalloonSpawner spawner = Child("BalloonSpawner", miniGame).AddComponent<BalloonSpawner>();
        Set(spawner, "_mBalloonTypes", new List<Balloon> { balloon.GetComponent<Balloon>() });
        Set(Child("Phone", miniGame).AddComponent<Phone>(), "_mCloseSound", Sound("CloseSound"), "_mMiniGamePart", miniGame);

        Set(controller, "_mMiniGamePart", miniGame, "_mBalloonSpawner", spawner, "_mFoodSound", Sound("FoodSound"),
            "_mToiletSound", Sound("ToiletSound"), "_mSleepSound", Sound("SleepSound"), "_mCamera", camera.AddComponent<Camera>());
    }

    /// <summary>A tile prefab: a solid ground block 10 wide carrying one trigger area with the stop's script.</summary>
    private static GroundTile Tile<T>() where T : Component, new()
    {
        GameObject tile = Hidden(new GameObject(typeof(T).Name));
        tile.AddComponent<BoxCollider2D>().size = new Vector2(10f, 1f);
        BoxCollider2D area = tile.AddComponent<BoxCollider2D>();
        area.isTrigger = true;
        area.size = new Vector2(0.5f, 0.5f);
        // The trigger spans y 0.5 to 1.0 above a tile at y 0, so it touches a standing player, who
        // spans y 0.5 to 1.5; across x it touches while the centres are within 0.751, for example
        // a tile at x 0 and the player at x -0.7.
        area.offset = new Vector2(0f, 0.75f);
        // Placed on the tile's own object, so the trigger messages, which go to every
        // MonoBehaviour there, reach the stop's script.
        tile.AddComponent<T>();
        return tile.AddComponent<GroundTile>();
    }

    private static GameObject Hidden(GameObject gameObject)
    {
        gameObject.SetActive(false);
        return gameObject;
    }

    private static GameObject Child(string name, GameObject parent)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>
    /// One object per sound, since Engine.Played records the name of the object whose AudioSource
    /// plays.
    /// </summary>
    private static AudioSource Sound(string name) => new GameObject(name).AddComponent<AudioSource>();

    /// <summary>Sets serialized fields by name, as Unity's scene loader does.</summary>
    private static void Set(object target, params object[] fields)
    {
        for (int i = 0; i < fields.Length; i += 2)
        {
            // With these flags GetField finds only instance non-public fields seen from the
            // runtime type, not private ones of a base class; a wrong name gives null and a
            // NullReferenceException, a wrong value type an ArgumentException, and an odd count of
            // arguments an IndexOutOfRangeException.
            target.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, fields[i + 1]);
        }
    }

    /// <summary>
    /// Returns the first object of that name, active or not, and null if there is none; Destroy
    /// removes objects from this list.
    /// </summary>
    public static GameObject Find(string name) => Engine.Objects.Find(o => o.name == name);

    /// <summary>One line of what the screen shows.</summary>
    public static string Show()
    {
        string sounds = "sounds: " + string.Join(",", Engine.Played);
        PlayerProperties player = UnityEngine.Object.FindObjectOfType<PlayerProperties>();
        if (player == null)
        {
            return $"{Engine.Scene} | {Time.time:0.00}s | {sounds}";
        }
        TimeManager clock = UnityEngine.Object.FindObjectOfType<TimeManager>();
        string bars = string.Join(" ", new[] { "Energy", "Hunger", "Comfort", "Bladder" }.Select(b => $"{b} {Find(b).GetComponent<Image>().fillAmount:0.00}"));
        string stops = string.Join(",", new[] { (player.IsEating, "eating"), (player.IsPeeing, "toilet"), (player.IsSleeping, "resting"), (player.IsStuck, "brick") }
            .Where(s => s.Item1).Select(s => s.Item2));
        Vector3 at = player.transform.position;
        return $"{Engine.Scene} | {Time.time:0.00}s hour {clock.CurrentHour} hands {Angle(clock.Hours):0}/{Angle(clock.Minutes):0} | " +
            $"{Find("Score").GetComponent<Text>().text} | {bars} | player {at.x:0.00},{at.y:0.00} hazard {Find("Responsibility").transform.position.x:0.00} " +
            $"in {(stops == "" ? "-" : stops)} | tiles {Count<GroundTile>()} balloons {Count<Balloon>()} | " +
            $"mini-game {(Find("MiniGame").activeSelf ? "shown" : "hidden")} end screen {(Find("EndScreen").activeSelf ? "shown" : "hidden")} | {sounds}";
    }

    /// <summary>
    /// For a turn about z only, z = sin(θ/2) and w = cos(θ/2), so this gives θ in degrees in (-360,
    /// 360]; for example, -240° has z -0.866 and w -0.5, atan2 gives -120°, and doubling gives
    /// -240.
    /// </summary>
    public static double Angle(Transform hand) => 2 * Math.Atan2(hand.localRotation.z, hand.localRotation.w) * 180 / Math.PI;

    /// <summary>
    /// Counts objects that are active themselves, so hidden prefabs are left out even though their
    /// type matches.
    /// </summary>
    private static int Count<T>() => Engine.Objects.Count(o => o.activeSelf && o.GetComponent<T>() != null);
}

public static class Program
{
    /// <summary>Reads lines of `[N] [up] [down] [space] [escape] [click NAME]` until the input ends.</summary>
    public static void Main()
    {
        Scenes.Register();
        Engine.Load("MainMenuScene");
        Console.WriteLine(Scenes.Show());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            int frames = 1;
            List<KeyCode> keys = new List<KeyCode>();
            string click = null, unknown = null;
            for (int i = 0; i < words.Length; i++)
            {
                switch (words[i])
                {
                    case "up": keys.Add(KeyCode.UpArrow); break;
                    case "down": keys.Add(KeyCode.DownArrow); break;
                    case "space": keys.Add(KeyCode.Space); break;
                    case "escape": keys.Add(KeyCode.Escape); break;
                    case "click" when i + 1 < words.Length: click = words[++i]; break;
                    // A frame count is taken only as the first word and only above 0; '0', '-2' or
                    // a later number is unknown.
                    case var word when i == 0 && int.TryParse(word, out int count) && count > 0: frames = count; break;
                    // Only the first unknown word is kept, and the whole line is then skipped with
                    // no frame run.
                    default: unknown ??= words[i]; break;
                }
            }
            if (unknown != null)
            {
                Console.WriteLine($"unknown word: {unknown}");
                continue;
            }
            Engine.Played.Clear();
            for (int frame = 0; frame < frames; frame++)
            {
                // Keys stay held on every frame, but GetKeyDown sees them only on the first, and
                // not even then if the previous line's last frame held the same key; the click is
                // sent once.
                Engine.Frame(keys, frame == 0 ? click : null);
            }
            Console.WriteLine(Scenes.Show());
        }
    }
}
