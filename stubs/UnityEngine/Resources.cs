// Stand-in for Unity's Resources and its assets (TextAsset, Sprite, Texture2D, AudioClip) read from the Resources folder
// beside the program, and the reader of the plain prefab outlines (*.prefab) that stand in for Unity's prefab files.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Texture2D : Object
    {
        public byte[] bytes;
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        internal Texture2D(byte[] bytes)
        {
            this.bytes = bytes;
            // Only the width and height in the PNG header are read and no pixels are decoded,
            // unlike Unity, whose texture holds the image; other formats leave both at zero.
            if (bytes != null && bytes.Length >= 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G')
            {
                width = bytes[16] << 24 | bytes[17] << 16 | bytes[18] << 8 | bytes[19];
                height = bytes[20] << 24 | bytes[21] << 16 | bytes[22] << 8 | bytes[23];
            }
        }
    }

    /// <summary>A placeholder image: it keeps its name, no pixels are decoded.</summary>
    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        /// <summary>
        /// The rect and pivot are ignored in this stub, unlike Unity, where they set the sprite's
        /// area and pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, name = "texture" }; }
    }

    public static class Resources
    {
        static Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type type)
        {
            string key = type.Name + ":" + path;
            if (cache.TryGetValue(key, out Object hit)) return hit;
            string file = Path.Combine(Root, path);
            Object result = null;
            if (type == typeof(GameObject) && File.Exists(file + ".prefab")) result = Prefab.Read(File.ReadAllLines(file + ".prefab"));
            else if (type == typeof(TextAsset))
            {
                // Only .json and .txt files become a TextAsset here, unlike Unity, which also
                // accepts extensions such as .bytes, .csv and .xml.
                string f = File.Exists(file + ".json") ? file + ".json" : file + ".txt";
                if (File.Exists(f)) result = new TextAsset { text = File.ReadAllText(f) };
            }
            else if ((type == typeof(Sprite) || type == typeof(Texture2D)) && File.Exists(file + ".png"))
            {
                Texture2D tex = new Texture2D(File.ReadAllBytes(file + ".png"));
                // A Sprite loaded here has no texture, unlike Unity, where sprite.texture gives
                // the loaded image.
                result = type == typeof(Sprite) ? new Sprite { name = Path.GetFileName(path) } : tex;
                result.name = Path.GetFileName(path);
            }
            else if (type == typeof(AudioClip) && File.Exists(file + ".wav")) result = new AudioClip { name = Path.GetFileName(path) };
            if (result != null) cache[key] = result;
            return result;
        }
    }

    /// <summary>Reads the plain prefab outline: one object a line, two spaces of indent a level, a leading '-' for an
    /// inactive object, then components by class name with Type(field=value ...) and tag=Name.</summary>
    static class Prefab
    {
        static Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal static GameObject Read(string[] lines)
        {
            List<Transform> stack = new List<Transform>();
            List<Action> binds = new List<Action>();
            GameObject root = null;
            foreach (string raw in lines)
            {
                if (raw.Trim().Length == 0 || raw.TrimStart().StartsWith("#")) continue;
                int depth = (raw.Length - raw.TrimStart().Length) / 2;
                List<string> tokens = Split(raw.Trim(), ' ');
                string name = tokens[0];
                GameObject go = new GameObject(name.TrimStart('-'), true);
                go.SetActiveSilently(!name.StartsWith("-"));
                if (depth == 0) root = go;
                else
                {
                    Transform parent = stack[depth - 1];
                    go.transform._parent = parent;
                    parent.children.Add(go.transform);
                }
                if (stack.Count > depth) stack.RemoveRange(depth, stack.Count - depth);
                stack.Add(go.transform);
                foreach (string token in tokens.Skip(1))
                {
                    if (token.StartsWith("tag=")) { go.tag = token.Substring(4); continue; }
                    int open = token.IndexOf('(');
                    string typeName = open < 0 ? token : token.Substring(0, open);
                    Type type = FindType(typeName);
                    Component c = type == typeof(Transform) ? go.transform : go.GetComponent(type) ?? go.AddComponent(type);
                    if (open < 0) continue;
                    foreach (string assignment in Split(token.Substring(open + 1, token.Length - open - 2), ' '))
                    {
                        int eq = assignment.IndexOf('=');
                        string field = assignment.Substring(0, eq), value = assignment.Substring(eq + 1);
                        binds.Add(() => Assign(c, field, value, root));
                    }
                }
            }
            foreach (Action bind in binds) bind();
            return root;
        }

        /// <summary>Splits on the separator outside quotes, brackets and parentheses.</summary>
        static List<string> Split(string s, char sep)
        {
            List<string> parts = new List<string>();
            StringBuilder cur = new StringBuilder();
            int depth = 0; bool quoted = false;
            foreach (char ch in s)
            {
                if (ch == '"') quoted = !quoted;
                else if (!quoted && (ch == '(' || ch == '[')) depth++;
                else if (!quoted && (ch == ')' || ch == ']')) depth--;
                if (ch == sep && depth == 0 && !quoted) { if (cur.Length > 0) parts.Add(cur.ToString()); cur.Clear(); }
                else cur.Append(ch);
            }
            if (cur.Length > 0) parts.Add(cur.ToString());
            return parts;
        }

        static Type FindType(string name)
        {
            if (types.TryGetValue(name, out Type t)) return t;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                t = a.GetTypes().FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
                if (t != null) return types[name] = t;
            }
            throw new Exception("prefab: no component type " + name);
        }

        static void Assign(Component c, string name, string value, GameObject root)
        {
            for (Type t = c.GetType(); t != null; t = t.BaseType)
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                FieldInfo f = t.GetField(name, flags) ?? t.GetField("m_" + char.ToUpper(name[0]) + name.Substring(1), flags);
                if (f != null)
                {
                    if (typeof(Events.UnityEventBase).IsAssignableFrom(f.FieldType)) AddListener((Events.UnityEventBase)f.GetValue(c), value, root);
                    else f.SetValue(c, Convert(f.FieldType, value, root));
                    return;
                }
                PropertyInfo p = t.GetProperty(name, flags);
                if (p != null && p.CanWrite) { p.SetValue(c, Convert(p.PropertyType, value, root)); return; }
            }
            throw new Exception("prefab: " + c.GetType().Name + " has no field " + name);
        }

        static GameObject Resolve(string path, GameObject root)
        {
            Transform t = path == "." ? root.transform : root.transform.Find(path);
            if (t == null) throw new Exception("prefab: no object " + path + " under " + root.name);
            return t.gameObject;
        }

        static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        static object Convert(Type type, string value, GameObject root)
        {
            if (type == typeof(string)) return value.Trim('"');
            if (type == typeof(int)) return int.Parse(value);
            if (type == typeof(float)) return F(value);
            if (type == typeof(bool)) return bool.Parse(value);
            if (type.IsEnum) return Enum.Parse(type, value);
            if (type == typeof(GameObject)) return Resolve(value, root);
            if (typeof(Component).IsAssignableFrom(type)) return Resolve(value, root).GetComponent(type);
            string[] n = value.Split(',');
            if (type == typeof(Vector3)) return new Vector3(F(n[0]), F(n[1]), F(n[2]));
            if (type == typeof(Vector2)) return new Vector2(F(n[0]), F(n[1]));
            if (type == typeof(Quaternion)) return Quaternion.Euler(F(n[0]), F(n[1]), F(n[2]));
            if (type == typeof(Color)) return new Color(F(n[0]), F(n[1]), F(n[2]), n.Length > 3 ? F(n[3]) : 1);
            if (type.IsArray)
            {
                List<string> items = Split(value.Substring(1, value.Length - 2), ',');
                Array a = Array.CreateInstance(type.GetElementType(), items.Count);
                for (int i = 0; i < items.Count; i++) a.SetValue(Convert(type.GetElementType(), items[i], root), i);
                return a;
            }
            throw new Exception("prefab: cannot set a " + type.Name + " from " + value);
        }

        /// <summary>path:Class.Method or path:Class.Method(arg): a persistent listener.</summary>
        static void AddListener(Events.UnityEventBase e, string value, GameObject root)
        {
            int colon = value.IndexOf(':');
            string call = value.Substring(colon + 1);
            int open = call.IndexOf('(');
            string head = open < 0 ? call : call.Substring(0, open);
            int dot = head.LastIndexOf('.');
            Component target = Resolve(value.Substring(0, colon), root).GetComponent(FindType(head.Substring(0, dot)));
            MethodInfo m = target.GetType().GetMethods().First(x => x.Name == head.Substring(dot + 1) && x.GetParameters().Length <= 1);
            object[] args = null;
            if (open >= 0) args = new[] { Convert(m.GetParameters()[0].ParameterType, call.Substring(open + 1, call.Length - open - 2), root) };
            e.AddPersistent(target, m, args);
        }
    }
}
