// Headless stand-in for the JsonFx serializer (hands on to Newtonsoft.Json).
using System;
using System.Reflection;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace Pathfinding.Serialization.JsonFx
{
    public class JsonReaderSettings
    {
        public string TypeHintName { get; set; }
        public bool AllowNullValueTypes { get; set; }
        public bool AllowUnquotedObjectKeys { get; set; }
    }

    public class JsonReader
    {
        readonly string text;
        readonly JsonReaderSettings settings;

        public JsonReader(string input, JsonReaderSettings settings)
        {
            text = input;
            this.settings = settings ?? new JsonReaderSettings();
        }

        public object Deserialize(Type type)
        {
            // TypeHintName is never read, so a type hint in the text does not pick a derived type
            // as it does in JsonFx; that member is skipped as unknown instead.
            if (string.IsNullOrWhiteSpace(text)) return null;
            var s = JsonFxShared.Settings();
            if (settings.AllowNullValueTypes) s.NullValueHandling = NullValueHandling.Ignore;
            return JsonConvert.DeserializeObject(text, type, s);
        }
    }

    public class JsonWriter
    {
        readonly StringBuilder output;

        public JsonWriter(StringBuilder output)
        {
            this.output = output;
        }

        public void Write(object value)
        {
            output.Append(JsonConvert.SerializeObject(value, JsonFxShared.Settings()));
        }
    }

    static class JsonFxShared
    {
        static readonly Assembly Engine = typeof(UnityEngine.Object).Assembly;
        static readonly Resolver SharedResolver = new Resolver();

        public static JsonSerializerSettings Settings()
        {
            return new JsonSerializerSettings
            {
                Converters = { new StringEnumConverter(), new EngineObjectConverter() },
                ContractResolver = SharedResolver,
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                MissingMemberHandling = MissingMemberHandling.Ignore,
            };
        }

        class Resolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type type)
            {
                if (type.Assembly == Engine && type.IsValueType)
                    return type.GetFields(BindingFlags.Public | BindingFlags.Instance).Cast<MemberInfo>().ToList();
                return base.GetSerializableMembers(type);
            }
        }

        class EngineObjectConverter : JsonConverter
        {
            public override bool CanConvert(Type t) { return typeof(UnityEngine.Object).IsAssignableFrom(t); }
            public override void WriteJson(Newtonsoft.Json.JsonWriter w, object v, Newtonsoft.Json.JsonSerializer s) { w.WriteNull(); }
            public override object ReadJson(Newtonsoft.Json.JsonReader r, Type t, object existing, Newtonsoft.Json.JsonSerializer s)
            {
                r.Skip();
                return null;
            }
        }
    }
}
