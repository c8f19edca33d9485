// Stand-in for the Unity engine: Resources, prefabs as plain JSON files, WWW and asset bundles.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        internal static void Reset() { cache.Clear(); }

        static string Root { get { return Application.dataPath + "/Resources/"; } }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        /// <summary>
        /// A prefab file (path.json) gives a GameObject template, a text file (path.txt, path.bytes
        /// or path itself) a TextAsset; any other path a blank placeholder of the asked type.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            string key = path + "|" + type.Name;
            Object o;
            if (cache.TryGetValue(key, out o) && o) return o;
            o = Find(path, type);
            cache[key] = o;
            return o;
        }

        static Object Find(string path, Type type)
        {
            string name = Path.GetFileName(path);
            bool wantText = type == typeof(TextAsset) || type == typeof(Object);
            bool wantPrefab = type == typeof(GameObject) || type == typeof(Object) || typeof(Component).IsAssignableFrom(type);
            if (wantPrefab && File.Exists(Root + path + ".json"))
            {
                GameObject go = Prefab.Load(Root + path + ".json", name);
                return typeof(Component).IsAssignableFrom(type) ? (Object)go.GetComponent(type) : go;
            }
            if (wantText)
            {
                foreach (string ext in new[] { ".txt", ".bytes", string.Empty })
                {
                    if (File.Exists(Root + path + ext)) return new TextAsset(name, File.ReadAllBytes(Root + path + ext));
                }
            }
            if (type == typeof(Object) || type == typeof(GameObject)) return Prefab.Blank(name);
            if (type == typeof(Texture)) type = typeof(Texture2D);
            if (type == typeof(Texture2D)) return new Texture2D(name);
            if (typeof(Component).IsAssignableFrom(type) || type == typeof(TextAsset)) return null;
            Object p = (Object)Activator.CreateInstance(type);
            p.name = name;
            return p;
        }

        /// <summary>
        /// Unloads nothing and returns an operation that is already done, unlike Unity, which frees
        /// unreferenced assets in the background.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
        /// <summary>
        /// Does nothing, unlike Unity, which unloads the given asset from memory.
        /// </summary>
        public static void UnloadAsset(Object asset) { }
    }

    /// <summary>
    /// A prefab is a JSON file: an object has "name", optional "active", "layer", "pos", "scale",
    /// "components" (type name to its inspector fields) and "children". A field holding "@a/b" refers
    /// to that object inside the prefab ("@" is the prefab itself), or to its component of the field's
    /// type; other strings in object fields name assets, which Resources loads.
    /// </summary>
    public static class Prefab
    {
        public static GameObject Blank(string name) { return new GameObject(name, false); }

        public static GameObject Load(string file, string name)
        {
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }))
            {
                List<Action> links = new List<Action>();
                GameObject root = null;
                root = Build(doc.RootElement, null, links, () => root);
                root.name = name;
                foreach (Action a in links) a();
                return root;
            }
        }

        static GameObject Build(JsonElement e, Transform parent, List<Action> links, Func<GameObject> root)
        {
            JsonElement v;
            GameObject go = new GameObject(e.TryGetProperty("name", out v) ? v.GetString() : "GameObject", false);
            if (parent != null) go.transform.SetParentInternal(parent);
            if (e.TryGetProperty("active", out v)) go.activeSelfValue = v.GetBoolean();
            if (e.TryGetProperty("layer", out v)) go.layer = v.ValueKind == JsonValueKind.String ? LayerMask.NameToLayer(v.GetString()) : v.GetInt32();
            if (e.TryGetProperty("pos", out v)) go.transform.localPosition = (Vector3)Convert(v, typeof(Vector3), links, root, null);
            if (e.TryGetProperty("scale", out v)) go.transform.localScale = (Vector3)Convert(v, typeof(Vector3), links, root, null);
            if (e.TryGetProperty("components", out v))
            {
                foreach (JsonProperty c in v.EnumerateObject())
                {
                    Type t = Engine.FindType(c.Name);
                    Component comp = t == typeof(Transform) ? go.transform : go.AddComponent(t);
                    foreach (JsonProperty f in c.Value.EnumerateObject()) SetField(comp, f.Name, f.Value, links, root);
                }
            }
            if (e.TryGetProperty("children", out v))
            {
                foreach (JsonElement c in v.EnumerateArray()) Build(c, go.transform, links, root);
            }
            return go;
        }

        static void SetField(object target, string name, JsonElement value, List<Action> links, Func<GameObject> root)
        {
            FieldInfo f = Fields(target.GetType()).FirstOrDefault(x => x.Name == name);
            if (f != null)
            {
                f.SetValue(target, Convert(value, f.FieldType, links, root, o => f.SetValue(target, o)));
                return;
            }
            PropertyInfo p = target.GetType().GetProperty(name);
            if (p == null || !p.CanWrite) throw new Exception("No field " + name + " on " + target.GetType().Name);
            p.SetValue(target, Convert(value, p.PropertyType, links, root, o => p.SetValue(target, o)));
        }

        static object Convert(JsonElement v, Type type, List<Action> links, Func<GameObject> root, Action<object> later)
        {
            if (v.ValueKind == JsonValueKind.Null) return null;
            if (type == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            if (type == typeof(bool)) return v.ValueKind == JsonValueKind.True || (v.ValueKind == JsonValueKind.Number && v.GetDouble() != 0);
            if (type.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(type, v.GetString()) : Enum.ToObject(type, v.GetInt32());
            if (type.IsPrimitive) return System.Convert.ChangeType(v.GetDouble(), type);
            if (typeof(Object).IsAssignableFrom(type))
            {
                string s = v.GetString();
                if (s.StartsWith("@"))
                {
                    links.Add(() =>
                    {
                        Transform t = s.Length == 1 ? root().transform : root().transform.Find(s.Substring(1));
                        if (t == null) throw new Exception("No object " + s + " in the prefab");
                        later(type == typeof(GameObject) ? (object)t.gameObject : t.gameObject.GetComponent(type));
                    });
                    return null;
                }
                return Resources.Load(s, type);
            }
            Type element = type.IsArray ? type.GetElementType() : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
            if (element != null)
            {
                JsonElement[] items = v.EnumerateArray().ToArray();
                IList list = type.IsArray ? (IList)Array.CreateInstance(element, items.Length) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < items.Length; i++)
                {
                    int index = i;
                    if (!type.IsArray) list.Add(null);
                    list[i] = Convert(items[i], element, links, root, o => list[index] = o);
                }
                return list;
            }
            if (v.ValueKind == JsonValueKind.Array)
            {
                // Vectors and colours as [x, y, z] or [r, g, b, a].
                float[] n = v.EnumerateArray().Select(x => x.GetSingle()).ToArray();
                if (type == typeof(Color)) return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1f);
                if (type == typeof(Vector2)) return new Vector2(n[0], n[1]);
                if (type == typeof(Vector4)) return new Vector4(n[0], n[1], n[2], n[3]);
                if (type == typeof(Rect)) return new Rect(n[0], n[1], n[2], n[3]);
                return new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0);
            }
            object o = Activator.CreateInstance(type);
            foreach (JsonProperty p in v.EnumerateObject()) SetField(o, p.Name, p.Value, links, root);
            return o;
        }

        // The fields Unity serializes: public ones and [SerializeField] private ones, of the
        // component's own classes; generic types other than List<T> (a Dictionary...) are not
        // serialized, so a copy keeps its own initial value.
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        internal static FieldInfo[] Fields(Type type)
        {
            FieldInfo[] r;
            if (fieldCache.TryGetValue(type, out r)) return r;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() != typeof(List<>)) continue;
                    if (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null) list.Add(f);
                }
            }
            r = list.ToArray();
            fieldCache[type] = r;
            return r;
        }

        /// <summary>Copies an object with its children and components into the scene, as Instantiate does.</summary>
        public static GameObject Clone(GameObject original, Transform parent)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, map);
            copy.name = original.name + "(Clone)";
            foreach (var pair in map.ToList())
            {
                Component from = pair.Key as Component;
                if (from == null || from is Transform) continue;
                foreach (FieldInfo f in Fields(from.GetType())) f.SetValue(pair.Value, CopyValue(f.GetValue(from), map));
                Behaviour b = from as Behaviour;
                if (b != null) ((Behaviour)pair.Value).enabled = b.enabled;
            }
            foreach (GameObject g in map.Values.OfType<GameObject>()) g.inScene = true;
            if (parent != null) copy.transform.SetParentInternal(parent);
            else Engine.roots.Add(copy);
            if (copy.activeInHierarchy) Engine.Activate(copy);
            return copy;
        }

        static GameObject Copy(GameObject go, Dictionary<Object, Object> map)
        {
            GameObject c = new GameObject(go.name, false);
            map[go] = c;
            map[go.transform] = c.transform;
            c.activeSelfValue = go.activeSelfValue;
            c.layer = go.layer;
            c.tag = go.tag;
            c.transform.localPosition = go.transform.localPosition;
            c.transform.localRotation = go.transform.localRotation;
            c.transform.localScale = go.transform.localScale;
            foreach (Component comp in go.components)
            {
                if (comp is Transform) continue;
                Component n = (Component)Activator.CreateInstance(comp.GetType());
                n.Attach(c);
                c.components.Add(n);
                map[comp] = n;
            }
            foreach (Transform child in go.transform.children) Copy(child.gameObject, map).transform.SetParentInternal(c.transform);
            return c;
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v == null) return null;
            Object o = v as Object;
            if (o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
            Type type = v.GetType();
            if (type.IsPrimitive || v is string || type.IsEnum) return v;
            if (v is Array)
            {
                Array a = (Array)v, r = Array.CreateInstance(type.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map), i);
                return r;
            }
            if (v is IList && type.IsGenericType)
            {
                IList r = (IList)Activator.CreateInstance(type);
                foreach (object x in (IList)v) r.Add(CopyValue(x, map));
                return r;
            }
            if (type.IsValueType || type.GetCustomAttribute<SerializableAttribute>() == null) return v;
            object n = Activator.CreateInstance(type);
            foreach (FieldInfo f in Fields(type)) f.SetValue(n, CopyValue(f.GetValue(v), map));
            return n;
        }
    }

    /// <summary>
    /// A download: file:// paths are read from disk, http://127.0.0.1 (or localhost) is fetched;
    /// any other host ends with an error, with no network use.
    /// </summary>
    public class WWW : IDisposable
    {
        static readonly HttpClient http = new HttpClient();
        volatile bool done;
        byte[] data;
        AssetBundle bundle;
        /// <summary>
        /// The priority is stored but never read by this stub; Unity uses it for the download
        /// thread.
        /// </summary>
        public ThreadPriority threadPriority = ThreadPriority.Normal;
        public string url { get; private set; }
        public string error { get; private set; }

        public WWW(string url)
        {
            this.url = url;
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
            {
                Finish(null, "Malformed URL: " + url);
            }
            else if (uri.IsFile && uri.AbsolutePath.EndsWith(".assetbundle"))
            {
                bundle = AssetBundle.Find(Uri.UnescapeDataString(uri.AbsolutePath));
                if (bundle != null) Finish(new byte[0], null);
                else Finish(null, "Couldn't open file " + uri.AbsolutePath);
            }
            else if (uri.IsFile)
            {
                string path = Uri.UnescapeDataString(uri.AbsolutePath);
                if (File.Exists(path)) Finish(File.ReadAllBytes(path), null);
                else Finish(null, "Couldn't open file " + path);
            }
            else if (uri.Scheme == "http" && (uri.Host == "127.0.0.1" || uri.Host == "localhost"))
            {
                Task.Run(async () =>
                {
                    try
                    {
                        HttpResponseMessage r = await http.GetAsync(uri);
                        byte[] b = await r.Content.ReadAsByteArrayAsync();
                        Finish(b, r.IsSuccessStatusCode ? null : ((int)r.StatusCode + " " + r.ReasonPhrase));
                    }
                    catch (Exception e) { Finish(null, e.Message); }
                });
            }
            else
            {
                // Hosts other than the local machine fail at once with no request sent, unlike
                // Unity's WWW, which downloads from them.
                Finish(null, "Couldn't resolve host '" + uri.Host + "'");
            }
        }

        void Finish(byte[] bytes, string err)
        {
            data = bytes ?? new byte[0];
            error = err;
            done = true;
        }

        public bool isDone { get { return done; } }
        /// <summary>
        /// Progress only jumps from 0 to 1, with none of the partial values Unity reports during a
        /// download.
        /// </summary>
        public float progress { get { return done ? 1f : 0f; } }
        public string text { get { return done ? System.Text.Encoding.UTF8.GetString(data).TrimStart('\uFEFF') : string.Empty; } }
        public byte[] bytes { get { return done ? data : new byte[0]; } }
        public int size { get { return bytes.Length; } }
        /// <summary>
        /// Each read gives a new blank texture named after the URL and ignores the downloaded
        /// bytes, unlike Unity, which decodes the image data.
        /// </summary>
        public Texture2D texture { get { return new Texture2D(Path.GetFileNameWithoutExtension(url)); } }
        public AssetBundle assetBundle { get { return done ? bundle : null; } }
        /// <summary>
        /// Does nothing, unlike Unity, which aborts an unfinished download and frees its resources.
        /// </summary>
        public void Dispose() { }

        /// <summary>
        /// Uri.EscapeDataString writes a space as %20, where Unity's EscapeURL writes it as a plus
        /// sign.
        /// </summary>
        public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
        /// <summary>
        /// The version is ignored and nothing is cached: each call is a plain new download.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
    }

    /// <summary>
    /// An asset bundle serves the same assets as Resources: the bundle file folder/name.assetbundle,
    /// under StreamingAssets or anywhere, holds the Resources asset folder/name. A prefab bundle
    /// (a folder named prefabs) needs its prefab file; any other bundle is art, a blank placeholder.
    /// </summary>
    public class AssetBundle : Object
    {
        Type type;

        internal static AssetBundle Find(string file)
        {
            string path = file.Substring(0, file.Length - ".assetbundle".Length).Replace('\\', '/');
            string root = Application.streamingAssetsPath + "/";
            if (path.StartsWith(root)) path = path.Substring(root.Length);
            string[] parts = path.Split('/');
            for (int i = 0; i < parts.Length; i++)
            {
                string rel = string.Join("/", parts.Skip(i));
                if (File.Exists(Application.dataPath + "/Resources/" + rel + ".json")) return new AssetBundle { name = rel, type = typeof(GameObject) };
            }
            if (parts.Contains("prefabs")) return null;
            bool effect = parts.Any(p => p.Contains("Effect") || p.Contains("efecs"));
            return new AssetBundle { name = path, type = effect ? typeof(GameObject) : typeof(Texture2D) };
        }

        public static AssetBundle CreateFromFile(string path) { return path.EndsWith(".assetbundle") ? Find(path) : null; }

        public Object mainAsset { get { return Resources.Load(name, type); } }
        public Object Load(string assetName) { return Load(assetName, type); }
        public Object Load(string assetName, Type t)
        {
            string dir = name.Contains("/") ? name.Substring(0, name.LastIndexOf('/') + 1) : string.Empty;
            return Resources.Load(dir + assetName, t == typeof(Object) ? type : t);
        }
        public AssetBundleRequest LoadAsync(string assetName, Type t)
        {
            // The asset is loaded at once and the request is already done, unlike Unity's
            // asynchronous load.
            return new AssetBundleRequest { asset = Load(assetName, t), isDone = true };
        }
        /// <summary>
        /// Always true here, unlike Unity, which reports whether the bundle holds that asset.
        /// </summary>
        public bool Contains(string assetName) { return true; }
        /// <summary>
        /// Does nothing, unlike Unity, which frees the bundle and, when asked, the objects loaded
        /// from it.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { }
    }
    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }
}
