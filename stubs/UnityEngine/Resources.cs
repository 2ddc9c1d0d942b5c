// Stand-in for Unity: assets are JSON files under Resources/ in the program's folder. "m_Script" names the
// asset's class, the file name is its name; fields are filled by name, a reference to another asset by that
// asset's name, so that every reference to one asset is the same instance.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        static List<(string path, Object asset)> assets;

        /// <summary>The assets of type T in that folder and below it.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = path.Trim('/') + "/";
            return Assets().Where(entry => entry.path.StartsWith(folder))
                .Select(entry => entry.asset).OfType<T>().ToArray();
        }

        internal static Object Find(string name) => Assets().First(entry => entry.asset.name == name).asset;

        static List<(string path, Object asset)> Assets()
        {
            if (assets != null) return assets;
            string root = Path.Combine(AppContext.BaseDirectory, "Resources");
            var files = Directory.GetFiles(root, "*.json", SearchOption.AllDirectories)
                .Select(file => (file, json: JObject.Parse(File.ReadAllText(file)))).ToList();

            assets = files.Select(file => (Path.GetRelativePath(root, file.file).Replace('\\', '/'),
                Create(file.json, Path.GetFileNameWithoutExtension(file.file)))).ToList();
            for (int i = 0; i < files.Count; i++)
                JsonUtility.Fill(files[i].json, assets[i].asset);
            return assets;
        }

        static Object Create(JObject json, string name)
        {
            string typeName = (string)json["m_Script"];
            Type type = AppDomain.CurrentDomain.GetAssemblies().Select(assembly => assembly.GetType(typeName))
                .First(found => found != null);
            Object asset = (Object)Activator.CreateInstance(type);
            asset.name = name;
            return asset;
        }
    }

    public static class JsonUtility
    {
        public static void FromJsonOverwrite(string json, object objectToOverwrite) =>
            Fill(JObject.Parse(json), objectToOverwrite);

        /// <summary>Fills the public and [SerializeField] instance fields that the JSON names.</summary>
        internal static void Fill(JObject json, object target)
        {
            foreach (JProperty property in json.Properties())
            {
                FieldInfo field = FindField(target.GetType(), property.Name);
                if (field != null)
                    field.SetValue(target, Convert(property.Value, field.FieldType));
            }
        }

        static FieldInfo FindField(Type type, string name)
        {
            for (; type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public |
                    BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (field != null && (field.IsPublic || field.IsDefined(typeof(SerializeField))))
                    return field;
            }
            return null;
        }

        static object Convert(JToken value, Type type)
        {
            if (typeof(Object).IsAssignableFrom(type))
                return Resources.Find((string)value);
            if (type.IsArray && typeof(Object).IsAssignableFrom(type.GetElementType()))
            {
                Array array = Array.CreateInstance(type.GetElementType(), value.Count());
                for (int i = 0; i < array.Length; i++)
                    array.SetValue(Convert(value[i], type.GetElementType()), i);
                return array;
            }
            return value.ToObject(type);
        }
    }
}
