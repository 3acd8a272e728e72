// The host: it plays Unity's part for the game's scripts. It opens scenes by name, runs frames at
// a fixed step and turns typed lines into input and output.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Host
{
    /// <summary>
    /// Every handler writes here; Flush hands the text back and empties the buffer, so each Start
    /// or Run returns only what its own call printed, including lines logged during its frames.
    /// </summary>
    readonly StringBuilder output = new StringBuilder();

    /// <summary>
    /// Only a quit line sets this; Program's loop stops reading once it is true.
    /// </summary>
    public bool quit { get; private set; }

    /// <param name="dataPath">The save folder, or null for the default one.</param>
    public Host(string dataPath)
    {
        // Runtime.Reset runs before the hooks below are set; a quit line calls it too.
        Runtime.Reset();
        if (dataPath != null) Application.persistentDataPath = dataPath;
        // Only log lines that start with "Error: " are kept, and only their first line, so "Error:
        // bad\n  at X" prints as "Error: bad"; every other log line is dropped.
        UnityEngine.Debug.sink = line => { if (line.StartsWith("Error: ")) output.AppendLine(line.Split('\n')[0]); };
        SceneManager.builder = Scenes.Build;
        SceneManager.loaded = name => output.AppendLine("scene " + name);
        // Prefabs are registered once, before Start opens any scene.
        Scenes.RegisterPrefabs();
    }

    /// <summary>Opens the scene and runs its first frame; returns what that printed.</summary>
    public string Start(string scene)
    {
        // A null scene name opens Scenes.Startup.
        SceneManager.Open(scene ?? Scenes.Startup);
        // One frame runs before the output is taken, so whatever the scene prints on its first
        // frame is returned with its "scene" line.
        Runtime.Frame();
        return Flush();
    }

    string Flush()
    {
        string s = output.ToString();
        output.Clear();
        return s;
    }

    /// <summary>Runs one typed line and returns what it printed.</summary>
    public string Run(string line)
    {
        // The line is cut into at most three words, and the third keeps the rest of the line with
        // its inner spaces, so "type Canvas/Name two words" gives the text "two words"; a run of
        // spaces counts as one break.
        string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        // A blank line prints nothing and runs no frame.
        if (words.Length == 0) return string.Empty;
        // A missing argument stays null; Find then throws "a path is needed", which the catch
        // turns into an error line.
        string arg = words.Length > 1 ? words[1] : null;
        try
        {
            switch (words[0])
            {
                case "click": Pointer<IPointerClickHandler>(arg, (h, e) => h.OnPointerClick(e)); break;
                case "down": Pointer<IPointerDownHandler>(arg, (h, e) => h.OnPointerDown(e)); break;
                case "up": Pointer<IPointerUpHandler>(arg, (h, e) => h.OnPointerUp(e)); break;
                case "drag": Drag(arg, words.Length > 2 ? words[2] : null); break;
                case "type": Type(arg, words.Length > 2 ? words[2] : string.Empty); break;
                // The number is parsed with the invariant culture, so "0.5" reads the same in
                // every locale; a missing or bad number throws and is reported below.
                case "wait": Wait(float.Parse(arg, CultureInfo.InvariantCulture)); break;
                case "show": Show(arg); break;
                case "scene": SceneManager.Open(arg); Runtime.Frame(); break;
                // The flag tells Program's loop to stop; the reset follows at once, with no frame.
                case "quit": quit = true; Runtime.Reset(); break;
                default: output.AppendLine("unknown line: " + line); break;
            }
        }
        catch (Exception e) when (!(e is OutOfMemoryException))
        {
            // Any failure except running out of memory becomes one "error: Type: message" line,
            // and lines printed before it stay in the buffer and are returned with it.
            output.AppendLine("error: " + e.GetType().Name + ": " + e.Message);
        }
        return Flush();
    }

    void Wait(float seconds)
    {
        // The wait becomes a whole number of frames, at least one: with a step of 0.5, wait 1.25
        // gives 2.5, which Math.Round takes to the even 2, and wait 0 still runs one frame.
        int frames = Math.Max(1, (int)Math.Round(seconds / Runtime.FrameStep));
        for (int i = 0; i < frames; i++) Runtime.Frame();
    }

    GameObject Find(string path)
    {
        if (path == null) throw new ArgumentException("a path is needed");
        // Slashes at either end are dropped; the first part must name a root object.
        string[] parts = path.Trim('/').Split('/');
        // Roots are tried in order, and a root whose name matches but whose path fails gives way
        // to the next root of that name.
        foreach (GameObject root in Runtime.Roots())
        {
            if (root.name != parts[0]) continue;
            Transform t = root.transform;
            foreach (string part in parts.Skip(1))
            {
                if (t == null) break;
                // "Name#n" picks the n-th child of that name, as where a list repeats one prefab.
                string[] nameIndex = part.Split('#');
                // A plain part takes the direct child of that name; "Name#n" counts from 1, so
                // "Unit#2" is the second child named Unit, while "Unit#0" or an index past the end
                // gives null and the path fails; a non-number after # throws.
                t = nameIndex.Length == 1 ? t.Find(part) : t.Cast<Transform>().Where(c => c.name == nameIndex[0]).ElementAtOrDefault(int.Parse(nameIndex[1]) - 1);
            }
            if (t == null) continue;
            // A path that resolves to an inactive object throws at once instead of trying further
            // roots.
            if (!t.gameObject.activeInHierarchy) throw new InvalidOperationException(path + " is not active");
            return t.gameObject;
        }
        throw new ArgumentException("nothing at " + path);
    }

    static PointerEventData Event(GameObject at)
    {
        return new PointerEventData { position = at.transform.position };
    }

    void Pointer<T>(string path, Action<T, PointerEventData> call) where T : IEventSystemHandler
    {
        GameObject target = Find(path);
        // The event goes to the first object, from the target upward, that has a T handler; when
        // none has one, a line says so, and a frame runs either way.
        if (ExecuteEvents.ExecuteHierarchy(target, Event(target), call) == null) output.AppendLine("nothing at " + path + " takes it");
        Runtime.Frame();
    }

    void Drag(string from, string to)
    {
        // Both ends are found first, so a bad destination throws before the source gets
        // begin-drag.
        GameObject source = Find(from), target = Find(to);
        PointerEventData e = Event(source);
        GameObject dragged = ExecuteEvents.ExecuteHierarchy<IBeginDragHandler>(source, e, (h, d) => h.OnBeginDrag(d));
        // Whatever took begin-drag carries the drag; with no taker, the source itself does.
        e.pointerDrag = dragged ?? source;
        e.dragging = true;
        // The position moves to the destination before OnDrag, so the drag and drop handlers both
        // see where it lands.
        e.position = target.transform.position;
        ExecuteEvents.ExecuteHierarchy<IDragHandler>(e.pointerDrag, e, (h, d) => h.OnDrag(d));
        // A frame runs between the drag and the drop, with dragging still true.
        Runtime.Frame();
        bool dropped = ExecuteEvents.ExecuteHierarchy<IDropHandler>(target, e, (h, d) => h.OnDrop(d)) != null;
        // Dragging is cleared only after the drop has been sent, and before end-drag.
        e.dragging = false;
        // A drag that its source ends itself needs no drop handler where it lands.
        bool ended = ExecuteEvents.ExecuteHierarchy<IEndDragHandler>(e.pointerDrag, e, (h, d) => h.OnEndDrag(d)) != null;
        // The line is printed only when neither a drop handler at the destination nor an end-drag
        // handler took the event.
        if (!dropped && !ended) output.AppendLine("nothing at " + to + " takes the drop");
        Runtime.Frame();
    }

    /// <summary>Types the text into the input field and ends the edit.</summary>
    void Type(string path, string text)
    {
        // Only the found object itself is searched for the field, not its children.
        InputField field = Find(path).GetComponent<InputField>();
        if (field == null) throw new ArgumentException("no input field at " + path);
        field.text = text;
        // The text is set first, then onEndEdit gets the same text, as when a user confirms an
        // edit.
        field.onEndEdit.Invoke(text);
        Runtime.Frame();
    }

    /// <summary>The renderer: prints the active objects under path with what they display.</summary>
    void Show(string path)
    {
        // With no path every active root is printed; with one, Find throws if it is missing or
        // inactive.
        IEnumerable<GameObject> tops = path == null ? Runtime.Roots().Where(g => g.activeInHierarchy) : new[] { Find(path) };
        foreach (GameObject g in tops) Print(g.transform, 0);
    }

    void Print(Transform t, int depth)
    {
        // An inactive object hides its whole subtree.
        if (!t.gameObject.activeInHierarchy) return;
        StringBuilder line = new StringBuilder(new string(' ', depth * 2) + t.name);
        foreach (Component c in t.gameObject.GetComponents<Component>()) Describe(c, line);
        output.AppendLine(line.ToString());
        foreach (Transform child in t) Print(child, depth + 1);
    }

    static void Describe(Component c, StringBuilder line)
    {
        // A disabled Behaviour adds nothing; components that are not Behaviours are not checked
        // here.
        if (c is Behaviour b && !b.enabled) return;
        // Newlines are written as \n so each object stays on one output line.
        if (c is Text text) line.Append(" text=\"" + text.text.Replace("\n", "\\n") + "\"" + ColorOf(text));
        else if (c is Image image)
        {
            line.Append(" image=" + (image.sprite != null ? image.sprite.name : "none"));
            // Fill shows only below 1, with two decimals, as in fill=0.25.
            if (image.fillAmount < 1f) line.Append(" fill=" + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
            line.Append(ColorOf(image));
        }
        else if (c is Button button) line.Append(button.interactable ? " [button]" : " [button off]");
        else if (c is SpriteRenderer sprite)
        {
            // Position and scale are cast to Vector2, dropping z; the scale is the world scale,
            // parents included, and shows only when it is not (1, 1).
            line.Append(" sprite=" + (sprite.sprite != null ? sprite.sprite.name : "none") + ColorOf(sprite.color) + " at " + (Vector2)c.transform.position);
            Vector2 scale = c.transform.lossyScale;
            if (scale != Vector2.one) line.Append(" scale=" + scale);
        }
        else if (c is TextMesh mesh) line.Append(" text=\"" + mesh.text + "\"");
        else if (c is LineRenderer l) line.Append(" line=" + (Vector2)l.positions[0] + "-" + (Vector2)l.positions[1]);
        else if (c is MeshRenderer m) line.Append(" mesh" + ColorOf(m.material.color));
    }

    static string ColorOf(Graphic g) { return ColorOf(g.color); }

    /// <summary>
    /// White prints nothing, so only tinted items show a colour.
    /// </summary>
    static string ColorOf(Color color) { return color == Color.white ? string.Empty : " color=" + color; }
}
