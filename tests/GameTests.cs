using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test a job, through the example's scenes and the stand-in's frames, keys and clicks, then the rules they rest on.</summary>
public class GameTests
{
    /// <summary>
    /// Sharing these key sets across tests works because Engine.Frame copies them into its own set.
    /// </summary>
    private static readonly KeyCode[] None = { }, Down = { KeyCode.DownArrow }, Up = { KeyCode.UpArrow };

    private static PlayerProperties Player => Object.FindObjectOfType<PlayerProperties>();
    private static Vector3 At => Player.transform.position;

    private static void Open(string scene = "MainScene")
    {
        Scenes.Register();
        Engine.Load(scene);
        Engine.Played.Clear();
        Engine.Frame(None);
    }

    private static void Run(int frames, KeyCode[] keys, string click = null)
    {
        for (int frame = 0; frame < frames; frame++)
        {
            Engine.Frame(keys, frame == 0 ? click : null);
        }
    }

    /// <summary>Walks as a player would, jumping whenever a brick holds him.</summary>
    private static void Walk(int frames)
    {
        for (int frame = 0; frame < frames; frame++)
        {
            Engine.Frame(Player.IsStuck ? Up : None);
        }
    }

    /// <summary>How far one frame of walking takes the player, on a frame that no brick holds him.</summary>
    private static float Speed()
    {
        for (int frame = 0; frame < 100; frame++)
        {
            float x = At.x;
            Walk(1);
            if (!Player.IsStuck)
            {
                return At.x - x;
            }
        }
        // Returns zero if a brick held the player for all 100 frames.
        return 0f;
    }

    /// <summary>Lays a tile of the stop's prefab under the player, or ahead of him.</summary>
    private static void StopHere(string stop, float ahead = 0f) => Object.Instantiate(
        Engine.Objects.Find(o => o.name == stop && !o.activeSelf).GetComponent<GroundTile>(), new Vector3(At.x + ahead, 0f), Quaternion.identity);

    /// <summary>
    /// Uses activeSelf, so a hidden parent doesn't count; Alive below needs the whole hierarchy
    /// active.
    /// </summary>
    private static bool Shown(string name) => Scenes.Find(name).activeSelf;

    private static int Alive<T>() => Engine.Objects.Count(o => o.activeInHierarchy && o.GetComponent<T>() != null);

    [Fact]
    public void PlayInTheMenuClicksThenLoadsTheGameAfterOneSecond()
    {
        Open("MainMenuScene");
        Run(50, None, "Play");
        Assert.Contains("ClickSound", Engine.Played);
        Assert.Equal("MainMenuScene", Engine.Scene);
        // The load lands 50 to 64 frames after the click, about 0.83 to 1.07 s at 60 frames a
        // second.
        Run(15, None);
        Assert.Equal("MainScene", Engine.Scene);
    }

    [Fact]
    public void ThePlayerRunsFasterAndTheLetterboxedCameraFollows()
    {
        Open();
        float first = Speed();
        Walk(320);
        Assert.Equal(0.05f, first, 4);
        Assert.Equal(first + 0.0001f, Speed(), 5);
        Transform camera = Scenes.Find("Camera").transform;
        Assert.Equal(At.x + 3f, camera.position.x, 3);
        Rect rect = camera.GetComponent<Camera>().rect;
        // 1920/1080/2.1653333 ≈ 0.821 of the screen's height shows, and y ≈ 0.0895 centres it.
        Assert.Equal(1920f / 1080f / 2.1653333f, rect.height, 4);
        Assert.Equal((1f - rect.height) / 2f, rect.y, 4);
    }

    [Fact]
    public void EachTileReachedAddsOneAndTheOldestGoPastSeven()
    {
        Open();
        Assert.Equal(5, Alive<GroundTile>());
        for (int tile = 1; tile <= 5; tile++)
        {
            Player.transform.position = new Vector3(tile * 10f - 3f, 1f);
            Run(1, None);
            // Five at the start, one more per move and at most seven give 6, 7, 7, 7, 7.
            Assert.Equal(System.Math.Min(5 + tile, 7), Alive<GroundTile>());
        }
        Assert.DoesNotContain(Engine.Objects, o => o.activeSelf && o.GetComponent<GroundTile>() != null && o.transform.position.x < 20f);
    }

    [Theory]
    [InlineData(nameof(PlayerProperties.Energy), 0.05f)]
    [InlineData(nameof(PlayerProperties.Stomach), 0.01f)]
    [InlineData(nameof(PlayerProperties.BladderLevel), 99.99f)]
    public void NeedsRunDownAndEachEndsTheGame(string need, float edge)
    {
        Open();
        // Counting Open's frame, 40 frames have run before the three needs are read.
        Walk(39);
        Assert.Equal(96f, Player.Energy, 2);
        Assert.Equal(49.2f, Player.Stomach, 2);
        Assert.Equal(0.8f, Player.BladderLevel, 2);
        Assert.False(Shown("EndScreen"));
        // GetField without flags finds only public fields, so the three needs must stay public.
        typeof(PlayerProperties).GetField(need).SetValue(Player, edge);
        Walk(2);
        Assert.True(Shown("EndScreen"));
    }

