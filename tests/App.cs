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

    public string File(string name)
    {
        return System.IO.File.ReadAllText(Path.Combine(dataPath, name));
    }
}
