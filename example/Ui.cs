// The host's helpers for building scene objects and setting their inspector fields.
using UnityEngine;
using UnityEngine.UI;

static class Ui
{
    public static GameObject Obj(string name, Transform parent)
    {
        GameObject g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent, false);
        return g;
    }

    public static T Add<T>(string name, Transform parent) where T : Component
    {
        return Obj(name, parent).AddComponent<T>();
    }

    public static Text Text(string name, Transform parent)
    {
        return Add<Text>(name, parent);
    }

    public static Image Image(string name, Transform parent)
    {
        return Add<Image>(name, parent);
    }

    /// <summary>Sets an inspector field of a component, private or not, as the inspector does.</summary>
    public static void Set(object target, string field, object value)
    {
        for (System.Type t = target.GetType(); t != null; t = t.BaseType)
        {
            System.Reflection.FieldInfo f = t.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
            if (f != null)
            {
                f.SetValue(target, value);
                return;
            }
        }
        throw new System.ArgumentException("no field " + field);
    }

    /// <summary>A button whose click calls method on target, as the inspector wires it.</summary>
    public static Button Button(string name, Transform parent, Object target, string method, object argument = null)
    {
        Button b = Add<Button>(name, parent);
        b.gameObject.AddComponent<Image>();
        if (target != null) b.onClick.AddPersistentListener(target, method, argument);
        return b;
    }
}
