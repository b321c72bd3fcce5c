// Stand-in for Unity's Resources and scenes. A view (a page or item prefab) is a JSON file under the program's
// Resources folder (src/Assets/Resources, copied beside the program):
//   { "name": "...", "active": true, "components": [ { "type": "UILogin", "field": value, ... } ], "children": [ ... ] }
// Field values: numbers, strings, booleans, enums (name or number); a reference is the path of a node from the
// view's root ("" is the root itself); an array of references or values is a JSON array, a number alone gives an
// array of that many fresh children; an object fills a serializable class; a UnityEvent takes a list of persistent
// calls { "target": path, "method": name, "arg": value }. A serialized object field that the view leaves unset is
// filled with a child named after the field holding that component (an existing child of that name first), the
// way a prefab made in the editor has every slot filled (one set to null stays empty). Sprites, textures, sounds, … are blank placeholders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class ResourceRequest : AsyncOperation { public Object asset { get; internal set; } }

    public static class Resources
    {
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<(string, Type), Object> placeholders = new Dictionary<(string, Type), Object>();
        /// <summary>The folder that holds the views and settings.</summary>
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

        internal static void ClearCache() { prefabs.Clear(); placeholders.Clear(); }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static Object Load(string path, Type type)
        {
            if (type == typeof(GameObject) || type == typeof(Object) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject prefab = LoadView(path);
                if (prefab != null)
                    return typeof(Component).IsAssignableFrom(type) ? prefab.GetComponent(type) : prefab;
                if (type != typeof(Object)) return null;
            }
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                string file = new[] { ".txt", ".json", ".bytes", ".xml", ".csv", "" }.Select(e => Path.Combine(Root, path + e)).FirstOrDefault(File.Exists);
                if (file != null) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
                if (type == typeof(TextAsset)) return null;
            }
            // A path with no view or text file gives a blank placeholder for asset types (a Sprite
            // when any Object is asked for), while Unity's Resources.Load returns null for a
            // missing asset.
            return Placeholder(path, type == typeof(Object) ? typeof(Sprite) : type);
        }
        /// <summary>
        /// The three LoadAll overloads always return an empty array here, while Unity returns every
        /// matching asset under the folder.
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object { return new T[0]; }
        public static Object[] LoadAll(string path, Type type) { return new Object[0]; }
        public static Object[] LoadAll(string path) { return new Object[0]; }
        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }
        public static ResourceRequest LoadAsync(string path, Type type)
        {
            // The request is complete before it is returned, so isDone is already true, whereas in
            // Unity the load finishes asynchronously.
            var r = new ResourceRequest { asset = Load(path, type) };
            r.Complete();
            return r;
        }
        public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
        /// <summary>
        /// Does nothing here, while Unity unloads the asset from memory.
        /// </summary>
        public static void UnloadAsset(Object asset) { }
        /// <summary>
        /// Finishes at once and frees nothing here.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Complete(); return op; }

        internal static Object Placeholder(string path, Type type)
        {
            if (!typeof(Object).IsAssignableFrom(type) || type.IsAbstract || typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject)) return null;
            if (!placeholders.TryGetValue((path, type), out Object o))
            {
                o = (Object)Activator.CreateInstance(type, true);
                o.name = Path.GetFileName(path);
                placeholders[(path, type)] = o;
            }
            return o;
        }

        static GameObject LoadView(string path)
        {
            if (prefabs.TryGetValue(path, out GameObject cached)) return cached;
            string file = Path.Combine(Root, path + ".json");
            if (!File.Exists(file)) return null;
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }))
            {
                GameObject root = ViewBuilder.Build(doc.RootElement, Path.GetFileName(path));
                prefabs[path] = root;
                return root;
            }
        }
    }

    /// <summary>Builds a GameObject tree from a view's JSON (see Resources).</summary>
    public static class ViewBuilder
    {
        static Dictionary<string, Type> types;

        public static Type FindType(string name)
        {
            if (types == null)
            {
                types = new Dictionary<string, Type>();
                var asms = AppDomain.CurrentDomain.GetAssemblies().Where(a => a.GetName().Name == "Assembly-CSharp" || a == typeof(Object).Assembly);
                foreach (Assembly a in asms)
                    foreach (Type t in a.GetTypes().Where(t => typeof(Component).IsAssignableFrom(t)))
                    {
                        types[t.FullName.Replace('+', '.')] = t;
                        if (!types.ContainsKey(t.Name) || a.GetName().Name == "Assembly-CSharp") types[t.Name] = t;
                    }
            }
            return types.TryGetValue(name, out Type found) ? found : null;
        }

        /// <summary>Builds an inactive template (like a prefab asset); Instantiate makes live copies.</summary>
        public static GameObject Build(JsonElement node, string defaultName)
        {
            var pending = new List<(Component c, JsonElement spec)>();
            GameObject root = BuildNode(node, defaultName, pending);
            root.transform.MarkPrefab(true);
            foreach (var p in pending) Apply(p.c, p.spec, root.transform);
            foreach (var p in pending) Fill(p.c, 0, p.spec);
            return root;
        }

        static GameObject BuildNode(JsonElement node, string defaultName, List<(Component, JsonElement)> pending)
        {
            var go = new GameObject(node.TryGetProperty("name", out JsonElement n) ? n.GetString() : defaultName, false);
            if (node.TryGetProperty("active", out JsonElement a)) go.activeSelfRaw = a.GetBoolean();
            if (node.TryGetProperty("tag", out JsonElement tag)) go.tag = tag.GetString();
            if (node.TryGetProperty("components", out JsonElement comps))
                foreach (JsonElement spec in comps.EnumerateArray())
                {
                    string typeName = spec.ValueKind == JsonValueKind.String ? spec.GetString() : spec.GetProperty("type").GetString();
                    Type t = FindType(typeName) ?? throw new InvalidOperationException("view: no component type " + typeName);
                    Component c = typeof(Transform).IsAssignableFrom(t) ? go.transform : go.GetComponent(t) ?? go.AttachRaw(t);
                    if (spec.ValueKind == JsonValueKind.Object) pending.Add((c, spec));
                    else pending.Add((c, default));
                }
            if (node.TryGetProperty("children", out JsonElement children))
                foreach (JsonElement child in children.EnumerateArray())
                    BuildNode(child, "GameObject", pending).transform.SetParentRaw(go.transform);
            return go;
        }

        static void Apply(Component c, JsonElement spec, Transform root)
        {
            if (spec.ValueKind != JsonValueKind.Object) return;
            foreach (JsonProperty p in spec.EnumerateObject())
            {
                if (p.Name == "type") continue;
                FieldInfo f = Copier.AllFields(c.GetType()).FirstOrDefault(x => x.Name == p.Name && !x.IsStatic);
                if (f != null) { f.SetValue(c, Value(f.FieldType, p.Value, root, c.gameObject, p.Name)); continue; }
                PropertyInfo prop = c.GetType().GetProperty(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (prop != null && prop.CanWrite) { prop.SetValue(c, Value(prop.PropertyType, p.Value, root, c.gameObject, p.Name)); continue; }
                throw new InvalidOperationException("view: " + c.GetType().Name + " has no field " + p.Name);
            }
        }

        static object Value(Type t, JsonElement v, Transform root, GameObject owner, string fieldName)
        {
            if (v.ValueKind == JsonValueKind.Null) return null;
            if (typeof(Events.UnityEventBase).IsAssignableFrom(t))
            {
                var ev = (Events.UnityEventBase)Activator.CreateInstance(t);
                foreach (JsonElement call in v.EnumerateArray())
                {
                    Transform target = Node(root, call.GetProperty("target").GetString());
                    object arg = call.TryGetProperty("arg", out JsonElement av) ? JsonUtility.Plain(av) : null;
                    ev.AddPersistentCall(target.gameObject, call.GetProperty("method").GetString(), arg);
                }
                return ev;
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                if (v.ValueKind != JsonValueKind.String) throw new InvalidOperationException("view: " + fieldName + " wants a path");
                if (!typeof(GameObject).IsAssignableFrom(t) && !typeof(Component).IsAssignableFrom(t)) return Resources.Placeholder(v.GetString(), t);
                Transform n = Node(root, v.GetString());
                if (t == typeof(GameObject)) return n.gameObject;
                return n.gameObject.GetComponent(t) ?? n.gameObject.AttachRaw(t);
            }
            Type elem = t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
            if (elem != null)
            {
                var items = new List<object>();
                if (v.ValueKind == JsonValueKind.Number && typeof(Object).IsAssignableFrom(elem))
                    for (int i = 0; i < v.GetInt32(); i++) items.Add(NewChild(owner, fieldName + i, elem, 1));
                else
                    foreach (JsonElement e in v.EnumerateArray()) items.Add(Value(elem, e, root, owner, fieldName));
                return JsonUtility.MakeList(t, elem, items);
            }
            return JsonUtility.FromElement(v, t);
        }

        static Transform Node(Transform root, string path)
        {
            Transform t = string.IsNullOrEmpty(path) ? root : root.Find(path);
            return t ?? throw new InvalidOperationException("view " + root.name + ": no node " + path);
        }

        static object NewChild(GameObject owner, string name, Type type, int depth)
        {
            if (!typeof(GameObject).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type)) return Resources.Placeholder(name, type);
            Transform existing = owner.transform.Find(name);
            GameObject go = existing != null ? existing.gameObject : new GameObject(name, false);
            if (existing == null) { go.transform.SetParentRaw(owner.transform); go.isPrefab = owner.isPrefab; }
            if (type == typeof(GameObject)) return go;
            if (type.IsAbstract) return go.GetComponent(type);
            Component c = go.GetComponent(type);
            if (c == null)
            {
                c = typeof(Transform).IsAssignableFrom(type) ? go.transform : go.AttachRaw(type);
                Fill(c, depth);
            }
            return c;
        }

        /// <summary>Fills the serialized object fields that are still empty, as an editor-made prefab has them (a field
        /// that the view sets to null stays empty).</summary>
        static void Fill(Component c, int depth, JsonElement spec = default)
        {
            if (depth > 4 || c.GetType().Assembly == typeof(Object).Assembly) return;
            foreach (FieldInfo f in Copier.AllFields(c.GetType()))
            {
                if (!Copier.IsSerialized(f) || !typeof(Object).IsAssignableFrom(f.FieldType) || f.GetValue(c) as Object != null) continue;
                if (spec.ValueKind == JsonValueKind.Object && spec.TryGetProperty(f.Name, out JsonElement set) && set.ValueKind == JsonValueKind.Null) continue;
                if (f.FieldType == c.GetType() || f.FieldType.IsAssignableFrom(c.GetType()) && f.FieldType != typeof(GameObject) && f.FieldType != typeof(Transform) && f.FieldType != typeof(RectTransform)) continue;
                f.SetValue(c, NewChild(c.gameObject, f.Name, f.FieldType, depth + 1));
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        /// <summary>
        /// Name, load state and build index are fixed values here, so every Scene value looks the
        /// same, unlike Unity's per-scene data.
        /// </summary>
        public string name { get { return "Main"; } }
        public bool isLoaded { get { return true; } }
        public int buildIndex { get { return 0; } }
        public GameObject[] GetRootGameObjects() { return Engine.Roots().ToArray(); }
    }
    public enum LoadSceneMode { Single, Additive }
    public static class SceneManager
    {
        public static event UnityEngine.Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() { return new Scene(); }
        /// <summary>
        /// Only raises sceneLoaded here: the name or index is ignored and no objects are destroyed
        /// or loaded, while Unity replaces the current scene.
        /// </summary>
        public static void LoadScene(string sceneName) { sceneLoaded?.Invoke(new Scene(), LoadSceneMode.Single); }
        public static void LoadScene(int index) { sceneLoaded?.Invoke(new Scene(), LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            // The scene "load" and sceneLoaded run before the operation is returned, so it is
            // already done, whereas Unity loads the scene in the background.
            LoadScene(sceneName);
            op.Complete();
            return op;
        }
    }
}