    [Fact]
    public void UpJumpsAndThePlayerLandsWhileTheCameraKeepsItsHeight()
    {
        Open();
        // Up is held for a single frame, so GetKeyDown sees it once.
        Run(1, Up);
        Run(20, None);
        Assert.True(At.y > 1.5f);
        Assert.Equal(3.27f, Scenes.Find("Camera").transform.position.y, 4);
        Run(80, None);
        // y 1 puts the bottom of the player's 1-high box at 0.5, the top of a tile laid at y 0.
        Assert.Equal(1f, At.y, 2);
    }

    [Fact]
    public void DownStandsStillPausesTheWalkAndRestores()
    {
        Open();
        Walk(30);
        float x = At.x, energy = Player.Energy, comfort = Player.ComfortLevel;
        Run(10, Down);
        Assert.Equal(x, At.x);
        Assert.False(Player.GetComponent<Animator>().enabled);
        Assert.Equal(energy + 1f, Player.Energy, 3);
        Assert.Equal(comfort + 10f, Player.ComfortLevel, 3);
        Run(1, None);
        Assert.True(Player.GetComponent<Animator>().enabled);
    }

    [Fact]
    public void StandingAtAnEatingStopFeedsAndWalkingSoonAfterHurts()
    {
        Open();
        StopHere("EatingStop");
        float stomach = Player.Stomach, bladder = Player.BladderLevel;
        Run(10, Down);
        // Nine feeding frames of 225/200 = 1.125 each make 10.125 in all.
        Assert.Equal(stomach + 9 * 225f / 200f, Player.Stomach, 3);
        Assert.Equal(bladder + 9f, Player.BladderLevel, 3);
        Assert.Contains("FoodSound", Engine.Played);
        float comfort = Player.ComfortLevel;
        Run(40, None);
        Assert.True(Player.ComfortLevel < comfort - 4f);
    }

    [Fact]
    public void StandingAtARestingStopSleeps()
    {
        Open();
        Walk(30);
        StopHere("RestingStop");
        float energy = Player.Energy;
        Run(3, Down);
        Assert.Equal(energy + 0.3f + 2f, Player.Energy, 3);
        Assert.Contains("SleepSound", Engine.Played);
    }

    [Fact]
    public void StandingAtAToiletEmptiesTheBladderAndOpensThePhone()
    {
        Open();
        Walk(30);
        StopHere("ToiletStop");
        float bladder = Player.BladderLevel;
        Run(5, Down);
        Assert.Equal(bladder + 0.02f - 4 * 0.1f, Player.BladderLevel, 3);
        Assert.Contains("ToiletSound", Engine.Played);
        Assert.True(Shown("MiniGame"));
        float x = At.x;
        Run(300, None);
        // Six balloons after 300 frames, which is 5 s.
        Assert.Equal(6, Alive<Balloon>());
        Assert.Equal(x, At.x);
        Run(1, Down);
        Assert.Equal(0, Alive<Balloon>());
    }

    [Fact]
    public void ClickingABalloonPopsIt()
    {
        Open();
        StopHere("ToiletStop");
        Run(2, Down);
        Run(70, None);
        // Only balloon clones carry a live SpriteRenderer, because the prefab is hidden.
        Assert.Equal(1, Alive<SpriteRenderer>());
        Engine.Played.Clear();
        // The engine clicks the first live Balloon whose SpriteRenderer is enabled.
        Run(1, None, "Balloon");
        Assert.Contains("PopSound", Engine.Played);
        Assert.Equal(0, Engine.Objects.Count(o => o.activeInHierarchy && o.GetComponent<SpriteRenderer>()?.enabled == true));
    }

    [Fact]
    public void ThePhoneClosesByClickOrEscapeAndWalkingResumes()
    {
        Open();
        StopHere("ToiletStop");
        Run(2, Down);
        Run(1, None, "Phone");
        Assert.Contains("CloseSound", Engine.Played);
        Assert.False(Shown("MiniGame"));
        float x = At.x;
        Run(5, None);
        Assert.True(At.x > x);
        Run(1, Down);
        Assert.True(Shown("MiniGame"));
        x = At.x;
        Run(1, new[] { KeyCode.Escape });
        Assert.False(Shown("MiniGame"));
        Assert.True(At.x > x);
    }

    [Fact]
    public void ABrickHoldsThePlayerUntilHeJumpsOutOfIt()
    {
        Open();
        StopHere("Brick", 1f);
        Run(20, None);
        float x = At.x;
        Run(10, None);
        Assert.True(Player.IsStuck);
        Assert.Equal(x, At.x);
        Run(1, Up);
        Run(40, None);
        Assert.False(Player.IsStuck);
        Assert.True(At.x > x + 1.5f);
    }

    [Fact]
    public void TheHazardCatchesAPlayerWhoStandsTooLong()
    {
        Open();
        // 550 frames is about 9.2 s of standing; the catch comes within the next 100.
        Run(550, Down);
        Assert.False(Shown("EndScreen"));
        Run(100, Down);
        Assert.Contains("DieSound", Engine.Played);
        Assert.True(Shown("EndScreen"));
    }

