// Stand-in for UnityEngine.Resources, TextAsset, ScriptableObject and ISerializationCallbackReceiver.
// The game's art and resources are not in the repository: Load hands out a blank placeholder of the
// asked type (a placeholder GameObject for prefabs and components, an empty instance otherwise), the
// same one for the same path. A path with an asset file under Data/Resources (`<path>.asset`, whose
// m_Script line names its script class) loads as an instance of that class with the serialized fields
// the file lists after that line, as Unity's YAML writes them (`name: value`, or `name:` and a
// `- value` line per element of a list; an element of a class, `- name: value` and its other fields'
// deeper lines), then OnAfterDeserialize; the other fields keep their defaults.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = systemTypeInstance.FullName + ":" + path;
            if (!s_loaded.TryGetValue(key, out Object asset) || !asset)
                s_loaded[key] = asset = Script(path, systemTypeInstance) ?? Placeholders.Asset(systemTypeInstance, path);
            return asset;
        }
        // The ScriptableObject that Data/Resources/<path>.asset names in its m_Script line, blank; null without one.
        static Object Script(string path, Type type)
        {
            string file = Path.Combine(Application.dataPath, "Resources", path + ".asset");
            if (!File.Exists(file)) return null;
            string script = File.ReadLines(file).Select(line => line.Trim()).FirstOrDefault(line => line.StartsWith("m_Script:"))?.Substring(9).Trim();
            Type scriptType = script == null ? null : AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(script)).FirstOrDefault(t => t != null);
            if (scriptType == null || !typeof(ScriptableObject).IsAssignableFrom(scriptType) || !type.IsAssignableFrom(scriptType)) return null;
            ScriptableObject asset = ScriptableObject.CreateInstance(scriptType);
            asset.name = Path.GetFileName(path);
            ReadFields(asset, File.ReadLines(file).SkipWhile(line => !line.Trim().StartsWith("m_Script:")).Skip(1));
            return asset;
        }
        static void ReadFields(ScriptableObject asset, IEnumerable<string> lines)
        {
            System.Reflection.FieldInfo field = null;
            object element = null; // a list's element that a `- name: value` line began; its deeper lines set its fields
            int indent = 0;
            foreach (string line in lines.Where(line => line.Trim().Length > 0))
            {
                string text = line.Trim();
                if (element != null && line.Length - line.TrimStart().Length > indent && !text.StartsWith("- ")) { Set(element, text); continue; }
                element = null;
                if (text.StartsWith("- "))
                {
                    Type type = field.FieldType.GetGenericArguments()[0];
                    string item = text.Substring(2).Trim();
                    if (Type.GetTypeCode(type) == TypeCode.Object && item.Contains(':')) { element = Activator.CreateInstance(type); indent = line.Length - line.TrimStart().Length; Set(element, item); }
                    ((System.Collections.IList)field.GetValue(asset)).Add(element ?? Value(item, type));
                }
                else field = Set(asset, text);
            }
            if (field != null) (asset as ISerializationCallbackReceiver)?.OnAfterDeserialize();
        }
        // Sets the field that a `name: value` line names (declared by target's class or a base); returns it.
        static System.Reflection.FieldInfo Set(object target, string text)
        {
            int colon = text.IndexOf(':');
            string name = text.Substring(0, colon), value = text.Substring(colon + 1).Trim();
            System.Reflection.FieldInfo field = null;
            for (Type t = target.GetType(); field == null; t = t.BaseType)
                field = t.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
            field.SetValue(target, value.Length > 0 ? Value(value, field.FieldType) : Activator.CreateInstance(field.FieldType));
            return field;
        }
        static object Value(string text, Type type)
        {
            return type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
        }
        public static Object LoadAssetAtPath(string assetPath, Type type) { return Load(assetPath, type); }
        public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
        public static ResourceRequest LoadAsync(string path, Type type)
        {
            var request = new ResourceRequest();
            request.m_work = () => request.asset = Load(path, type);
            return request;
        }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(null); }
        public static void UnloadAsset(Object assetToUnload) { }

        internal static void Forget() { s_loaded.Clear(); }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal ResourceRequest() : base(null) { }
        public Object asset { get; internal set; }
    }

    // Blank stand-ins for the art that the repository does not hold.
    internal static class Placeholders
    {
        internal static Object Asset(Type type, string path)
        {
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                var go = new GameObject(name, false) { m_placeholder = true, m_asset = true };
                Views.Place(go, path);
                return type == typeof(Object) || type == typeof(GameObject) ? go : go.GetComponent(type);
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract) return ScriptableObject.CreateInstance(type);
            if (type.IsAbstract) return null;
            var blank = (Object)(type.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, Type.EmptyTypes) != null
                ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type));
            blank.name = name;
            return blank;
        }
    }

    public class TextAsset : Object
    {
        byte[] m_bytes = new byte[0];

        public TextAsset() { }
        public TextAsset(string text) { m_bytes = System.Text.Encoding.UTF8.GetBytes(text); }
        internal TextAsset(byte[] bytes) { m_bytes = bytes; }

        public string text { get { return WWW.Decode(m_bytes); } }
        public byte[] bytes { get { return m_bytes; } }
        public override string ToString() { return text; }
    }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            foreach (string message in new[] { "Awake", "OnEnable" })
            {
                var m = type.GetMethod(message, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                try { m?.Invoke(so, null); }
                catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException); }
            }
            return so;
        }
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
    }

    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }
}
