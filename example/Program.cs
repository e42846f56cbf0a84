// The start: does the engine's part for the game's scripts on the stand-in. It builds the scene
// named on the command line (default: the logo), runs the frame loop and reads the player's input
// from standard input, one line each; it prints what the stand-in logs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

static class Program {
    const string usage = "commands: tap X Y (screen pixels from bottom left) | click X Y (GUI pixels from top left) | escape | wait SECONDS | touch NAME | leave NAME | stars | close | list | quit";

    static void Main(string[] args) {
        Host.sceneBuilder = Scenes.Build;
        Host.Load(args.Length > 0 ? args[0] : Scenes.logo);
        Console.WriteLine(usage);
        string line;
        while ((line = Console.ReadLine()) != null) {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try {
                if (words.Length == 0) continue;
                if (words[0] == "quit") return;
                Command(words[0], words.Skip(1).ToArray());
            } catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException) {
                Console.WriteLine(usage);
            }
        }
    }

    static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

    // Each input is followed by 0.1 s of play, so that its effect shows.
    static void Command(string command, string[] args) {
        switch (command) {
            case "tap": Host.Tap(new Vector2(Number(args[0]), Number(args[1]))); Host.Run(0.1f); break;
            case "click": Host.Click(new Vector2(Number(args[0]), Number(args[1]))); Host.Run(0.1f); break;
            case "escape": Host.Key(KeyCode.Escape); Host.Run(0.1f); break;
            case "wait": Host.Run(Number(args[0])); break;
            case "touch":
            case "leave":
                GameObject other = GameObject.Find(string.Join(" ", args));
                if (other == null) Console.WriteLine("no active object named " + string.Join(" ", args));
                else Scenes.Contact(GameObject.FindWithTag(Tags.guy), other, command == "touch");
                Host.Run(0.1f);
                break;
            case "stars":
            case "close":
                if (Camera_newGUI.instance == null) Console.WriteLine("no rating panel in this scene");
                else if (command == "stars") Camera_newGUI.instance.OnGiveStars();
                else Camera_newGUI.instance.OnHide();
                Host.Run(0.1f);
                break;
            case "list": List(); break;
            default: Console.WriteLine(usage); break;
        }
    }

    // Every object with its position, where it shows on screen if it can be tapped, and the state
    // of its components; then the texts that the GUI drew.
    static void List() {
        Console.WriteLine("scene " + Application.loadedLevelName + ", time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture));
        foreach (GameObject g in Host.Objects) {
            int depth = 0;
            for (Transform p = g.transform.parent; p != null; p = p.parent) depth++;
            string text = new string(' ', depth * 2) + g.name + (g.tag != "Untagged" ? " [" + g.tag + "]" : "")
                + (g.activeInHierarchy ? "" : " (inactive)") + " at " + g.transform.position;
            if (g.GetComponent<Collider>() != null && Camera.main != null) {
                Vector2 screen = Host.ScreenPoint(g.transform.position);
                text += string.Format(CultureInfo.InvariantCulture, " tap {0:0} {1:0}", screen.x, screen.y);
            }
            Console.WriteLine(text + ":" + string.Concat(States(g)));
        }
        Console.WriteLine("GUI: " + string.Join(" | ", Host.labels));
    }

    static IEnumerable<string> States(GameObject g) {
        foreach (Component c in g.GetComponents(typeof(Component)).Where(c => !(c is Transform))) {
            string state = " " + c.GetType().Name;
            if (c is Behaviour b && !b.enabled || c is Renderer r && !r.enabled || c is Collider k && !k.enabled) state += " off";
            if (c is Rigidbody body) state += " velocity " + body.velocity;
            if (c is TextMesh mesh) state += " \"" + mesh.text + "\"";
            if (c is AudioSource audio && audio.isPlaying || c is Animation animation && animation.isPlaying) state += " playing";
            if (c is MeshFilter filter) state += " heights " + string.Join(" ", filter.mesh.vertices.Select(v => v.y.ToString("0.00", CultureInfo.InvariantCulture)));
            if (c is Animator animator && animator.GetBool("show")) state += " show";
            yield return state;
        }
    }
}
