// Loads scene 0, then runs one command a line from standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    static void Main()
    {
        // Invariant culture makes float.Parse read a dot as the decimal point and makes Show print
        // one, whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        // LoadScene only records the index; the Frame below builds the menu at its end, so the
        // menu's scripts first get Start in the next frame a command runs.
        SceneManager.LoadScene(0);
        Engine.Frame();
        string line;
        // The loop stops at end of input or once Application.Quit has set hasQuit.
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            try
            {
                // Repeated spaces are dropped; a blank line leaves no words, so words[0] throws
                // and the catch below reports it like any bad command.
                Run(line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception e)
            {
                Console.WriteLine("cannot run '" + line + "': " + e.Message);
            }
        }
    }

    static void Run(string[] words)
    {
        switch (words[0])
        {
            case "mouse":
                Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
                break;
            case "hold":
            case "release":
                // Neither hold nor release advances a frame; holding a key that is already held
                // does not mark it down again.
                Input.SetKey(Key(words[1]), words[0] == "hold");
                break;
            case "press":
                // press spans exactly one frame: GetKeyDown sees the key during it, and the
                // release afterwards clears the held state.
                Input.SetKey(Key(words[1]), true);
                Engine.Frame();
                Input.SetKey(Key(words[1]), false);
                break;
            case "scroll":
                // Frame resets scroll to 0 at its end, so a scroll reaches scripts in this one
                // frame only.
                Input.scroll = float.Parse(words[1]);
                Engine.Frame();
                break;
            case "wait":
                // The frame count is the seconds divided by the fixed 0.02 step, rounded: wait 0.5
                // gives 25 frames, and wait 0 or a negative time gives none.
                for (int i = (int)Math.Round(float.Parse(words[1]) / Time.deltaTime); i > 0; i--)
                {
                    Engine.Frame();
                }
                break;
            case "show":
                Engine.Objects.ToList().ForEach(Show);
                break;
            case "play":
                Button<GoToScene>().SwitchScene(int.Parse(words[1]));
                Engine.Frame();
                break;
            case "exit":
                Button<ExitGame>().Quit();
                break;
            default:
                throw new ArgumentException("unknown command");
        }
    }

    /// <summary>
    /// Names must match a KeyCode member exactly (E, Mouse0, Mouse1); any other name throws, and
    /// Main reports it.
    /// </summary>
    static KeyCode Key(string name) => (KeyCode)Enum.Parse(typeof(KeyCode), name);

    // The menu's buttons; other scenes have none.
    static T Button<T>() where T : Component => Engine.Objects.Select(o => o.GetComponent<T>()).FirstOrDefault(b => b) ?? throw new ArgumentException("no button here");

    static void Show(GameObject o)
    {
        Image image = o.GetComponent<Image>();
        LineRenderer circle = o.GetComponent<LineRenderer>();
        MeshRenderer background = o.GetComponent<MeshRenderer>();
        Camera camera = o.GetComponent<Camera>();
        // A missing Image or LineRenderer makes ?. yield null, which tests false; the radius is
        // the first point's distance from (0, 0), in whatever space the points were stored.
        Console.WriteLine("{0} ({1:0.##}, {2:0.##}) {3:0.#} deg{4}{5}{6}{7}", o.name, o.transform.position.x, o.transform.position.y, o.transform.rotation.eulerAngles.z,
            image?.sprite ? " sprite " + image.sprite.name : "",
            circle?.positionCount > 0 ? string.Format(" circle of {0} points, radius {1:0.##}", circle.positionCount, Vector2.Distance(circle.GetPosition(0), Vector2.zero)) : "",
            background ? string.Format(" texture offset ({0:0.###}, {1:0.###})", background.material.mainTextureOffset.x, background.material.mainTextureOffset.y) : "",
            camera ? " camera size " + camera.orthographicSize : "");
    }
}
