// JsonFx replacement (JsonFx.Json is not served by any registry): JsonReader.Deserialize and
// JsonWriter.Serialize, handing the parsing and writing to System.Text.Json. As JsonFx does, an
// object read as object gives a Dictionary<string, object>, a whole number a boxed int (a long when
// it does not fit), an array an object[]; typed targets are filled field by field.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace JsonFx.Json
{
    public static class JsonReader
    {
        public static T Deserialize<T>(string value)
        {
            return (T)Deserialize(value, typeof(T));
        }

        public static object Deserialize(string value, Type type)
        {
            using (JsonDocument doc = JsonDocument.Parse(value))
            {
                return Read(doc.RootElement, type);
            }
        }

        private static object Read(JsonElement e, Type t)
        {
            if (e.ValueKind == JsonValueKind.Null || e.ValueKind == JsonValueKind.Undefined)
            {
                return t.IsValueType && Nullable.GetUnderlyingType(t) == null ? Activator.CreateInstance(t) : null;
            }
            t = Nullable.GetUnderlyingType(t) ?? t;
            if (t == typeof(object)) return Plain(e);
            if (t == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
            if (t == typeof(bool)) return e.GetBoolean();
            if (t.IsEnum)
            {
                return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString(), true) : Enum.ToObject(t, e.GetInt64());
            }
            if (t.IsPrimitive || t == typeof(decimal))
            {
                object number = e.ValueKind == JsonValueKind.String ? (object)e.GetString() : e.TryGetInt64(out long l) ? (object)l : e.GetDouble();
                return Convert.ChangeType(number, t, System.Globalization.CultureInfo.InvariantCulture);
            }
            if (t.IsArray)
            {
                Type element = t.GetElementType();
                Array array = Array.CreateInstance(element, e.GetArrayLength());
                int i = 0;
                foreach (JsonElement item in e.EnumerateArray()) array.SetValue(Read(item, element), i++);
                return array;
            }
            if (typeof(IDictionary).IsAssignableFrom(t))
            {
                Type valueType = t.IsGenericType ? t.GetGenericArguments()[1] : typeof(object);
                IDictionary dict = (IDictionary)Activator.CreateInstance(t);
                foreach (JsonProperty p in e.EnumerateObject()) dict[p.Name] = Read(p.Value, valueType);
                return dict;
            }
            if (typeof(IList).IsAssignableFrom(t))
            {
                Type element = t.IsGenericType ? t.GetGenericArguments()[0] : typeof(object);
                IList list = (IList)Activator.CreateInstance(t);
                foreach (JsonElement item in e.EnumerateArray()) list.Add(Read(item, element));
                return list;
            }
            object obj = Activator.CreateInstance(t, true);
            foreach (JsonProperty p in e.EnumerateObject())
            {
                FieldInfo f = t.GetField(p.Name, BindingFlags.Instance | BindingFlags.Public);
                if (f != null)
                {
                    f.SetValue(obj, Read(p.Value, f.FieldType));
                    continue;
                }
                PropertyInfo prop = t.GetProperty(p.Name, BindingFlags.Instance | BindingFlags.Public);
                if (prop != null && prop.CanWrite) prop.SetValue(obj, Read(p.Value, prop.PropertyType));
            }
            return obj;
        }

        private static object Plain(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    Dictionary<string, object> dict = new Dictionary<string, object>();
                    foreach (JsonProperty p in e.EnumerateObject()) dict[p.Name] = Plain(p.Value);
                    return dict;
                case JsonValueKind.Array:
                    List<object> list = new List<object>();
                    foreach (JsonElement item in e.EnumerateArray()) list.Add(Plain(item));
                    return list.ToArray();
                case JsonValueKind.String:
                    return e.GetString();
                case JsonValueKind.Number:
                    if (e.TryGetInt32(out int i)) return i;
                    if (e.TryGetInt64(out long l)) return l;
                    return e.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }
    }

    public static class JsonWriter
    {
        private static readonly JsonWriterOptions options = new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public static string Serialize(object value)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (Utf8JsonWriter w = new Utf8JsonWriter(stream, options))
                {
                    Write(w, value);
                }
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        private static void Write(Utf8JsonWriter w, object v)
        {
            switch (v)
            {
                case null:
                    w.WriteNullValue();
                    return;
                case string s:
                    w.WriteStringValue(s);
                    return;
                case bool b:
                    w.WriteBooleanValue(b);
                    return;
                case Enum en:
                    w.WriteStringValue(en.ToString());
                    return;
                case float f:
                    w.WriteNumberValue(f);
                    return;
                case double d:
                    w.WriteNumberValue(d);
                    return;
                case decimal m:
                    w.WriteNumberValue(m);
                    return;
                case IConvertible c when v.GetType().IsPrimitive && !(v is char):
                    w.WriteNumberValue(c.ToInt64(null));
                    return;
                case IDictionary dict:
                    w.WriteStartObject();
                    foreach (DictionaryEntry entry in dict)
                    {
                        w.WritePropertyName(entry.Key.ToString());
                        Write(w, entry.Value);
                    }
                    w.WriteEndObject();
                    return;
                case IEnumerable items:
                    w.WriteStartArray();
                    foreach (object item in items) Write(w, item);
                    w.WriteEndArray();
                    return;
            }
            // A DateTime lands here and is written as an object of its public properties, unlike
            // JsonFx, which writes a date string.
            w.WriteStartObject();
            foreach (FieldInfo f in v.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                w.WritePropertyName(f.Name);
                Write(w, f.GetValue(v));
            }
            foreach (PropertyInfo p in v.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                if (!p.CanRead || p.GetIndexParameters().Length > 0) continue;
                w.WritePropertyName(p.Name);
                Write(w, p.GetValue(v));
            }
            w.WriteEndObject();
        }
    }
}
