/*
 * Drives the scene that GameScene builds through PlayerLoop one frame at a time. It checks what
 * the game's scripts leave in objects, statics, PlayerPrefs and the captured console, where
 * sounds, vibration and opened addresses appear as printed lines. Each frame is 0.02 s of the
 * player's clock, so Run(seconds) runs seconds / 0.02 frames, rounded. Many tests set
 * playerScript.num directly to reach a score without playing for it.
 */
using System;
using System.Buffers.Binary;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Each test loads the scene as the start does, with fresh statics and a fresh PlayerPrefs file, and
// drives it through the player loop. The tests share those statics, so they stay in one class, which
// xunit runs one test at a time. At timeScale 0.5 a second of game time is two of the player's clock.
public class JobTests
{
    /// <summary>
    /// Console output goes here, so tests search it for lines such as "sound Scross"; a test clears
    /// it to check a later step on its own.
    /// </summary>
    readonly StringWriter output = new StringWriter();
    static playerScript Player => GameScene.player;

    public JobTests()
    {
        // A new temporary folder for each test means no PlayerPrefs file or screenshot from
        // another test is present, and setting path drops the cached values.
        Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);
        PlayerPrefs.path = "playerprefs.txt";
        Console.SetOut(output);
        playerScript.num = 0;
        playerScript.gameRunning = false;
        colorshifter.shift = false;
        GameScene.Load();
        PlayerLoop.Frame();
    }

    static void RunUntil(Func<bool> done)
    {
        // Capped at 1000 frames, 20 s of the clock, so a condition that never holds ends the loop
        // and the next assertion fails instead of hanging.
        for (int n = 0; n < 1000 && !done(); n++) PlayerLoop.Frame();
    }

    // play, one second of game time, and the frames that start the generator.
    static void StartRun()
    {
        Player.play();
        PlayerLoop.Run(2.1f);
    }

    /// <summary>
    /// Single throws unless exactly one obstacle is active, so each call also asserts that.
    /// </summary>
    static GameObject Shown() => GameScene.obstacles.Single(o => o.activeSelf);

    // Starts a run and presses A until the shape matches the first obstacle, or doesn't.
    static GameObject FirstObstacle(bool match)
    {
        StartRun();
        var obstacle = Shown();
        // A press steps shape by one modulo 3 (see APressOrTouchStepsTheShapeOnce), so at most two
        // presses bring it to, or away from, the obstacle's position in this array.
        while ((Array.IndexOf(new[] { "cube", "circle", "triangle" }, obstacle.tag) == playerScript.shape) != match)
            PlayerLoop.Press(KeyCode.A);
        return obstacle;
    }

    [Fact]
    public void SStartsTheRunOneSecondLater()
    {
        PlayerLoop.Press(KeyCode.S);
        Assert.True(Player.mainmenu[5].GetComponent<Animator>().enabled && Player.GetComponent<Animator>().enabled);
        Assert.Contains("sound starts", output.ToString());
        // 95 frames after the press frame the panel still shows, and 10 frames later it is gone,
        // so the run starts between them.
        PlayerLoop.Run(1.9f);
        Assert.True(Player.startPanel.activeSelf);
        PlayerLoop.Run(0.2f);
        Assert.False(Player.startPanel.activeSelf);
        Assert.True(playerScript.gameRunning && Player.scoreGO.activeSelf && Player.numGO.activeSelf);
        Assert.True(Player.gen.GetComponent<generator>().enabled);
        Shown();
    }

    [Fact]
    public void APressOrTouchStepsTheShapeOnce()
    {
        int first = playerScript.shape;
        PlayerLoop.Press(KeyCode.A);
        Assert.Equal((first + 1) % 3, playerScript.shape);
        Assert.Contains("sound objchangesfx", output.ToString());
        output.GetStringBuilder().Clear();
        PlayerLoop.Touch();
        Assert.Equal((first + 2) % 3, playerScript.shape);
        // At the menu a touch steps the shape without the sound that A plays; during a run a touch
        // plays it.
        Assert.DoesNotContain("objchangesfx", output.ToString());
        StartRun();
        PlayerLoop.Touch();
        Assert.Contains("sound objchangesfx", output.ToString());
        Assert.Equal(new[] { playerScript.shape }, Enumerable.Range(0, 3).Where(n => Player.players[n].activeSelf));
    }

    [Fact]
    public void AMatchingObstacleScoresAndSetsTheHighScore()
    {
        var obstacle = FirstObstacle(match: true);
        RunUntil(() => playerScript.num > 0);
        Assert.Equal(1, playerScript.num);
        Assert.True(Player.passingparticle.activeSelf);
        Assert.Contains("sound Scross", output.ToString());
        Assert.Equal(obstacle.tag == "cube", output.ToString().Contains("sehi"));
        PlayerLoop.Run(1.1f);
        Assert.False(Player.passingparticle.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("highScore"));
        Assert.Equal(("1", "1"), (Player.scores.text, Player.highscore.text));
    }

    [Fact]
    public void AMismatchEndsTheRunAndShowsGameoverTwoSecondsLater()
    {
        // The stored 4 plus the run's 3 gives the 7 expected afterwards, so each run's score is
        // added to "score".
        PlayerPrefs.SetInt("score", 4);
        var obstacle = FirstObstacle(match: false);
        playerScript.num = 3;
        RunUntil(() => !playerScript.gameRunning);
        Assert.Contains("sound blst", output.ToString());
        Assert.Contains("vibrate", output.ToString());
        Assert.Equal("3", Player.scores2.text);
        Assert.Equal(7, PlayerPrefs.GetInt("score"));
        Assert.False(Player.gen.activeSelf || Player.scoreGO.activeSelf || Player.numGO.activeSelf || Player.players.Any(o => o.activeSelf));
        Assert.True(Player.blast.activeSelf && Player.GetComponent<camShake>().enabled);
        // 190 frames, then 15 more: the Gameover panel appears between 3.8 and 4.1 s of the clock
        // after the run ends, and by then the obstacle has been destroyed and removed from the
        // object list.
        PlayerLoop.Run(3.8f);
        Assert.DoesNotContain(obstacle, PlayerLoop.objects);
        Assert.False(Player.Gameover.activeSelf);
        PlayerLoop.Run(0.3f);
        Assert.True(Player.Gameover.activeSelf);
        Assert.False(Player.GetComponent<camShake>().enabled);
        // The ad count rose from 0 to 1 by the time the panel showed.
        Assert.Equal(1, PlayerPrefs.GetInt("ad"));
    }

    [Fact]
    public void ObstaclesRiseSpinAndHideAtTheTop()
    {
        StartRun();
        var first = Shown();
        var (height, turn) = (first.transform.position.y, first.transform.rotation);
        PlayerLoop.Run(0.2f);
        Assert.True(first.transform.position.y > height);
        // 0.1 s of game time at a rotationforce of 100 is 10 degrees, though a frame here is half a physics step.
        var now = first.transform.rotation;
        // For unit quaternions the absolute dot product is the cosine of half the angle between
        // them; the absolute value treats q and -q as the same rotation.
        float cos = MathF.Abs(turn.x * now.x + turn.y * now.y + turn.z * now.z + turn.w * now.w);
        Assert.Equal(10f, 2f * MathF.Acos(cos) * 180f / MathF.PI, 0.1f);
        first.transform.position = new Vector3(0f, 16.8f, 0f);
        PlayerLoop.Run(0.1f);
        Assert.False(first.activeSelf);
        Assert.Equal(1.998f, first.transform.position.y);
        PlayerLoop.Run(2.9f);
        Assert.NotEqual(first, Shown());
    }

    [Fact]
    public void TheGeneratorNeverShowsTheSameObstacleTwiceRunning()
    {
        StartRun();
        int last = -1;
        for (int n = 0; n < 40; n++)
        {
            RunUntil(() => GameScene.obstacles.Any(o => o.activeSelf));
            int shown = Array.IndexOf(GameScene.obstacles, Shown());
            Assert.NotEqual(last, shown);
            // Hiding the obstacle by hand also clears its coroutines, and the next pass waits for
            // the generator's next pick.
            GameScene.obstacles[last = shown].SetActive(false);
        }
    }

    [Fact]
    public void ObstacleSpeedChangesAtAMilestoneAndHoldsUntilTheNext()
    {
        StartRun();
        var body = Shown().GetComponent<Rigidbody>();
        PlayerLoop.Run(0.1f);
        // At fixedDeltaTime 0.02 a force of 150 gives a velocity of 3, checked to four decimal
        // places.
        Assert.Equal(150 * Time.fixedDeltaTime, body.velocity.y, 4);
        // 165 is 150 raised by a tenth at score 5; 6 is not a milestone, so the speed holds at
        // 3.3.
        playerScript.num = 5;
        PlayerLoop.Run(0.1f);
        Assert.Equal(165 * Time.fixedDeltaTime, body.velocity.y, 4);
        playerScript.num = 6;
        PlayerLoop.Run(0.1f);
        Assert.Equal(165 * Time.fixedDeltaTime, body.velocity.y, 4);
    }

    [Fact]
    public void TheCameraMovesDownAndRollsAtFive()
    {
        var camera = Player.mainCam.transform;
        float height = camera.position.y;
        PlayerLoop.Run(2f);
        Assert.Equal(height - 2f, camera.position.y, 1);
        Assert.Equal(0f, camera.rotation.z);
        playerScript.num = 5;
        PlayerLoop.Run(0.2f);
        Assert.True(camera.rotation.z > 0f);
    }

    [Fact]
    public void AMilestoneTakesItsColourAndOtherScoresLeaveIt()
    {
        var colors = Player.mainCam.GetComponent<colorshifter>();
        PlayerLoop.Run(2.2f);
        (playerScript.num, colorshifter.shift) = (5, true);
        PlayerLoop.Frame();
        Assert.True(colors.ColorChangeParticle.activeSelf);
        // Score 5 takes colorbank[1]; later, at 15, which is not a milestone, the background stays
        // as it was even with the flag set.
        Assert.Equal(colors.colorbank[1], Camera.main.backgroundColor);
        PlayerLoop.Run(0.3f);
        Assert.False(colors.ColorChangeParticle.activeSelf || colorshifter.shift);
        (playerScript.num, colorshifter.shift) = (15, true);
        PlayerLoop.Run(0.3f);
        Assert.Equal(colors.colorbank[1], Camera.main.backgroundColor);
    }

    [Fact]
    public void SettingsStoreSoundAndGraphicsAndShowTheirButtonsWhileOpen()
    {
        Player.setting();
        PlayerLoop.Frame();
        Assert.True(Player.settinganim.GetBool("setting"));
        Assert.True(Player.von.activeSelf && Player.graphicOff.activeSelf);
        Assert.False(Player.voff.activeSelf || Player.graphicOn.activeSelf);
        Player.volon();
        Player.graphi();
        // With sound off, vol is hidden, and every sound sits on it, so this press prints no
        // objchangesfx.
        PlayerLoop.Press(KeyCode.A);
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("sounds"), PlayerPrefs.GetInt("graphics")));
        Assert.True(Player.voff.activeSelf && Player.graphicOn.activeSelf);
        Assert.False(Player.vol.activeSelf || Player.von.activeSelf || Player.graphicOff.activeSelf);
        Assert.DoesNotContain("objchangesfx", output.ToString());
        Player.voloff();
        Player.graphi();
        Player.setting();
        PlayerLoop.Frame();
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("sounds"), PlayerPrefs.GetInt("graphics")));
        Assert.True(Player.vol.activeSelf);
        Assert.False(Player.von.activeSelf || Player.voff.activeSelf || Player.graphicOn.activeSelf || Player.graphicOff.activeSelf);
    }

    [Fact]
    public void ZDuringARunComesBackToTheMenu()
    {
        StartRun();
        playerScript.num = 3;
        PlayerLoop.Press(KeyCode.Z);
        PlayerLoop.Run(3f);
        Assert.Equal("0", Player.scores.text);
        Assert.True(Player.startPanel.activeSelf);
        Assert.False(playerScript.gameRunning || Player.gen.GetComponent<generator>().enabled);
        Assert.DoesNotContain(GameScene.obstacles, o => o.activeSelf);
    }

    [Fact]
    public void FWritesNumberedScreenshotsAtFourTimesTheScreenSize()
    {
        PlayerLoop.Press(KeyCode.F);
        PlayerLoop.Press(KeyCode.F);
        foreach (var png in new[] { "image0.png", "image1.png" }.Select(File.ReadAllBytes))
        {
            // A PNG opens with an 8-byte signature and then IHDR's 4-byte length and 4-byte type,
            // so width sits at byte 16 and height at byte 20: 360 × 4 = 1440 and 640 × 4 = 2560.
            Assert.Equal(Screen.width * 4, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)));
            Assert.Equal(Screen.height * 4, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20)));
        }
    }

    [Fact]
    public void EachLinkOpensAnAddress()
    {
        Player.moreapps();
        Player.fb();
        Player.rateus();
        // Distinct counts equal lines once, so the three links must open three different
        // addresses.
        Assert.Equal(3, output.ToString().Split('\n').Distinct().Count(l => l.StartsWith("open https://")));
    }

    [Fact]
    public void OutOfRangeStoredValuesAreResetAndTheHighScoreShown()
    {
        foreach (var (key, value) in new[] { ("ad", 7), ("graphics", 5), ("levels", -3), ("score", -4), ("highScore", 9) })
            PlayerPrefs.SetInt(key, value);
        GameScene.Load();
        PlayerLoop.Run(0.04f);
        // Each out-of-range value is set back, "levels" to 1 and the others to 0, while a high
        // score of 9 is kept and shown.
        Assert.Equal(new[] { 0, 0, 1, 0 }, new[] { "ad", "graphics", "levels", "score" }.Select(PlayerPrefs.GetInt));
        Assert.Equal("9", Player.highscore.text);
        PlayerPrefs.SetInt("ad", 3);
        PlayerLoop.Frame();
        // A value written after loading is reset one frame later, so the check runs in every
        // frame, not only at start.
        Assert.Equal(0, PlayerPrefs.GetInt("ad"));
    }

    [Fact]
    public void TheHighScoreOnlyRises()
    {
        PlayerPrefs.SetInt("highScore", 9);
        playerScript.num = 3;
        PlayerLoop.Frame();
        // A lower score leaves the stored best alone; a higher one replaces it on the next frame.
        Assert.Equal(9, PlayerPrefs.GetInt("highScore"));
        playerScript.num = 10;
        PlayerLoop.Frame();
        Assert.Equal(10, PlayerPrefs.GetInt("highScore"));
    }
}
