/*
 * Stands in for the engine loop. Main sets the save folder and a fixed seed, registers the scenes,
 * loads the splash screen and runs one frame. After that, each console line is split into words
 * and handed to Run, and one frame follows each command. Run handles wait, tilt, key, touch, bike
 * and screen itself; any other word goes to Tap, which calls a matching public method on an active
 * script. The loop stops on "quit", at the end of input, or when Engine reports a quit request.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: loads the splash screen, then runs one typed command a line and one
/// frame after each.
/// </summary>
public static class Program {
    public static void Main() {
        // One save folder for every run, as on a device, so progress stays; a fixed seed, so that a
        // new game plays the same each time.
        string product = "Bike Trial";
        // The folder is named after the product under the user's local application data.
        Engine.SetApplication(product, Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), product));
        Engine.Seed(3);
        GameScenes.Register();
        SceneManager.LoadScene(Scenes.SplashScreen.ToString());
        Engine.Frame();
        string line;
        // QuitRequested is checked before reading, so no line is consumed once the game asks to
        // quit.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit") {
            if (Console.IsInputRedirected) {
                // Echoing piped input keeps each command beside its output in the transcript.
                Console.WriteLine("> " + line);
            }
            // Extra spaces are dropped: "  wait   2" gives ["wait", "2"]; a blank line gives no
            // words, yet a frame still runs.
            Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            Engine.Frame();
        }
    }

    public static void Run(string[] words) {
        if (words.Length == 0) {
            return;
        }
        // Only the second word is passed on; the bike command also reads a third.
        string argument = words.Length > 1 ? words[1] : null;
        switch (words[0]) {
            case "wait":
                Engine.Run(Number(argument));
                break;
            case "tilt":
                Engine.Tilt(new Vector3(Number(argument), 0f, 0f));
                break;
            case "key":
                if (Enum.TryParse(argument, out KeyCode key)) {
                    Engine.PressKey(key);
                } else {
                    Console.WriteLine("No such key: " + argument);
                }
                break;
            case "touch":
                Touch(argument);
                break;
            case "bike":
                // A missing field name becomes "", which matches no field and falls through to the
                // usage message, as does any field that is not a bool.
                FieldInfo field = typeof(controlHub).GetField(argument ?? "");
                if (field != null && field.FieldType == typeof(bool) && words.Length > 2 && bool.TryParse(words[2], out bool value)) {
                    field.SetValue(UnityEngine.Object.FindObjectOfType<controlHub>(), value);
                } else {
                    Console.WriteLine("Usage: bike canJump|crashed true|false");
                }
                break;
            case "screen":
                foreach (Text text in Engine.Active<Text>()) {
                    Console.WriteLine("  " + text.name + ": " + text.text);
                }
                foreach (GDK_PlayerSelection selection in Engine.Active<GDK_PlayerSelection>()) {
                    Console.WriteLine("  Bike preview: frame " + selection._frameMat.mainTexture.name + ", rim " + selection._rimMat.mainTexture.name);
                }
                // What the bike's physics is given.
                foreach (controlHub hub in Engine.Active<controlHub>()) {
                    // Invariant culture keeps a point as the decimal mark in the printed values.
                    Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  Bike: steering {0}, throttle {1}, brake {2}, restart {3}, full restart {4}",
                        hub.Horizontal, hub.Vertical, OnOff(hub.rearBrakeOn), OnOff(hub.restartBike), OnOff(hub.fullRestartBike)));
                }
                // Fully transparent images are left out.
                foreach (Image image in Engine.Active<Image>().Where(i => i.color.a > 0f)) {
                    Console.WriteLine("  " + image.name + " filled " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
                }
                break;
            default:
                Tap(words[0], argument);
                break;
        }
    }

    private static float Number(string text) {
        // A missing or unreadable number counts as 0, so "wait" alone runs Engine.Run(0), and
        // "1.5" reads the same in any locale.
        return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float number) ? number : 0f;
    }

    private static string OnOff(bool on) {
        return on ? "on" : "off";
    }

    /// <summary>
    /// The bike passes through the first active object tagged so whose collider is on: both
    /// sides get OnTriggerEnter, then OnTriggerExit.
    /// </summary>
    private static void Touch(string tag) {
        // The bike is the first controlHub found; it is moved onto the target before the messages
        // go out.
        controlHub hub = UnityEngine.Object.FindObjectOfType<controlHub>();
        Collider other = Engine.Active<Collider>().FirstOrDefault(c => c.enabled && c.gameObject.CompareTag(tag));
        if (hub == null || other == null) {
            Console.WriteLine("Nothing to touch tagged " + tag);
            return;
        }
        GameObject bike = hub.gameObject;
        bike.transform.position = other.transform.position;
        // Messages go in this order: bike enter, other enter, bike exit, other exit.
        foreach (string message in new[] { "OnTriggerEnter", "OnTriggerExit" }) {
            Send(bike, message, other);
            Send(other.gameObject, message, bike.GetComponent<Collider>());
        }
    }

    // The object and the parts under it get the message.
    private static void Send(GameObject go, string message, Collider other) {
        // IsUnder counts the root itself, so the object and all its active descendants get the
        // message.
        foreach (Transform part in Engine.Active<Transform>().Where(t => IsUnder(t, go.transform))) {
            part.gameObject.SendMessage(message, other);
        }
    }

    private static bool IsUnder(Transform part, Transform root) {
        for (Transform t = part; t != null; t = t.parent) {
            if (t == root) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// A tap on a button: the public method of an active script in the scene.
    /// </summary>
    private static void Tap(string name, string argument) {
        foreach (MonoBehaviour script in Engine.Active<MonoBehaviour>()) {
            // DeclaredOnly matches only methods the script's own class declares, so inherited
            // methods cannot be tapped.
            MethodInfo method = script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
            // A same-named method with the wrong number of parameters is skipped, and the search
            // goes on to the next script.
            if (method != null && method.GetParameters().Length == (argument == null ? 0 : 1)) {
                try {
                    // The word is converted to the parameter's type, so "2" becomes an int 2 and
                    // "true" becomes a bool; only the first matching script is called.
                    method.Invoke(script, argument == null ? null
                        : new[] { Convert.ChangeType(argument, method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) });
                } catch (FormatException) {
                    Console.WriteLine("Cannot read the argument: " + argument);
                }
                return;
            }
        }
        Console.WriteLine("No command or button: " + name);
    }
}
