/*
 * Runs the game without the engine: Main sets up the build order, the scene builder, the platform
 * and the prefs file, and loads a first scene. It then hands each input line to Run until quit or
 * end of input, and saves the prefs. Run splits a command into words, acts through Host, CFInput
 * or a control's click, and then advances frames through Frames. Frames gives a newly loaded scene
 * its first frame straight away. Show and ShowObject print state, using Format for values.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Does the engine's part from a terminal: loads the game's scenes, runs frames, and delivers the
/// clicks, buttons and contacts typed one command a line.
/// </summary>
public static class Program {

    /// <summary>
    /// Every frame that Run and Frames advance lasts this long, so Time.deltaTime is 1/60 while
    /// timeScale is 1.
    /// </summary>
    private const float frameSeconds = 1 / 60f;

    public static void Main(string[] args) {

        Setup("PlayerPrefs.txt");
        // A number is taken as a build index, so with no argument this is "load 0", the loading
        // scene.
        Run("load " + (args.Length > 0 ? args[0] : "0"));
        string line;
        // The loop also stops at end of input, so piped commands still reach the Save below.
        while ((line = Console.ReadLine()) != null && Run(line)) {
        }
        // Writes to the file that Setup passed to Host.LoadPrefs.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The build order and scenes, as Android, with PlayerPrefs kept in the given file.
    /// </summary>
    public static void Setup(string prefsFile) {

        // Indices 0 to 3 are the four named scenes and 4 to 19 are lvl1 to lvl16, so "load 4"
        // opens lvl1.
        Host.build = new[] { "loading", "game", "gameover", "LevelSelect" }.Concat(Enumerable.Range(1, 16).Select(i => "lvl" + i)).ToList();
        Host.builder = Scenes.Build;
        // Set before the first load builds any scene.
        Application.platform = RuntimePlatform.Android;
        Host.LoadPrefs(prefsFile);
    }

    /// <summary>
    /// Runs one command; false on quit. Names with spaces go in double quotes.
    /// </summary>
    public static bool Run(string line) {

        // A match is either a quoted run or a run of non-space characters, and the quotes are
        // trimmed. So click "Info Panel" gives the two words click and Info Panel.
        string[] words = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray();
        if (words.Length == 0) {
            return true;
        }

        switch (words[0]) {
            case "quit":
                return false;
            case "frames":
                // Advances exactly the given number of frames, with no extra frame after.
                Frames(int.Parse(words[1]));
                return true;
            case "press":
                // The button is held and down in the first frame. After that it is only held, for
                // the rest of the count. "press Attack 3" gives frame 1 down and held, frames 2
                // and 3 held, then release.
                CFInput.held.Add(words[1]);
                CFInput.down.Add(words[1]);
                Frames(1);
                CFInput.down.Clear();
                // With no count, or a count of 1, this is Frames(0).
                Frames((words.Length > 2 ? int.Parse(words[2]) : 1) - 1);
                CFInput.held.Remove(words[1]);
                return true;
            case "show":
                if (words.Length > 1) {
                    ShowObject(words[1]);
                }
                else {
                    Show();
                }
                return true;
            case "load":
                int index;
                // A number picks from the build order. Any other word is a scene name, which
                // Host.Load checks against the build.
                Host.Load(int.TryParse(words[1], out index) ? Host.build[index] : words[1]);
                break;
            case "click":
                GameObject button = Find(words[1]);
                if (button) {
                    // DoClick does nothing on a disabled control. Otherwise it raises Click and
                    // then sends OnClick.
                    button.GetComponent<dfControl>().DoClick();
                }
                break;
            case "move":
                GameObject moved = Find(words[1]);
                if (moved) {
                    // z is kept. Number parses with the invariant culture, so decimals use a
                    // point.
                    moved.transform.position = new Vector3(Number(words[2]), Number(words[3]), moved.transform.position.z);
                }
                break;
            case "send":
                // "send message a b" delivers the message to both objects, each given the other as
                // the contact.
                GameObject a = Find(words[2]), b = Find(words[3]);
                if (a && b) {
                    // For "send OnTriggerEnter2D Hero "Zombie 1"", Hero receives the zombie's
                    // Collider2D and the zombie receives Hero's.
                    Host.Send(a, words[1], Contact(words[1], b));
                    Host.Send(b, words[1], Contact(words[1], a));
                }
                break;
            default:
                Console.WriteLine("unknown command " + words[0]);
                // An unknown command returns here, before the frame that the other commands
                // advance.
                return true;
        }

        // The engine goes on running.
        Frames(1);
        return true;
    }

    /// <summary>
    /// A frame that loads a scene is followed by the new scene's first frame.
    /// </summary>
    private static void Frames(int count) {

        for (int i = 0; i < count; i++) {
            // True means a scene was loaded at the end of that frame. The extra frame runs the new
            // scene's Start and Update, and both frames count as one.
            if (Host.Frame(frameSeconds)) {
                Host.Frame(frameSeconds);
            }
        }
    }

    private static object Contact(string message, GameObject other) {

        // OnCollision messages take a Collision2D. Trigger messages take the other object's
        // Collider2D, which Scenes.Obj gives every object.
        return message.StartsWith("OnCollision") ? new Collision2D(other) : (object)other.GetComponent<Collider2D>();
    }

    private static GameObject Find(string name) {

        // Takes the first object with the name, active or not, whereas GameObject.Find only
        // returns active ones.
        GameObject go = Host.objects.FirstOrDefault(g => g.name == name);
        if (go == null) {
            Console.WriteLine("no object " + name);
        }
        return go;
    }

    private static float Number(string text) {

        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    private static void Show() {

        Console.WriteLine("scene " + Host.scene + ", time scale " + Format(Time.timeScale) + ", audio paused " + AudioListener.pause + ", kills " + EnemyManager.deaths);
        Console.WriteLine("prefs: " + string.Join(", ", Host.prefs.Select(p => p.Key + "=" + p.Value)));
        // Only active objects are listed, so prefabs and hidden objects are left out.
        Console.WriteLine("objects: " + string.Join(", ", Host.objects.Where(g => g.activeSelf).Select(g => g.name)));
    }

    /// <summary>
    /// Position, scale, whether active, and each component's public fields and properties.
    /// </summary>
    private static void ShowObject(string name) {

        GameObject go = Find(name);
        if (go == null) {
            return;
        }
        Console.WriteLine(go.name + " at " + go.transform.position + ", scale " + go.transform.localScale + (go.activeSelf ? ", active" : ", inactive"));
        foreach (Component c in go.GetComponents<Component>()) {
            Type type = c.GetType();
            var values = type.GetFields(BindingFlags.Public | BindingFlags.Instance).Cast<MemberInfo>()
                .Concat(type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                .Where(m => m.DeclaringType.Namespace != "UnityEngine" || m.DeclaringType == type)
                .Select(m => m.Name + "=" + Format(m is FieldInfo ? ((FieldInfo)m).GetValue(c) : ((PropertyInfo)m).GetValue(c)));
            Console.WriteLine("  " + type.Name + ": " + string.Join(", ", values));
        }
    }

    private static string Format(object value) {

        // Component comes first because AddComponent never sets a component's name, so the
        // object's name is printed instead.
        if (value is Component) {
            return ((Component)value).gameObject.name;
        }
        if (value is UnityEngine.Object) {
            return ((UnityEngine.Object)value).name;
        }
        // Strings are excluded because they enumerate as characters. A list of transforms prints
        // as "[Spawn 1, Spawn 2]". A null value reaches Convert.ToString and prints as empty.
        if (value is IEnumerable && !(value is string)) {
            return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(Format)) + "]";
        }
        return Convert.ToString(value, CultureInfo.InvariantCulture);
    }
}
