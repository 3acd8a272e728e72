// The scenes and prefabs of the game, built in code: each scene holds the objects that the game's
// components sit on, with their inspector fields set. A scene is built by the methods marked
// [Scene] with its name (a screen inside a scene may add its own), and a prefab by a method marked
// [Prefab] with its Resources path; each sits in the file of its screen.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

[AttributeUsage(AttributeTargets.Method)]
sealed class SceneAttribute : Attribute
{
    public readonly string name;

    public SceneAttribute(string name) { this.name = name; }
}

[AttributeUsage(AttributeTargets.Method)]
sealed class PrefabAttribute : Attribute
{
    public readonly string path;

    public PrefabAttribute(string path) { this.path = path; }
}

static partial class Scenes
{
    public const string Startup = "VSFirstLoading";

    static MethodInfo[] Methods()
    {
        return typeof(Scenes).GetMethods(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
    }

    public static void Build(string name)
    {
        MethodInfo[] parts = Methods().Where(x => x.GetCustomAttribute<SceneAttribute>()?.name == name).OrderBy(x => x.MetadataToken).ToArray();
        if (parts.Length == 0) throw new ArgumentException("no scene " + name);
        foreach (MethodInfo m in parts) m.Invoke(null, null);
    }

    public static void RegisterPrefabs()
    {
        foreach (MethodInfo m in Methods())
        {
            PrefabAttribute p = m.GetCustomAttribute<PrefabAttribute>();
            if (p != null) Resources.RegisterPrefab(p.path, () => (GameObject)m.Invoke(null, null));
        }
    }
}
