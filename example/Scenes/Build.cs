using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// Small makers the scene builders share. Unity would load these objects from scene files.
static class B
{
    public static GameObject Go(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        if (!active) go.SetActive(false);
        return go;
    }

    public static T Add<T>(string name, Transform parent, bool active = true) where T : Component =>
        Go(name, parent, active).AddComponent<T>();

    public static Button Button(string name, Transform parent) => Add<Button>(name, parent);

    public static Text Text(string name, Transform parent, string text)
    {
        Text t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    // Gives a panel its UIGameObject, the object it shows and hides.
    public static Transform Ui<T>(PanelBase<T> p, bool active = true) => (p.UIGameObject = Go("UIGameObject", p.transform, active)).transform;

    // Makes a child of parent for each named field of c, named after it, holding the field's type;
    // returns the last one's transform.
    public static Transform Put(Component c, Transform parent, params string[] fields)
    {
        GameObject go = null;
        foreach (string name in fields)
        {
            FieldInfo f = c.GetType().GetField(name);
            go = Go(name, parent);
            f.SetValue(c, f.FieldType == typeof(GameObject) ? go : go.AddComponent(f.FieldType));
        }
        return go.transform;
    }

    public static GameObject Prefab(GameObject go)
    {
        Host.MarkPrefab(go);
        return go;
    }

    // Fills the serialized object fields of c that the builder left unset: each gets a child named
    // after the field, under a holder object of its own (under parent, else under c), with the
    // field's type added; arrays left null become empty. Game behaviours made this way are filled
    // in turn, depth levels down.
    public static T Fill<T>(T c, Transform parent = null, int depth = 2) where T : Component
    {
        for (Type type = c.GetType(); type != typeof(MonoBehaviour) && type != null; type = type.BaseType)
        {
            foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsDefined(typeof(HideInInspector), true)) continue;
                if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                Type t = f.FieldType;
                object v = f.GetValue(c);
                if (t.IsArray && Made(t.GetElementType()))
                {
                    if (v == null) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                    continue;
                }
                if (!Made(t) || (v as Object)) continue;
                GameObject child = Go(f.Name, Go("(" + f.Name + ")", parent ?? c.transform).transform);
                object made = t == typeof(GameObject) ? child : t == typeof(Transform) ? child.transform : (object)child.AddComponent(t);
                f.SetValue(c, made);
                if (depth > 0 && made is MonoBehaviour m) Fill(m, null, depth - 1);
            }
        }
        return c;
    }

    static bool Made(Type t) => t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t) && !t.IsAbstract;
}
