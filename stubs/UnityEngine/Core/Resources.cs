// Stands in for UnityEngine.Resources: TextAssets from the files under <app>/Resources/ or, as from the project's
// Assets folder, Application.dataPath/Resources/ (path without extension),
// objects a scene builder registered with Engine.RegisterResource, otherwise a blank placeholder of the asked
// type (art and sound are not rebuilt); GameObjects and components only when registered.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
        internal static readonly Dictionary<(string, Type), Object> placeholders = new Dictionary<(string, Type), Object>();

        public static T Load<T>(string path) where T : Object
        {
            if (registered.TryGetValue(path, out Object o))
            {
                if (o is T t) return t;
                if (o is GameObject g && typeof(Component).IsAssignableFrom(typeof(T))) return (T)(Object)g.GetComponent(typeof(T));
            }
            string last = path.Substring(path.LastIndexOf('/') + 1);
            if (typeof(T) == typeof(TextAsset))
            {
                foreach (string root in new[] { AppContext.BaseDirectory, Application.dataPath })
                foreach (string ext in new[] { ".json", ".txt", ".bytes" })
                {
                    string file = Path.Combine(root, "Resources", path + ext);
                    if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = last } as T;
                }
                return null;
            }
            if (typeof(T) == typeof(GameObject) || typeof(Component).IsAssignableFrom(typeof(T)) || typeof(T).IsAbstract) return null;
            if (!placeholders.TryGetValue((path, typeof(T)), out Object p) || !p)
                placeholders[(path, typeof(T))] = p = (T)Activator.CreateInstance(typeof(T), true);
            p.name = last;
            return (T)p;
        }
    }
}