    [Fact]
    public void TheHudShowsTheScoreAndTheNeedsScaledToTheScreen()
    {
        Open();
        Assert.Equal("SCORE: 0", Scenes.Find("Score").GetComponent<Text>().text);
        Walk(50);
        foreach ((string bar, float fill) in new[] { ("Energy", Player.Energy / 100f), ("Hunger", Player.Stomach / 100f),
            ("Comfort", Player.ComfortLevel / 100f), ("Bladder", 1f - Player.BladderLevel / 100f) })
        {
            Image image = Scenes.Find(bar).GetComponent<Image>();
            Assert.Equal(fill, image.fillAmount, 4);
            Assert.Equal(1f - fill, image.color.r, 4);
            Assert.Equal(fill, image.color.g, 4);
        }
        Transform hud = Scenes.Find("HUD").transform;
        // 640 is a third of the stub's fixed Screen.width of 1920; 1080/3.5 ≈ 308.6 uses its
        // height.
        Assert.Equal(640f, hud.localPosition.x, 3);
        Assert.Equal(1080f / 3.5f, hud.localPosition.y, 3);
        Assert.Equal(0.8f, hud.localScale.x, 4);
        Run(570, None);
        // After 621 frames from load, about 10.35 s, the score reads 1.
        Assert.Equal("SCORE: 1", Scenes.Find("Score").GetComponent<Text>().text);
    }

    [Fact]
    public void TheClockTurnsAnHourEveryTenSecondsAndWrapsAtMidnight()
    {
        Open();
        TimeManager clock = Object.FindObjectOfType<TimeManager>();
        Run(610, None);
        // 611 frames from load; the hour hand reads -240, which is 8 × 30° clockwise, and the
        // minute hand reads -6.
        Assert.Equal(8, clock.CurrentHour);
        Assert.Equal(-240.0, Scenes.Angle(clock.Hours), 2);
        Assert.Equal(-6.0, Scenes.Angle(clock.Minutes), 2);
        Run(9600, Down);
        // 9600 frames are 160 s, or sixteen ten-second hours: 8 + 16 = 24, which wraps to 0.
        Assert.Equal(0, clock.CurrentHour);
    }

    [Fact]
    public void SpaceGoesBackToTheMenu()
    {
        Open();
        Run(1, new[] { KeyCode.Space });
        Assert.Equal("MainMenuScene", Engine.Scene);
        // Load has replaced the scene, so the menu's controller is found.
        Assert.NotNull(Object.FindObjectOfType<MiniGameController>());
    }

    // The rules that the jobs rest on.

    [Fact]
    public void TheMealFollowsTheHourAndAFullBladderEndsTheGameWhileEating()
    {
        Open();
        TimeManager clock = Object.FindObjectOfType<TimeManager>();
        StopHere("EatingStop");
        Run(1, Down);
        Assert.False(Shown("EndScreen"));
        Run(299, Down);
        Assert.True(Shown("EndScreen"));
        // Calories by hour from midnight: dangerous, breakfast, snack, lunch, snack, dinner, dangerous.
        int[] calories = { 100, 100, 100, 100, 100, 100, 100, 225, 225, 225, 225, 225, 750, 750, 225, 225, 225, 225, 300, 300, 100, 100, 100, 100 };
        for (int hour = 0; hour < 24; hour++)
        {
            int now = clock.CurrentHour;
            float stomach = Player.Stomach;
            Run(1, Down);
            // Each hour's first frame adds calories/200, for example 750/200 = 3.75 at hours 12
            // and 13; with 599 more frames, each pass spans 600 frames, or 10 s.
            Assert.Equal(calories[now] / 200f, Player.Stomach - stomach, 0.01f);
            Run(599, Down);
        }
    }

    [Fact]
    public void TheWeightedTileChoiceStaysWithinTheWeightsAndMakesTheFirstRarest()
    {
        Open();
        TileSpawner spawner = Object.FindObjectOfType<TileSpawner>();
        int[] counts = new int[4];
        for (int draw = 0; draw < 7000; draw++)
        {
            // Weights 1, 2, 2, 2 sum to 7, so 7000 draws expect about 1000 for index 0 and 2000
            // for each of the others; the ranges allow ±200 and ±300.
            counts[spawner.GetRandomWeightedIndex(new[] { 1, 2, 2, 2 })]++;
        }
        Assert.All(counts.Skip(1), count => Assert.InRange(count, 1700, 2300));
        Assert.InRange(counts[0], 800, 1200);
    }

    [Fact]
    public void TheHazardSpeedsUpOnlyWhileThePlayerWalks()
    {
        foreach ((KeyCode[] keys, float speed) in new[] { (Down, 0.01f), (None, 0.0101f) })
        {
            // Each pass reloads, so the hazard starts again from x -10.
            Open();
            Transform hazard = Scenes.Find("Responsibility").transform;
            Run(320, keys);
            float x = hazard.position.x;
            Run(1, keys);
            // One frame's step: 0.01 while standing, and 0.0101 after 321 frames of walking.
            Assert.Equal(speed, hazard.position.x - x, 5);
        }
    }
}
