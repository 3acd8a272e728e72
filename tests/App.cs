using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One start of the program: the host, the game and the engine stand-in are loaded anew, so no
/// state is left from an earlier start but the save folder. Lines go in as a player types them.
/// </summary>
sealed class App
{
    sealed class Loader : AssemblyLoadContext
    {
        protected override Assembly Load(AssemblyName name)
        {
            string path = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
            return name.Name is "Example" or "Game" or "Stubs" ? LoadFromAssemblyPath(path) : null;
        }
    }

    readonly Loader loader = new Loader();
    readonly object host;
    readonly MethodInfo run;
    public readonly string dataPath;
    public readonly string started;

    public App(string dataPath = null, string scene = null)
    {
        this.dataPath = dataPath ?? NewFolder();
        Type type = loader.LoadFromAssemblyName(new AssemblyName("Example")).GetType("Host");
        host = Activator.CreateInstance(type, this.dataPath);
        run = type.GetMethod("Run");
        started = (string)type.GetMethod("Start").Invoke(host, new object[] { scene });
    }

    public static string NewFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "fleet-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>A new save folder holding these files: name, content, ...; a name without an
    /// extension is an .xml file.</summary>
    public static string Save(params string[] files)
    {
        string dir = NewFolder();
        for (int i = 0; i < files.Length; i += 2)
        {
            string path = Path.Combine(dir, files[i] + (Path.HasExtension(files[i]) ? "" : ".xml"));
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            System.IO.File.WriteAllText(path, files[i + 1]);
        }
        return dir;
    }

    /// <summary>The main menu on a save holding these files.</summary>
    public static App Menu(params string[] files) { return new App(Save(files), "VSMainMenu"); }

    /// <summary>Runs typed lines and returns what they printed.</summary>
    public string Do(params string[] lines)
    {
        return string.Concat(lines.Select(l => (string)run.Invoke(host, new object[] { l })));
    }

    /// <summary>The line that show prints for the object at path.</summary>
    public string Line(string path)
    {
        return Do("show " + path).Split('\n')[0].Trim();
    }

    public string File(string name)
    {
        return System.IO.File.ReadAllText(Path.Combine(dataPath, name));
    }

    // Reaching inside, as only a test may: the loaded game, host and engine stand-in by reflection.

    const BindingFlags Every = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;

    /// <summary>A type of the loaded game, host or engine stand-in, by name.</summary>
    public Type GameType(string name)
    {
        return loader.Assemblies.Select(a => a.GetType(name)).First(t => t != null);
    }

    public object New(string type, params object[] args) { return Activator.CreateInstance(GameType(type), args); }

    /// <summary>A field or property by a dotted path ("account.money") from an object, or from a
    /// type when target is a type name.</summary>
    public object Get(object target, string path)
    {
        foreach (string name in path.Split('.')) target = Member(target, name, false, null);
        return target;
    }

    public void Set(object target, string path, object value)
    {
        int dot = path.LastIndexOf('.');
        Member(dot < 0 ? target : Get(target, path.Substring(0, dot)), path.Substring(dot + 1), true, value);
    }

    object Member(object target, string name, bool set, object value)
    {
        Type t = target is string n ? GameType(n) : target.GetType();
        object o = target is string ? null : target;
        for (; t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, Every | BindingFlags.DeclaredOnly);
            PropertyInfo p = f == null ? t.GetProperty(name, Every | BindingFlags.DeclaredOnly) : null;
            if (f == null && p == null) continue;
            if (!set) return f != null ? f.GetValue(o) : p.GetValue(o);
            if (f != null) f.SetValue(o, value); else p.SetValue(o, value);
            return null;
        }
        throw new MissingMemberException(name);
    }

    /// <summary>Calls a method of an object, or a static one when target is a type name.</summary>
    public object Call(object target, string method, params object[] args)
    {
        Type t = target is string n ? GameType(n) : target.GetType();
        MethodInfo m = t.GetMethods(Every).First(x => x.Name == method && x.GetParameters().Length == args.Length &&
            x.GetParameters().Zip(args, (p, a) => a == null || p.ParameterType.IsInstanceOfType(a)).All(ok => ok));
        return m.Invoke(target is string ? null : target, args);
    }

    /// <summary>The components of a game type on the scene's active objects.</summary>
    public object[] All(string type)
    {
        MethodInfo inChildren = GameType("UnityEngine.GameObject").GetMethod("GetComponentsInChildren").MakeGenericMethod(GameType(type));
        var roots = (System.Collections.IEnumerable)Call("UnityEngine.Runtime", "Roots");
        return roots.Cast<object>().SelectMany(r => ((Array)inChildren.Invoke(r, new object[] { false })).Cast<object>()).ToArray();
    }
}
