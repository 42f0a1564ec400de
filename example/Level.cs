// Plays the host's part: builds the scene that a Unity scene file would hold and wakes it.
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;

public static class Level
{
    public static void Load()
    {
        // Clearing the engine's object list and the input axes first gives each call a fresh
        // scene, so objects left from an earlier load can no longer be found by name or tag.
        Engine.objects.Clear();
        Input.axes.Clear();
        var ball = new GameObject("MainBall") { tag = "MainBall" };
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<Collider>();
        ball.AddComponent<BallController>();
        // Inactive, so the Awake loop below, frames, Find and tag searches all skip this ball; the
        // manager reaches it only through its mainBall field.
        ball.SetActive(false);

        var manager = new GameObject("#GameManager").AddComponent<GameManager>();
        // Set finds the field by its exact name, so a field that is renamed or missing makes
        // GetField return null and the SetValue call throw.
        Set(manager, "mainBall", ball);
        Set(manager, "gameTimeText", new GameObject("Time").AddComponent<TMP_Text>());
        Set(manager, "finalTimeText", new GameObject("Result").AddComponent<TMP_Text>());
        Set(manager, "gameOverWindow", new GameObject("GameOver"));
        manager.BallSpawnPos = Make("BallSpawnPos", 0, 1, 0).transform;

        Set(new GameObject("Main Camera").AddComponent<CameraBehaviour>(), "PlayerName", "MainBall");
        Set(Make("Follower", 0, 3, -3).AddComponent<Pursue>(), "PlayerName", "MainBall");
        var finish = Make("Finish", 0, 0, 20);
        finish.AddComponent<FinalScript>();
        // From (20, 0, 20), the finish at (0, 0, 20) lies straight along -x, which gives the
        // facing (-1, 0, 0) that the tests expect of the watcher.
        Make("Watcher", 20, 0, 20).AddComponent<Observation>().Target = finish;
        new GameObject("Drain").AddComponent<Drain>();

        var tile = new GameObject("Tile");
        tile.AddComponent<BoxCollider>();
        tile.AddComponent<Animator>();
        tile.AddComponent<Tile>();

        var bumper = new GameObject("Bumper");
        bumper.AddComponent<MeshRenderer>();
        bumper.AddComponent<Collider>();
        var highlighter = bumper.AddComponent<Highlighter>();
        Set(highlighter, "originalMaterial", new Material { name = "Original" });
        Set(highlighter, "highlightedMaterial", new Material { name = "Highlighted" });

        var bell = new GameObject("Bell");
        bell.AddComponent<AudioSource>();
        bell.AddComponent<SoundScript>();
        new GameObject("Crack").AddComponent<CrackReveal>().material = new Material { name = "Crack" };
        var stone = new GameObject("Stone");
        stone.AddComponent<MeshRenderer>().material = new Material { name = "Stone" };
        stone.AddComponent<DestroyStone>();
        new GameObject("Restart").AddComponent<ButtonRestart>();
        new GameObject("Exit").AddComponent<ButtonExit>();

        // Awake reaches only active objects, so the ball template gets none; Start is left to the
        // first Frame or Send, which call it on each active component not yet started.
        foreach (var o in Engine.objects.Where(o => o.activeSelf))
        {
            o.SendMessage("Awake");
        }
        // Runs last, after every active component has had its Awake.
        manager.CreateMainBall();
    }

    static GameObject Make(string name, float x, float y, float z)
    {
        var o = new GameObject(name);
        o.transform.position = new Vector3(x, y, z);
        return o;
    }

    // Sets a [SerializeField] field as the scene loader does.
    static void Set(object component, string field, object value)
    {
        // NonPublic | Instance matches private, protected and internal instance fields declared on
        // the component's own type; a public field or a private one inherited from a base class is
        // not found here.
        component.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(component, value);
    }
}
