/*
 * Tests the example scene by driving it with the same text commands the console host reads. Each
 * test starts a scene with Level.Load, either directly or through Load or Log, then passes
 * commands to Program.Run and checks positions, texts and component state. Play runs more commands
 * on the current scene and returns the active ball, so tests can act in steps; Log also captures
 * whatever gets printed. Scene, input and clock live in static engine classes, so each new Load
 * replaces the scene built by the previous test.
 */
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

// One scene at a time: the tests stay in one class, run in turn.
public class GameTests
{
    static GameObject Play(params string[] commands)
    {
        foreach (var command in commands) Program.Run(command);
        return GameObject.FindGameObjectsWithTag("MainBall").FirstOrDefault();
    }

    static GameObject Load(params string[] commands)
    {
        Level.Load();
        return Play(commands);
    }

    static string Log(params string[] commands)
    {
        var log = new StringWriter();
        // Output goes to this writer from here on, so the log holds what Run prints and what
        // Debug.Log writes during these commands.
        Console.SetOut(log);
        Load(commands);
        return log.ToString();
    }

    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    static float Clock() => float.Parse(Get<TMP_Text>("Time").text);
    /// <summary>
    /// A tolerance of 0.001 on the distance absorbs float rounding in positions summed over many
    /// frames.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 1e-3f);

    [Fact]
    public void BallRollsKeepsRollingAndJumps()
    {
        var ball = Load("axis 1 0", "run 10");
        var body = ball.GetComponent<Rigidbody>();
        // A negative z spin becomes +x motion through Step's roll term (-angularVelocity.z, 0,
        // angularVelocity.x) * 0.5, while z stays exactly 0.
        Assert.True(body.angularVelocity.z < 0 && ball.transform.position.x > 0 && ball.transform.position.z == 0);
        Play("axis 0 1", "run 10");
        // By the same roll term, a positive x spin moves the ball toward +z.
        Assert.True(body.angularVelocity.x > 0 && ball.transform.position.z > 0);
        var before = ball.transform.position;
        Play("axis 0 0", "run 10", "jump", "run 1");
        // With input at zero the ball still rolls on its spin, so x keeps growing; the queued jump
        // takes effect in the next frame, and its upward velocity is expected to be exactly 5.
        Assert.True(ball.transform.position.x > before.x && body.velocity.y == 5);
    }

    [Fact]
    public void ClockCountsFromTheSpawn()
    {
        Load("run 50");
        // 50 frames of 0.02 s make a clock of 1.0, checked to three decimals.
        Assert.Equal(1, Clock(), 3);
    }

    [Fact]
    public void CameraChasesTheBallAndTheRespawnedOne()
    {
        // Expected camera position relative to the ball; the negated unit vector of this offset,
        // about (0, -0.23, 0.97), is the facing that looks back at the ball.
        var offset = new Vector3(0, 1.2f, -5);
        var ball = Load("axis 1 0", "run 20");
        var camera = GameObject.Find("Main Camera").transform;
        Near(ball.transform.position + offset, camera.position);
        Near(offset * (-1 / offset.magnitude), camera.forward);
        // One frame after the drain, the camera must already sit at the same offset from the new
        // ball.
        Near(Play("touch Drain", "run 1").transform.position + offset, camera.position);
    }

    [Fact]
    public void DrainPlacesANewBallAtTheSpawnPoint()
    {
        Assert.Contains("Шар попал в Дрейн", Log("axis 1 0", "run 20", "touch Drain", "axis 0 0"));
        // Single requires the old ball to be gone and exactly one new ball to exist, at the spawn
        // point (0, 1, 0) that Level.Load set.
        Near(new Vector3(0, 1, 0), GameObject.FindGameObjectsWithTag("MainBall").Single().transform.position);
        Play("run 1");
        // One frame after the respawn the clock reads one deltaTime, so it restarts with the new
        // ball.
        Assert.Equal(Time.deltaTime, Clock(), 3);
    }

