// Headless stand-in for the game engine's Resources: text assets from files, host-registered assets, blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
        static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();
        static readonly string[] TextExtensions = { ".txt", ".json", ".bytes" };

        public static string Folder => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static void Register(string path, Object asset) => registered[Norm(path)] = asset;

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path) => Load(path, null);
        public static Object Load(string path, Type type)
        {
            path = Norm(path);
            if (registered.TryGetValue(path, out var r) && !Object.IsNull(r))
            {
                if (type == null || type.IsInstanceOfType(r)) return r;
                if (r is GameObject g && typeof(Component).IsAssignableFrom(type)) return g.GetComponent(type);
            }
            if (loaded.TryGetValue((path, type), out var done)) return done;
            Object asset = null;
            if (type == null || type.IsAssignableFrom(typeof(TextAsset)))
            {
                string file = TextExtensions.Select(e => Path.Combine(Folder, path + e)).FirstOrDefault(File.Exists);
                if (file != null) asset = file.EndsWith(".bytes") ? new TextAsset(File.ReadAllBytes(file)) : new TextAsset(File.ReadAllText(file));
            }
            // When no text file matches, this stub makes a blank instance of the asked type, or an
            // AudioClip for an untyped path that names audio or sound, where Unity returns null
            // for an asset it cannot find.
            if (asset == null)
            {
                Type t = type;
                if (t == null || t == typeof(Object))
                    t = path.IndexOf("audio", StringComparison.OrdinalIgnoreCase) >= 0 || path.IndexOf("sound", StringComparison.OrdinalIgnoreCase) >= 0 ? typeof(AudioClip) : null;
                if (t == null || t.IsAbstract || typeof(Component).IsAssignableFrom(t) || t == typeof(GameObject) || t == typeof(TextAsset)) return null;
                asset = (Object)Activator.CreateInstance(t, true);
            }
            asset.name = path.Substring(path.LastIndexOf('/') + 1);
            return loaded[(path, type)] = asset;
        }

        static string Norm(string path) => (path ?? "").Replace('\\', '/').Trim('/');
    }
}
