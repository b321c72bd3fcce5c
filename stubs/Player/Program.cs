// A plain stand-in for the Unity player: it builds the first scene (a GameObject holding Boot, with the sound
// manager and its three audio sources), runs the frame loop in real time, and reads the user's input, one command a
// line, from standard input: click NAME (a tap), press NAME (held down until release NAME), slide NAME NAME… (a finger
// across them), drag NAME DX [DY], type NAME TEXT, set NAME VALUE, key NAME (a key down, such as Escape), tilt X Y (the
// device's acceleration), wait SECONDS, screen, quit.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Player
{
    /// <summary>The first scene, as the Unity project's start scene holds it.</summary>
    public static GameObject BuildFirstScene()
    {
        var go = new GameObject("Boot");
        for (int i = 0; i < 3; i++) go.AddComponent<AudioSource>();
        go.AddComponent<SoundManager>();
        go.AddComponent<Boot>();
        return go;
    }

    public static int Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        var input = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.In.ReadLine()) != null) input.Add(line);
            input.CompleteAdding();
        }) { IsBackground = true }.Start();

        BuildFirstScene();
        var clock = Stopwatch.StartNew();
        double last = 0, waitUntil = 0;
        const double frame = 1.0 / 30;
        while (!UnityEngine.Application.QuitRequested)
        {
            double now = clock.Elapsed.TotalSeconds;
            Engine.Tick((float)(now - last));
            last = now;
            if (now >= waitUntil)
            {
                if (input.TryTake(out string line))
                {
                    double wait = Run(line.Trim());
                    if (wait < 0) break;
                    waitUntil = clock.Elapsed.TotalSeconds + wait;
                }
                else if (input.IsCompleted) break;
            }
            double sleep = frame - (clock.Elapsed.TotalSeconds - now);
            if (sleep > 0) Thread.Sleep(TimeSpan.FromSeconds(sleep));
        }
        Console.Out.Flush();
        return 0;
    }

    /// <summary>Runs one command; gives the seconds to wait before the next one, or -1 to quit.</summary>
    public static double Run(string line)
    {
        if (line.Length == 0 || line.StartsWith("#")) return 0;
        string[] words = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words[0])
            {
                case "quit": return -1;
                case "wait": return double.Parse(words[1], CultureInfo.InvariantCulture);
                case "screen": Console.Write(Screen()); return 0;
                case "click": Click(Find(line.Substring(6).Trim())); return 0;
                case "press": Press(Find(line.Substring(6).Trim()), ExecuteEvents.pointerDownHandler); return 0;
                case "release": Press(Find(line.Substring(8).Trim()), ExecuteEvents.pointerUpHandler); return 0;
                case "slide": Slide(line.Substring(6).Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(Find).ToArray()); return 0;
                case "type":
                    {
                        GameObject go = Find(words[1]);
                        InputField field = go.GetComponent<InputField>() ?? go.GetComponentInChildren<InputField>();
                        if (field == null) throw new InvalidOperationException(words[1] + " is no input field");
                        field.EnterText(words.Length > 2 ? words[2] : "");
                        return 0;
                    }
                case "set": Set(Find(words[1]), words.Length > 2 ? words[2] : ""); return 0;
                case "key": Input.QueueKey(Enum.Parse<KeyCode>(words[1])); return 0;
                case "tilt": Input.acceleration = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture)); return 0;
                case "drag":
                    {
                        string[] d = (words.Length > 2 ? words[2] : "0").Split(' ');
                        Drag(Find(words[1]), new Vector2(float.Parse(d[0], CultureInfo.InvariantCulture), d.Length > 1 ? float.Parse(d[1], CultureInfo.InvariantCulture) : 0));
                        return 0;
                    }
                default: Console.WriteLine("player: unknown command: " + line); return 0;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("player: " + e.Message);
            return 0;
        }
    }

    static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

    static IEnumerable<Transform> Active()
    {
        var all = new List<Transform>();
        foreach (GameObject root in UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects()) Collect(root.transform, all);
        return all;
    }
    static void Collect(Transform t, List<Transform> all)
    {
        if (!t.gameObject.activeSelf) return;
        all.Add(t);
        foreach (Transform c in t) Collect(c, all);
    }

    /// <summary>The active object NAME: a name, or the end of a path such as UIMailPage/Close; the last one drawn wins,
    /// or with NAME#N the N-th of them in drawing order (from 1).</summary>
    public static GameObject Find(string name)
    {
        string[] at = name.Split('#');
        var hits = Active().Where(t => { string p = PathOf(t); return p == at[0] || p.EndsWith("/" + at[0]); }).ToList();
        Transform hit = at.Length > 1 ? hits.ElementAtOrDefault(int.Parse(at[1]) - 1) : hits.LastOrDefault();
        if (hit == null) throw new InvalidOperationException("no active object " + name);
        return hit.gameObject;
    }

    public static void Click(GameObject go)
    {
        var data = new PointerEventData(EventSystem.current) { pointerPress = go, rawPointerPress = go, pointerEnter = go };
        ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerDownHandler);
        ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerUpHandler);
        ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerClickHandler);
        Input.QueueTouch(TouchPhase.Began, TouchPhase.Ended);
    }

    /// <summary>A finger down on the first object, moved across the others, then lifted.</summary>
    public static void Slide(GameObject[] path)
    {
        var data = new PointerEventData(EventSystem.current) { pointerPress = path[0], rawPointerPress = path[0] };
        ExecuteEvents.ExecuteHierarchy(path[0], data, ExecuteEvents.pointerDownHandler);
        Input.QueueTouch(TouchPhase.Began, TouchPhase.Moved);
        Engine.Tick(1f / 30);
        Engine.Tick(1f / 30);
        foreach (GameObject go in path.Skip(1)) ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerEnterHandler);
        ExecuteEvents.ExecuteHierarchy(path[path.Length - 1], data, ExecuteEvents.pointerUpHandler);
        Input.QueueTouch(TouchPhase.Ended);
    }

    /// <summary>A swipe on NAME by the distance given: the drag begins, moves and ends on the object that handles drags.</summary>
    public static void Drag(GameObject go, Vector2 distance)
    {
        GameObject target = ExecuteEvents.GetEventHandler<IDragHandler>(go) ?? throw new InvalidOperationException(go.name + " cannot be dragged");
        var data = new PointerEventData(EventSystem.current) { pointerDrag = target, delta = distance };
        ExecuteEvents.Execute(target, data, ExecuteEvents.beginDragHandler);
        ExecuteEvents.Execute(target, data, ExecuteEvents.dragHandler);
        ExecuteEvents.Execute(target, data, ExecuteEvents.endDragHandler);
    }

    /// <summary>A finger going down on the object (and staying), or coming up from it.</summary>
    public static void Press<T>(GameObject go, ExecuteEvents.EventFunction<T> handler) where T : IEventSystemHandler
    {
        ExecuteEvents.ExecuteHierarchy(go, new PointerEventData(EventSystem.current) { pointerPress = go, rawPointerPress = go }, handler);
    }

    public static void Set(GameObject go, string value)
    {
        if (go.GetComponent<Slider>() is Slider slider) slider.value = float.Parse(value, CultureInfo.InvariantCulture);
        else if (go.GetComponent<Scrollbar>() is Scrollbar bar) bar.value = float.Parse(value, CultureInfo.InvariantCulture);
        else if (go.GetComponent<Dropdown>() is Dropdown drop)
        {
            int index = drop.options.FindIndex(o => o.text == value);
            drop.value = index >= 0 ? index : int.Parse(value, CultureInfo.InvariantCulture);
        }
        else throw new InvalidOperationException(go.name + " is no slider, scrollbar or dropdown");
    }

    /// <summary>What the screen shows: each active object with a text, a sprite, a toggle or a button, a 3D text, shape or
    /// look (and its turn about the screen's axis), indented by the hierarchy.</summary>
    public static string Screen()
    {
        var sb = new StringBuilder();
        foreach (GameObject root in UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects()) Describe(root.transform, 0, sb);
        return sb.ToString();
    }

    static void Describe(Transform t, int depth, StringBuilder sb)
    {
        if (!t.gameObject.activeSelf) return;
        var parts = new List<string>();
        foreach (Component c in t.GetComponents<Component>())
        {
            if (c is Behaviour b && !b.enabled) continue;
            switch (c)
            {
                case Text text when text.text.Length > 0: parts.Add("\"" + text.text.Replace("\n", "\\n") + "\""); break;
                case Image image when image.sprite != null && image.color.a > 0: parts.Add("[" + image.sprite.name + "]"); break;
                case Toggle toggle: parts.Add(toggle.isOn ? "(on)" : "(off)"); break;
                case Button button: parts.Add(button.IsInteractable() ? "<button>" : "<button disabled>"); break;
                case InputField field: parts.Add("<input \"" + field.text + "\">"); break;
                case Slider slider: parts.Add("<slider " + slider.value.ToString(CultureInfo.InvariantCulture) + ">"); break;
                case Dropdown drop: parts.Add("<dropdown " + drop.value + ">"); break;
                case TextMesh mesh when mesh.text.Length > 0: parts.Add("\"" + mesh.text.Replace("\n", "\\n") + "\""); break;
                case MeshFilter filter when filter.sharedMesh != null: parts.Add("[" + filter.sharedMesh.name + "]"); break;
                case Renderer r when r.enabled && r.sharedMaterial != null:
                    parts.Add("[" + r.sharedMaterial.name + (r.sharedMaterial.mainTexture != null ? " " + r.sharedMaterial.mainTexture.name : "") + string.Concat(r.sharedMaterial.Floats().Select(f => " " + f.Key + "=" + f.Value.ToString("0", CultureInfo.InvariantCulture))) + "]");
                    break;
            }
        }
        int turned = (int)Math.Round(t.localEulerAngles.z) % 360;
        if (parts.Count > 0 && turned != 0) parts.Add("<turned " + turned + ">");
        if (parts.Count > 0 || depth <= 1) sb.Append(new string(' ', depth * 2)).Append(t.name).Append(parts.Count > 0 ? " " + string.Join(" ", parts) : "").Append('\n');
        foreach (Transform c in t) Describe(c, depth + 1, sb);
    }
}
