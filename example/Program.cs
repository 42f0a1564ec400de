// Plays the host: loads the level, runs typed commands and prints the state after each.
using System;
using System.Linq;
using TMPro;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        bool running = true;
        // Application.Quit only raises this event, so this flag is what ends the loop once the
        // command that quit has run.
        Application.quitting += () => running = false;
        Level.Load();
        string line;
        // The loop also ends at the end of input, when ReadLine returns null.
        while (running && (line = Console.ReadLine()) != null)
        {
            Run(line);
            Console.WriteLine(State());
        }
    }

    public static void Run(string line)
    {
        // Repeated spaces are dropped, so "run  5" still has "5" as its second word; an empty line
        // has no words, so command is null and falls to the default case.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.FirstOrDefault();
        // Looked up before the command runs, so touch and enter use whichever ball is active at
        // that moment; null when none is.
        var ball = GameObject.FindGameObjectsWithTag("MainBall").FirstOrDefault();
        // The second word names the target of touch, leave, enter and click; it is looked up for
        // every command but only those four use it.
        var target = GameObject.Find(words.ElementAtOrDefault(1));
        switch (command)
        {
            case "axis":
                // axis needs two numbers: a missing one throws IndexOutOfRangeException, and text
                // that is not a number throws FormatException.
                Input.axes["Horizontal"] = float.Parse(words[1]);
                Input.axes["Vertical"] = float.Parse(words[2]);
                return;
            case "jump":
                // Frame moves pressed into down, so Jump counts as pressed during the next frame
                // only.
                Input.pressed.Add("Jump");
                return;
            case "run":
                // run n advances n frames; zero or a negative count runs none.
                for (int i = int.Parse(words[1]); i > 0; i--) Engine.Frame();
                return;
            case "touch": case "leave": case "enter": case "click":
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                return;
        }
        if (target == null)
        {
            Console.WriteLine("no such object: " + line);
        }
        else if (command == "click")
        {
            // A click needs no ball, so it is handled before the ball check.
            Engine.Send(target, "onClick");
        }
        else if (ball == null)
        {
            Console.WriteLine("there is no ball");
        }
        else if (command == "enter")
        {
            Engine.Send(target, "OnTriggerEnter", ball.GetComponent<Collider>());
        }
        else
        {
            // touch and leave deliver the collision to both sides, first the ball and then the
            // target, each Collision naming the other object.
            string message = command == "touch" ? "OnCollisionEnter" : "OnCollisionExit";
            Engine.Send(ball, message, new Collision { gameObject = target });
            Engine.Send(target, message, new Collision { gameObject = ball });
        }
    }

    static string State()
    {
        var ball = GameObject.FindGameObjectsWithTag("MainBall").FirstOrDefault();
        var body = ball?.GetComponent<Rigidbody>();
        var camera = Get<Transform>("Main Camera");
        var tile = Get<Animator>("Tile");
        var bell = Get<AudioSource>("Bell");
        // The ball line is skipped when no active ball exists, because body would then be null;
        // every other Get assumes its object is found and active, and the GameOver window reads as
        // hidden whenever Find cannot find it active.
        return (ball == null ? "ball: none" : $"ball: at {ball.transform.position}, velocity {body.velocity}, spin {body.angularVelocity}")
            + $"\nclock: {Get<TMP_Text>("Time").text}"
            + $"\nresult window: {(GameObject.Find("GameOver") == null ? "hidden" : "shown")}, {Get<TMP_Text>("Result").text}"
            + $"\ncamera: at {camera.position}, facing {camera.forward}"
            + $"\nfollower: at {Get<Transform>("Follower").position}"
            + $"\nwatcher: facing {Get<Transform>("Watcher").forward}"
            + $"\ntile: Direction {tile.GetFloat("Direction")}, clip time {tile.GetCurrentAnimatorStateInfo(0).normalizedTime:F2}"
            + $"\nbumper: {Get<MeshRenderer>("Bumper").material?.name}"
            + $"\nbell: pitch {bell.pitch:F2}, {(bell.isPlaying ? "playing" : "silent")}"
            + $"\ncrack: {Get<CrackReveal>("Crack").material.GetFloat("_CrackAmount"):F2}";
    }

    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
}
