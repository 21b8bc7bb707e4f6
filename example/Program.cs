// The start: does Unity's part for LudoPinball and no more. It builds the scenes in code (Scenes.cs), runs the
// stand-in's player loop and plays the commands that a player types, one a line, on standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// The spot where a touch began with "touch" and that "lift" has not yet ended; while it is
    /// set, each step without its own touches reports it there as a stationary touch.
    /// </summary>
    static Vector2? finger;

    /// <summary>
    /// Level 0 is the menu. The loop stops at the end of input, or once Application.Quit has set
    /// PlayerLoop.quit, which is checked before each line is read.
    /// </summary>
    public static void Main()
    {
        Scenes.Register();
        PlayerLoop.Load(0);
        for (string line; !PlayerLoop.quit && (line = Console.ReadLine()) != null;)
            Do(line);
    }

    public static void Do(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.FirstOrDefault(), rest = string.Join(' ', words.Skip(1));
        GameObject named = GameObject.scene.Find(g => g.name == words.ElementAtOrDefault(1));
        // The ball is the first object whose name ends in "(Clone)", that is, one made by
        // Object.Instantiate from a prefab.
        GameObject ball = GameObject.scene.Find(g => g.name.EndsWith("(Clone)"));
        // Only "stay" takes a count: "stay ramp 5" sends OnTriggerStay in five steps, and every
        // other command uses 1.
        int count = words.Length > 2 && command == "stay" ? int.Parse(words[2]) : 1;
        bool withBall = new[] { "hit", "enter", "stay", "exit" }.Contains(command);
        if ((withBall || command == "tap" || command == "show") && named is null)
        {
            Console.WriteLine("no object " + words.ElementAtOrDefault(1));
            return;
        }
        if (withBall && ball is null)
        {
            Console.WriteLine("no ball on the table");
            return;
        }
        switch (command)
        {
            case "step": Steps(words.Length > 1 ? int.Parse(words[1]) : 1); break;
            case "tap":
                // Inverts Camera.ScreenPointToRay, which maps one world unit to a pixel with the
                // camera at the screen's centre. In the menu, the camera is at (240, 400) and
                // "quit" is at (320, 250), so seen is (80, -150) and the point is (320, 250).
                Vector3 seen = named.transform.position - Camera.main.transform.position;
                Vector2 point = new Vector2(seen.x + Screen.width / 2f, seen.y + Screen.height / 2f);
                // A tap spans two steps: the touch begins in one step and ends in the next.
                Step(new Touch { phase = TouchPhase.Began, position = point });
                Step(new Touch { phase = TouchPhase.Ended, position = point });
                break;
            case "touch":
                finger = new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
                Step(new Touch { phase = TouchPhase.Began, position = finger.Value });
                break;
            case "lift":
                Step(new Touch { phase = TouchPhase.Ended, position = finger ?? new Vector2() });
                finger = null;
                break;
            case "key":
                // The key is held for exactly one step, then released.
                Input.keys.Add(Enum.Parse<KeyCode>(rest));
                Steps(1);
                Input.keys.Clear();
                break;
            // GUI.Button with this text returns true once, in this step's OnGUI.
            case "click": GUI.pressed.Add(rest); Steps(1); break;
            case "type": GUI.nextText = rest; Steps(1); break;
            case "slide": GUI.nextSlider = float.Parse(rest, CultureInfo.InvariantCulture); Steps(1); break;
            case "pick": GUI.nextGrid = int.Parse(rest); Steps(1); break;
            case "hit":
                Vector3 speed = new Vector3(0, 0, words.Length > 2 ? float.Parse(words[2], CultureInfo.InvariantCulture) : 0);
                // The speed runs along z only and is zero with no third word. Both sides get
                // OnCollisionEnter, queued and then delivered in the physics of the step that
                // follows.
                PlayerLoop.Send(named, "OnCollisionEnter", new Collision { gameObject = ball, relativeVelocity = speed });
                PlayerLoop.Send(ball, "OnCollisionEnter", new Collision { gameObject = named, relativeVelocity = speed });
                Steps(1);
                break;
            case "enter" or "stay" or "exit":
                // Stops early once the ball is destroyed, since a destroyed object compares equal
                // to null.
                for (int i = 0; i < count && ball != null; i++)
                {
                    PlayerLoop.Send(named, "OnTrigger" + char.ToUpper(command[0]) + command.Substring(1), ball.collider);
                    Steps(1);
                }
                break;
            case "show":
                Steps(1);
                Rigidbody body = named.rigidbody;
                Console.WriteLine(named.name + ": position " + named.transform.position + ", active " + named.active
                    + (named.renderer is Renderer renderer ? ", material " + renderer.material : "")
                    + (body is null ? "" : ", velocity " + body.velocity + ", spin " + body.angularVelocity));
                break;
            default:
                Console.WriteLine("commands: step [N], tap NAME, touch X Y, lift, key NAME, click TEXT, type TEXT, slide V, pick N,"
                    + " hit NAME [SPEED], enter NAME, stay NAME [N], exit NAME, show NAME");
                return;
        }
        // After each known command, shows what the last OnGUI drew and every TextMesh's text; the
        // help text returns before this.
        if (GUI.drawn.Count > 0)
            Console.WriteLine("GUI: " + string.Join(" | ", GUI.drawn.Select(d => d.kind + " \"" + d.text + "\"")));
        var texts = GameObject.scene.Where(g => g.GetComponent<TextMesh>() is TextMesh).Select(g => g.name + " \"" + g.GetComponent<TextMesh>().text + "\"");
        if (texts.Any())
            Console.WriteLine("Text: " + string.Join(" | ", texts));
    }

    static void Steps(int count)
    {
        for (int i = 0; i < count; i++)
            Step();
    }

    // One step, with the given touches, else the finger that rests on the screen.
    static void Step(params Touch[] touches)
    {
        // Given touches win; otherwise the resting finger is used, else there is no touch at all.
        Input.touches = touches.Length > 0 || finger is null ? touches : new[] { new Touch { phase = TouchPhase.Stationary, position = finger.Value } };
        PlayerLoop.Step();
    }
}