    [Fact]
    public void FinishShowsTheResultAndRemovesTheBall()
    {
        var ball = Load("run 10", "enter Finish");
        Assert.Equal("RESULT: " + Get<TMP_Text>("Time").text + " seconds", Get<TMP_Text>("Result").text);
        Assert.NotNull(Play("run 4"));
        // The ball is still there 4 frames (0.08 s) after the finish and gone after 6 (0.12 s),
        // which pins its delayed removal between those two times.
        Assert.Null(Play("run 2"));
    }

    [Fact]
    public void RestartHidesTheWindowAndPlacesANewBall()
    {
        Near(new Vector3(0, 1, 0), Load("enter Finish", "run 10", "click Restart").transform.position);
        Assert.Null(GameObject.Find("GameOver"));
        Play("run 1");
        Assert.Equal(Time.deltaTime, Clock(), 3);
    }

    [Fact]
    public void ExitQuits()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        Load("run 1", "click Exit");
        // The handler stays attached to the static event after this test ends.
        Assert.True(quit);
    }

    [Fact]
    public void TileSinksWhileTouchedAndRisesAfter()
    {
        Load("run 1", "touch Tile", "run 1");
        var tile = Get<Animator>("Tile");
        // The touch sets Direction to 1; 60 frames (1.2 s) later it should be back at 0, with the
        // one-second clip run past its end.
        Assert.Equal(1, tile.GetFloat("Direction"));
        Play("run 60");
        Assert.True(tile.GetFloat("Direction") == 0 && tile.GetCurrentAnimatorStateInfo(0).normalizedTime > 1);
        Play("leave Tile", "run 1");
        Assert.Equal(-1, tile.GetFloat("Direction"));
        Play("run 60");
        // Leaving sets Direction to -1, which plays the clip backward until normalizedTime drops
        // below 0.
        Assert.True(tile.GetFloat("Direction") == 0 && tile.GetCurrentAnimatorStateInfo(0).normalizedTime < 0);
    }

    [Fact]
    public void BumperLightsWhileTouched()
    {
        Load("run 1", "touch Bumper");
        Assert.Equal("Highlighted", Get<MeshRenderer>("Bumper").material.name);
        Play("leave Bumper");
        Assert.Equal("Original", Get<MeshRenderer>("Bumper").material.name);
    }

    [Fact]
    public void BellRingsAtARandomPitch()
    {
        Load("run 1", "enter Bell");
        var bell = Get<AudioSource>("Bell");
        Assert.True(bell.isPlaying);
        // The pitch is expected in the range 0.8 to 1.5.
        Assert.InRange(bell.pitch, 0.8f, 1.5f);
    }

    [Fact]
    public void CrackSpreadsOverFiveSeconds()
    {
        Load("run 125");
        var crack = Get<CrackReveal>("Crack").material;
        // 125 frames of 0.02 s are 2.5 s, half of five seconds, so the amount should be 0.5; 200
        // more frames bring it to 1.
        Assert.Equal(0.5f, crack.GetFloat("_CrackAmount"), 3);
        Play("run 200");
        Assert.Equal(1, crack.GetFloat("_CrackAmount"));
    }

    [Fact]
    public void FollowerMovesTowardTheBallAndStaysWhenItIsGone()
    {
        Level.Load();
        var follower = GameObject.Find("Follower").transform;
        var start = follower.position;
        var ball = Play("run 1").transform.position;
        // In one frame the follower should get 0.06 closer, which is 3 units per second at a
        // deltaTime of 0.02.
        Assert.Equal((start - ball).magnitude - 0.06f, (follower.position - ball).magnitude, 4);
        Play("enter Finish", "run 6");
        var stopped = follower.position;
        Play("run 5");
        // Once the finish has removed the ball, the follower must not move.
        Assert.Equal(stopped, follower.position);
    }

    [Fact]
    public void WatcherFacesTheFinish()
    {
        Load("run 1");
        Near(new Vector3(-1, 0, 0), GameObject.Find("Watcher").transform.forward);
    }

    [Fact]
    public void FramesLogNoException()
    {
        // Engine.Call logs an exception thrown by a script as its type name and message, so any
        // such name containing "Exception" would appear here.
        Assert.DoesNotContain("Exception", Log("run 5"));
    }
}
