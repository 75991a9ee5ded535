/*
 * Drives the game from text commands on standard input. Main seeds the random generator when
 * asked, passes the game's assembly to EngineLoop.RunBeforeSceneLoad, builds the scene and steps
 * one frame. It then reads lines until the input ends, "quit" is typed or EngineLoop.quit is set.
 * Each line is split into words, echoed with "> " and passed to Run. Run maps the first word to
 * one action: joining players, stepping frames with simulated input, moving the local player,
 * filling fields, clicking, remote votes, removing a player or printing state. An exception from a
 * command prints as "? message", and the loop goes on.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Mirror;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: loads the scene, runs the first frame, then runs frames on the commands typed on
/// standard input, one a line, until the input ends or "quit".
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        int seedAt = Array.IndexOf(args, "--seed");
        // Seeding comes before the scene is built, so every UnityEngine.Random draw made during
        // setup or play follows from the given seed.
        if (seedAt >= 0)
        {
            UnityEngine.Random.InitState(int.Parse(args[seedAt + 1]));
        }
        EngineLoop.RunBeforeSceneLoad(typeof(GameManager).Assembly);
        Scene.Build();
        // One frame runs before the first command is read, so every command sees the scene after
        // its first step.
        EngineLoop.Step();
        string line;
        while (!EngineLoop.quit && (line = Console.ReadLine()) != null)
        {
            // A double-quoted run becomes one word without its quotes, and any other run of
            // non-space characters is one word. For example, type NameField "Red One" gives type,
            // NameField and Red One.
            string[] words = Regex.Matches(line, "\"([^\"]*)\"|\\S+").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
            // A blank line is skipped without an echo.
            if (words.Length == 0)
            {
                continue;
            }
            if (words[0] == "quit")
            {
                break;
            }
            // The echo comes after the quit check, so "quit" itself is never printed.
            Console.WriteLine("> " + line.Trim());
            try
            {
                Run(words);
            }
            catch (Exception e)
            {
                // A failing command, such as an unknown object name or a missing word, prints its
                // message here and the next line is read.
                Console.WriteLine("? " + e.Message);
            }
        }
    }

    static void Run(string[] w)
    {
        // The last word is the repeat count when there are at least two words and it parses as an
        // integer; otherwise the count is 1. "frames 30" gives 30, while "key E" gives 1 because E
        // is not an integer.
        int count = w.Length > 1 && int.TryParse(w[w.Length - 1], out int n) ? n : 1;
        switch (w[0])
        {
            case "join":
                Join(count);
                break;
            case "frames":
                Frames(count, null);
                break;
            case "wait":
                // The seconds are turned into frames: "wait 1.5" runs 1.5 / FrameStep frames,
                // rounded to the nearest whole number.
                Frames((int)Math.Round(float.Parse(w[1]) / EngineLoop.FrameStep), null);
                break;
            case "key":
                // The count applies only when a third word is present. "key 5" presses key 5 for
                // one frame, although count parsed as 5, while "key Space 5" presses Space for
                // five frames.
                Frames(w.Length > 2 ? count : 1, () => Input.Press(w[1]));
                break;
            case "axis":
                // Works like key, one word later: "axis Horizontal 1" holds the axis at 1 for one
                // frame, and "axis Horizontal 1 10" holds it for ten frames.
                Frames(w.Length > 3 ? count : 1, () => Input.SetAxis(w[1], float.Parse(w[2])));
                break;
            case "goto":
                // goto searches inactive objects as well, while type, click, remote and leave
                // accept only active ones.
                GoTo(Find(w[1], false));
                break;
            case "type":
                TypeInto(Find(w[1], true), w[2]);
                break;
            case "click":
                Click(Find(w[1], true));
                break;
            case "remote":
                // The acting player is found by name, and its PlayerManager command is called
                // directly, as that player's own client would send it. Any third word other than
                // "skip" means a vote for the object named by the fourth word.
                PlayerManager voter = Find(w[1], true).GetComponent<PlayerManager>();
                if (w[2] == "skip")
                {
                    voter.CmdSkipVoting();
                }
                else
                {
                    voter.CmdVoteForPlayer(Find(w[3], true));
                }
                break;
            case "leave":
                GameObject leaving = Find(w[1], true);
                // The netId leaves NetworkIdentity.spawned before the object is destroyed, so
                // later lookups by netId, such as ReadNetworkIdentity, no longer return it.
                NetworkIdentity.spawned.Remove(leaving.GetComponent<NetworkIdentity>().netId);
                UnityEngine.Object.Destroy(leaving);
                break;
            case "show":
                Show();
                break;
            case "find":
                Describe(Find(w[1], false));
                break;
            default:
                Console.WriteLine("? unknown command " + w[0]);
                break;
        }
    }

    static void Frames(int count, Action input)
    {
        // Input is applied before each step, so a key press lands in the frame that follows it.
        // The loop stops early once a frame sets EngineLoop.quit.
        for (int i = 0; i < count && !EngineLoop.quit; i++)
        {
            input?.Invoke();
            EngineLoop.Step();
        }
    }

    // A remote copy's own client sends its registered name as its player name.
    static void Join(int count)
    {
        for (int i = 0; i < count; i++)
        {
            GameObject player = Scene.NetworkManager.AddPlayer();
            if (player == null)
            {
                // AddPlayer returns null when the server is not running, and then the rest of the
                // requested joins are dropped too.
                return;
            }
            if (player.GetComponent<NetworkIdentity>().isLocalPlayer)
            {
                // The local player's PlayerSetup goes to the menu's CustomizeCharacter, so a name
                // chosen in the menu reaches this player.
                Scene.Customize.playerSetup = player.GetComponent<PlayerSetup>();
            }
            else
            {
                player.GetComponent<PlayerSetup>().name = player.name;
            }
        }
    }

    /// <summary>
    /// This includes inactive objects. Before any player has joined, First throws, and the command
    /// fails with that message.
    /// </summary>
    static GameObject LocalPlayer() => GameObject.FindObjectsOfType<NetworkIdentity>(true).First(i => i.isLocalPlayer).gameObject;

    /// <summary>
    /// Walks up the parents recursively, giving, for example, "UI/Progress/Canvas/Fill" for the
    /// progress fill.
    /// </summary>
    static string PathOf(GameObject o) => o.transform.parent == null ? o.name : PathOf(o.transform.parent.gameObject) + "/" + o.name;

    // By name or by the end of its path, the first made first; active objects only if asked.
    static GameObject Find(string name, bool activeOnly)
    {
        // An object matches on its own name, its full path, or any path ending after a "/". So
        // "Canvas/Fill" finds UI/Progress/Canvas/Fill, and a bare "Canvas" gives the first of
        // several Canvas objects.
        GameObject found = GameObject.FindObjectsOfType<Transform>(!activeOnly).Select(t => t.gameObject)
            .FirstOrDefault(o => o.name == name || PathOf(o) == name || PathOf(o).EndsWith("/" + name));
        return found ?? throw new ArgumentException("no " + (activeOnly ? "active " : "") + "object " + name);
    }

    // 2 units in front of the object, facing it, camera level, as a user walks up to it; what the
    // player carries comes along before the camera. One frame runs, in which the player looks.
    static void GoTo(GameObject target)
    {
        GameObject player = LocalPlayer();
        Transform camera = player.transform.Find("Camera");
        // Carry keeps the held object in a private field, so it is read through reflection.
        var held = (GameObject)typeof(Carry).GetField("grabbedObject", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(camera.GetComponent<Carry>());
        // The held object's offset is taken in the camera's own frame. Applying it again after the
        // move and turn keeps the object at the same place in view.
        Vector3 heldOffset = held == null ? Vector3.zero : Quaternion.Inverse(camera.rotation) * (held.transform.position - camera.position);
        Vector3 front = target.transform.forward;
        // The target's facing is flattened onto the ground. When it points almost straight up or
        // down (horizontal length 0.01 or less), world forward is used instead. A target at (8,
        // 1.5, 0) facing +z puts the player at x 8, z 2, looking toward -z.
        front = new Vector3(front.x, 0, front.z).magnitude > 0.01f ? new Vector3(front.x, 0, front.z).normalized : Vector3.forward;
        Vector3 at = target.transform.position + front * 2;
        // Only x and z change, so the player keeps its height.
        player.transform.position = new Vector3(at.x, player.transform.position.y, at.z);
        player.transform.rotation = Quaternion.LookRotation(-front);
        camera.localRotation = Quaternion.identity;
        // MouseLook's own xRotation is zeroed together with the camera, so the two agree on a
        // level view.
        camera.GetComponent<MouseLook>().Set("xRotation", 0f);
        if (held != null)
        {
            held.transform.position = camera.position + camera.rotation * heldOffset;
        }
        EngineLoop.Step();
    }

    static void TypeInto(GameObject field, string text)
    {
        // A TextMeshPro field only gets its text. A plain InputField also fires onEndEdit, which
        // the scene wires to SetPlayerName.SetName.
        if (field.GetComponent<TMP_InputField>() != null)
        {
            field.GetComponent<TMP_InputField>().text = text;
            return;
        }
        field.GetComponent<InputField>().text = text;
        field.GetComponent<InputField>().onEndEdit.Invoke(text);
    }

    static void Click(GameObject target)
    {
        Selectable selectable = target.GetComponent<Selectable>();
        if (!selectable.interactable)
        {
            Console.WriteLine("(" + target.name + " is not interactable)");
        }
        else if (selectable is Toggle toggle)
        {
            // Flipping a toggle runs its onValueChanged listeners; in the meeting, those vote only
            // when the toggle turns on.
            toggle.isOn = !toggle.isOn;
        }
        else
        {
            ((Button)selectable).onClick.Invoke();
        }
    }

    static void Show()
    {
        // Only enabled text-like behaviours are printed whose chain of parent canvases is all
        // enabled. Newlines are escaped, so each text stays on one output line.
        foreach (Behaviour text in GameObject.FindObjectsOfType<Behaviour>(false).Where(b => b.enabled && OnScreen(b.transform)))
        {
            string shown = text is Text t ? t.text : text is TMP_Text tmp ? tmp.text : text is InputField f ? f.text : text is TMP_InputField tf ? tf.text : null;
            if (shown != null)
            {
                Console.WriteLine($"text {PathOf(text.gameObject)}: {shown.Replace("\n", "\\n")}");
            }
        }
        Console.WriteLine("gui: " + string.Join(" | ", GUILayout.lines));
        // Find is called with inactive objects allowed, so the fill prints even while the progress
        // bar is hidden. The scale prints with up to three decimals.
        Console.WriteLine($"progress fill {Find("UI/Progress/Canvas/Fill", false).transform.localScale.x:0.###}, timeScale {Time.timeScale}, cursor {Cursor.lockState}{(Cursor.visible ? " visible" : "")}");
        foreach (Player player in GameObject.FindObjectsOfType<Player>(true))
        {
            Role role = player.GetComponent<Role>();
            // Role details print only for the local player.
            string local = !player.isLocalPlayer ? "" : role.isImpostor ? ", local, impostor" : role.isCrewmate ? $", local, crewmate ({role.infoText})" : ", local, no role yet";
            Console.WriteLine($"player {player.name}: tag {player.gameObject.tag}, layer {player.gameObject.layer}, at {player.transform.position}{local}");
        }
    }

    // Not under a Canvas that is turned off.
    static bool OnScreen(Transform t) => t == null || (t.GetComponent<Canvas>() == null || t.GetComponent<Canvas>().enabled) && OnScreen(t.parent);

    static void Describe(GameObject o)
    {
        // activeSelf shows the object's own flag; activeInHierarchy is also false when any parent
        // is off.
        Console.WriteLine($"{PathOf(o)}: active {o.activeSelf} (in hierarchy {o.activeInHierarchy}), at {o.transform.position}, rotation {o.transform.rotation.eulerAngles}, tag {o.tag}, layer {o.layer}");
        foreach (Component c in o.GetComponents<Component>())
        {
            // Only public instance fields and non-indexed properties declared below Component are
            // listed. Members declared on Component or higher, such as transform and name, are
            // left out.
            var values = c.GetType().GetMembers(BindingFlags.Instance | BindingFlags.Public)
                .Where(m => m.DeclaringType.IsSubclassOf(typeof(Component)) && (m is FieldInfo || m is PropertyInfo p && p.GetIndexParameters().Length == 0))
                .Select(m => m.Name + " = " + Format(m is FieldInfo f ? f.GetValue(c) : ((PropertyInfo)m).GetValue(c)));
            Console.WriteLine($"  {c.GetType().Name}: {string.Join(", ", values)}");
        }
    }

    static string Format(object value)
    {
        if (value is UnityEngine.Object o)
        {
            // A Unity object prints its name, or "null" when it compares equal to null.
            return o == null ? "null" : o.name;
        }
        if (value is Quaternion q)
        {
            return q.eulerAngles.ToString();
        }
        // Collections print element by element through Format. A string is excluded so that it is
        // not split into characters.
        if (value is IEnumerable list && !(value is string))
        {
            return "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]";
        }
        return value == null ? "null" : value.ToString().Replace("\n", "\\n");
    }
}
