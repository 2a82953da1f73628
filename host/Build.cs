// The builders' toolkit: what a Unity scene file and the serializer would do. GameObjects with
// components under a parent, serialized fields set by name (private ones too, up the class chain),
// Unity's serializer defaults (no serialized string, array, List or [Serializable] object is null),
// inactive holders whose children are prefabs, Button listeners, and roots kept inactive until the
// whole scene is built so that Awake sees its fields. Also fills DataManager's lists from the data files.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Build
{
    const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
    static readonly List<GameObject> pending = new List<GameObject>();

    /// A new GameObject under parent (a root when null); it gets a RectTransform when the parent has one.
    /// Game components get the serializer's defaults before they wake.
    public static GameObject Go(string name, Transform parent, params Type[] comps)
    {
        GameObject g = new GameObject(name);
        if (parent is RectTransform) g.AddComponent<RectTransform>();
        if (parent != null) g.transform.SetParent(parent, false);
        foreach (Type t in comps) Defaults(g.AddComponent(t));
        return g;
    }

    /// A new child (see Go) with component T; T = Transform/RectTransform gives its transform.
    public static T Add<T>(string name, Transform parent) where T : Component
    {
        GameObject g = Go(name, parent);
        return g.GetComponent<T>() ?? (T)Defaults(g.AddComponent(typeof(T)));
    }

    /// Adds component T to an existing object, with the serializer's defaults.
    public static T Comp<T>(GameObject g) where T : Component => (T)Defaults(g.AddComponent(typeof(T)));

    /// A scene root with a RectTransform (UI) or not, held inactive until Activate: a scene file's objects wake together.
    public static GameObject Root(string name, bool ui, params Type[] comps)
    {
        GameObject g = new GameObject(name);
        g.SetActive(false);
        if (ui) g.AddComponent<RectTransform>();
        foreach (Type t in comps) Defaults(g.AddComponent(t));
        pending.Add(g);
        return g;
    }

    /// Activates the roots made by Root, in creation order (Awake and OnEnable run now).
    public static void Activate()
    {
        GameObject[] roots = pending.ToArray();
        pending.Clear();
        foreach (GameObject g in roots) if (g) g.SetActive(true);
    }

    /// An inactive root whose children are templates: Instantiate gives live copies, as of a prefab.
    public static Transform Prefabs(string name, bool persistent = false)
    {
        GameObject g = new GameObject(name);
        g.SetActive(false);
        if (persistent) UnityEngine.Object.DontDestroyOnLoad(g);
        return g.transform;
    }

    /// Sets fields by name: Set(obj, "field", value, "field2", value2 ...). A GameObject is given as the
    /// component the field wants and a component as its GameObject; arrays and Lists take any sequence.
    public static T Set<T>(T target, params object[] pairs)
    {
        for (int i = 0; i < pairs.Length; i += 2)
        {
            FieldInfo f = Field(target.GetType(), (string)pairs[i]);
            f.SetValue(target, Conv(pairs[i + 1], f.FieldType));
        }
        return target;
    }

    /// The value of a field as a GameObject (for wiring what Kids made).
    public static GameObject G(object target, string field)
    {
        object v = Field(target.GetType(), field).GetValue(target);
        return v as GameObject ?? (v as Component)?.gameObject;
    }

    /// Makes one child per token and puts it in the owner's field of that name: the child gets the component
    /// the field's type names (nothing for GameObject) and is named after the field, first letter upper case.
    /// Token: [-]field[*N][=Name][>Method]: "-" makes it inactive, "*4" fills an array with four (Name1..Name4),
    /// "=Name" names it, ">Method" gives it a Button calling the owner's public method Method.
    public static Component Kids(Component owner, string tokens, Transform parent = null)
    {
        foreach (string token in tokens.Split(new[] { ' ', '\n' }, StringSplitOptions.RemoveEmptyEntries))
        {
            string s = token.TrimStart('-'), method = null, name = null;
            int count = -1;
            if (s.Contains('>')) { method = s.Substring(s.IndexOf('>') + 1); s = s.Remove(s.IndexOf('>')); }
            if (s.Contains('=')) { name = s.Substring(s.IndexOf('=') + 1); s = s.Remove(s.IndexOf('=')); }
            if (s.Contains('*')) { count = int.Parse(s.Substring(s.IndexOf('*') + 1)); s = s.Remove(s.IndexOf('*')); }
            FieldInfo f = Field(owner.GetType(), s);
            Type type = count < 0 ? f.FieldType : f.FieldType.GetElementType();
            name = name ?? char.ToUpperInvariant(s[0]) + s.Substring(1);
            List<object> made = new List<object>();
            for (int i = 0; i < Math.Max(count, 1); i++)
            {
                GameObject g = Go(count < 0 ? name : name + (i + 1), parent ?? owner.transform);
                if (method != null) OnClick(g, (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), owner, method));
                made.Add(type == typeof(GameObject) ? g : g.GetComponent(type) ?? Defaults(g.AddComponent(type)));
                if (token[0] == '-') g.SetActive(false);
            }
            f.SetValue(owner, Conv(count < 0 ? made[0] : made, f.FieldType));
        }
        return owner;
    }

    /// A Button on the object (added when missing) with one more listener.
    public static Button OnClick(GameObject g, UnityAction action)
    {
        Button b = g.GetComponent<Button>() ?? g.AddComponent<Button>();
        b.onClick.AddListener(action);
        return b;
    }

    static FieldInfo Field(Type type, string name)
    {
        for (Type t = type; t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, Fields);
            if (f != null) return f;
        }
        throw new MissingFieldException(type.Name, name);
    }

    static object Conv(object v, Type t)
    {
        if (v == null || t.IsInstanceOfType(v)) return v;
        if (t == typeof(GameObject) && v is Component c) return c.gameObject;
        if (typeof(Component).IsAssignableFrom(t)) return (v as GameObject ?? ((Component)v).gameObject).GetComponent(t);
        object[] items = ((IEnumerable)v).Cast<object>().ToArray();
        if (t.IsArray)
        {
            Array a = Array.CreateInstance(t.GetElementType(), items.Length);
            for (int i = 0; i < items.Length; i++) a.SetValue(Conv(items[i], t.GetElementType()), i);
            return a;
        }
        IList list = (IList)Activator.CreateInstance(t);
        foreach (object o in items) list.Add(Conv(o, t.GetGenericArguments()[0]));
        return list;
    }

    /// Unity's serializer leaves no serialized string, array, List or [Serializable] plain object null.
    static Component Defaults(Component c)
    {
        if (!(c is MonoBehaviour) || (c.GetType().Namespace ?? "").StartsWith("UnityEngine")) return c;
        Fill(c, 0);
        return c;
    }

    static void Fill(object o, int depth)
    {
        for (Type t = o.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(Fields))
            {
                if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || !f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                Type ft = f.FieldType;
                object v = f.GetValue(o);
                bool plain = ft.IsClass && !ft.IsAbstract && !typeof(UnityEngine.Object).IsAssignableFrom(ft) && !typeof(Delegate).IsAssignableFrom(ft)
                    && ft.IsDefined(typeof(SerializableAttribute), false) && !(ft.Namespace ?? "").StartsWith("System") && ft.GetConstructor(Type.EmptyTypes) != null;
                if (v == null)
                {
                    if (ft == typeof(string)) v = "";
                    else if (ft.IsArray) v = Array.CreateInstance(ft.GetElementType(), 0);
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(ft);
                    else if (plain && depth < 7) v = Activator.CreateInstance(ft);
                    f.SetValue(o, v);
                }
                if (v != null && plain && depth < 7) Fill(v, depth + 1);
            }
    }

    static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true, Converters = { new JsonStringEnumConverter() } };

    /// Fills each List field of DataManager named xxxList from Resources/Data/Xxx.json (missing file: empty list).
    /// A Sprite field the row does not name gets a blank placeholder (named after the row's first value); an
    /// explicit null stays null.
    public static void LoadData(DataManager dm)
    {
        foreach (FieldInfo f in typeof(DataManager).GetFields())
        {
            if (!f.FieldType.IsGenericType || !f.Name.EndsWith("List")) continue;
            Type et = f.FieldType.GetGenericArguments()[0];
            IList list = (IList)Activator.CreateInstance(f.FieldType);
            TextAsset file = Resources.Load<TextAsset>("Data/" + char.ToUpperInvariant(f.Name[0]) + f.Name.Substring(1, f.Name.Length - 5));
            if (file != null)
                foreach (JsonObject row in JsonNode.Parse(file.text).AsArray())
                {
                    object item = row.Deserialize(et, json);
                    foreach (FieldInfo sf in et.GetFields())
                        if (sf.FieldType == typeof(Sprite) && !row.ContainsKey(sf.Name))
                            sf.SetValue(item, Resources.Load<Sprite>(sf.Name + "/" + row.First().Value));
                    list.Add(item);
                }
            f.SetValue(dm, list);
        }
    }
}
