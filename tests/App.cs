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

    /// <summary>Sets a static field of a type in this start's own assemblies, as only a test may.</summary>
    public void SetStatic(string type, string field, object value)
    {
        loader.Assemblies.Select(a => a.GetType(type)).First(t => t != null).GetField(field).SetValue(null, value);
    }

    const BindingFlags Every = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;

    /// <summary>A type of the loaded game or engine stand-in, by name.</summary>
    public Type GameType(string name)
    {
        return loader.Assemblies.Select(a => a.GetType(name)).First(t => t != null);
    }

    public object New(string type, params object[] args) { return Activator.CreateInstance(GameType(type), args); }

    /// <summary>A field or property of an object, or of a type when target is a type name.</summary>
    public object Get(object target, string member)
    {
        Type t = target as Type ?? (target is string n ? GameType(n) : target.GetType());
        object o = target is string || target is Type ? null : target;
        for (; t != null; t = t.BaseType)
        {
            if (t.GetField(member, Every | BindingFlags.DeclaredOnly) is FieldInfo f) return f.GetValue(o);
            if (t.GetProperty(member, Every | BindingFlags.DeclaredOnly) is PropertyInfo p) return p.GetValue(o);
        }
        throw new MissingMemberException(member);
    }

    public void Set(object target, string member, object value)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            if (t.GetField(member, Every | BindingFlags.DeclaredOnly) is FieldInfo f) { f.SetValue(target, value); return; }
            if (t.GetProperty(member, Every | BindingFlags.DeclaredOnly) is PropertyInfo p) { p.SetValue(target, value); return; }
        }
        throw new MissingMemberException(member);
    }

    /// <summary>Calls a method of an object, or a static one when target is a type name.</summary>
    public object Call(object target, string method, params object[] args)
    {
        Type t = target is string n ? GameType(n) : target.GetType();
        MethodInfo m = t.GetMethods(Every).First(x => x.Name == method && x.GetParameters().Length == args.Length &&
            x.GetParameters().Zip(args, (p, a) => a == null || p.ParameterType.IsInstanceOfType(a)).All(ok => ok));
        return m.Invoke(target is string ? null : target, args);
    }

    public string File(string name)
    {
        return System.IO.File.ReadAllText(Path.Combine(dataPath, name));
    }

    const BindingFlags any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;

    Assembly Loaded(string name)
    {
        return loader.Assemblies.First(a => a.GetName().Name == name);
    }

    /// <summary>Reads a field or property of the game by a dotted path from a type, such as
    /// "VSOption.soundEnable.val".</summary>
    public object Get(string path)
    {
        return Walk(path, false, null);
    }

    public void Set(string path, object value)
    {
        Walk(path, true, value);
    }

    object Walk(string path, bool set, object value)
    {
        string[] names = path.Split('.');
        Type type = Loaded("Game").GetType(names[0]);
        object o = null;
        for (int i = 1; i < names.Length; i++)
        {
            FieldInfo f = type.GetField(names[i], any);
            PropertyInfo p = f == null ? type.GetProperty(names[i], any) : null;
            if (set && i == names.Length - 1)
            {
                if (f != null) f.SetValue(o, value); else p.SetValue(o, value);
                return null;
            }
            o = f != null ? f.GetValue(o) : p.GetValue(o);
            type = o.GetType();
        }
        return o;
    }

    /// <summary>The components of a game type on the scene's active objects.</summary>
    public object[] All(string type)
    {
        MethodInfo inChildren = Loaded("Stubs").GetType("UnityEngine.GameObject").GetMethod("GetComponentsInChildren")
            .MakeGenericMethod(Loaded("Game").GetType(type));
        var roots = (System.Collections.IEnumerable)Loaded("Stubs").GetType("UnityEngine.Runtime").GetMethod("Roots").Invoke(null, null);
        return roots.Cast<object>().SelectMany(r => ((Array)inChildren.Invoke(r, new object[] { false })).Cast<object>()).ToArray();
    }
}
