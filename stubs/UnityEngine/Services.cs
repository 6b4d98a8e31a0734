// Stand-in for the Unity engine: Debug, Application, Resources, Font and JsonUtility, as plain stand-ins
// that write to the console and the file system. JsonUtility hands on to Newtonsoft.Json with the rules
// the lesson relies on (public fields; a null string, also in an array, is written as "", a null array as []). Written for
// this project; not Unity's code.
using System;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    }

    public static class Application
    {
        // As a built player keeps its data folder beside the program.
        public static string dataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Data");

        public static int targetFrameRate { get; set; } = -1;

        // The run ends after this frame.
        public static void Quit() => Engine.quit = true;

        // No browser here.
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public class Font : Object { }

    public static class Resources
    {
        public static Object GetBuiltinResource(Type type, string path)
        {
            var resource = (Object)Activator.CreateInstance(type);
            resource.name = path;
            return resource;
        }
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { ContractResolver = new FieldRules() };

        public static string ToJson(object obj) => JsonConvert.SerializeObject(obj, Settings);

        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json, Settings);

        private sealed class FieldRules : DefaultContractResolver
        {
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                if (property.PropertyType == typeof(string) || property.PropertyType.IsArray)
                    property.ValueProvider = new NoNulls(property.ValueProvider, property.PropertyType);
                return property;
            }
        }

        private sealed class NoNulls : IValueProvider
        {
            private readonly IValueProvider inner;
            private readonly Type type;

            public NoNulls(IValueProvider inner, Type type) { this.inner = inner; this.type = type; }

            public object GetValue(object target)
            {
                object value = inner.GetValue(target);
                if (value is string[] strings) return Array.ConvertAll(strings, s => s ?? "");
                return value ?? (type == typeof(string) ? "" : Array.CreateInstance(type.GetElementType(), 0));
            }

            public void SetValue(object target, object value) => inner.SetValue(target, value);
        }
    }
}
