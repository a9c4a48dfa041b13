// Plain stand-in of Unity's JsonUtility for running the scripts without the engine: the serialized fields
// (public or [SerializeField]) of plain classes, nested [Serializable] classes, lists, arrays, enums (as numbers).
// References to engine objects are left out.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            using var ms = new MemoryStream();
            using (var w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = prettyPrint }))
                WriteObject(w, obj, obj.GetType(), 0);
            return Encoding.UTF8.GetString(ms.ToArray());
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (objectToOverwrite == null) throw new ArgumentNullException(nameof(objectToOverwrite));
            if (string.IsNullOrEmpty(json)) return;
            JsonDocument doc;
            try { doc = JsonDocument.Parse(json); }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message); }
            using (doc) if (doc.RootElement.ValueKind == JsonValueKind.Object) ReadInto(objectToOverwrite, doc.RootElement, 0);
        }

        static bool SkipType(Type t)
        {
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return SkipType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SkipType(t.GetGenericArguments()[0]);
            return false;
        }

        // The fields of the declared type are written, as Unity does.
        static void WriteObject(Utf8JsonWriter w, object obj, Type type, int depth)
        {
            w.WriteStartObject();
            if (depth < 10)
                foreach (var f in Serialization.SerializedFields(type))
                {
                    if (SkipType(f.FieldType)) continue;
                    w.WritePropertyName(f.Name);
                    WriteValue(w, f.FieldType, f.GetValue(obj), depth);
                }
            w.WriteEndObject();
        }

        static void WriteValue(Utf8JsonWriter w, Type t, object v, int depth)
        {
            if (t == typeof(string)) { w.WriteStringValue((string)v ?? ""); return; }
            if (t == typeof(bool)) { w.WriteBooleanValue((bool)v); return; }
            if (t.IsEnum) { w.WriteNumberValue(Convert.ToInt64(v)); return; }
            // Utf8JsonWriter writes a whole float without a decimal point, so 1f comes out as 1,
            // where Unity writes 1.0; both read back to the same value.
            if (t == typeof(float)) { w.WriteNumberValue((float)v); return; }
            if (t == typeof(double)) { w.WriteNumberValue((double)v); return; }
            if (t == typeof(char)) { w.WriteNumberValue((char)v); return; }
            if (t == typeof(ulong)) { w.WriteNumberValue((ulong)v); return; }
            if (t.IsPrimitive) { w.WriteNumberValue(Convert.ToInt64(v)); return; }
            if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                w.WriteStartArray();
                if (v != null) foreach (var e in (IEnumerable)v) WriteValue(w, et, e, depth + 1);
                w.WriteEndArray();
                return;
            }
            WriteObject(w, v ?? Serialization.NewInstance(t), t, depth + 1);
        }

        static void ReadInto(object obj, JsonElement el, int depth)
        {
            if (depth > 10) return;
            foreach (var f in Serialization.SerializedFields(obj.GetType()))
            {
                if (SkipType(f.FieldType) || !el.TryGetProperty(f.Name, out var p)) continue;
                f.SetValue(obj, ReadValue(f.FieldType, p, f.GetValue(obj), depth));
            }
        }

        static object ReadValue(Type t, JsonElement el, object existing, int depth)
        {
            if (t == typeof(string)) return el.ValueKind == JsonValueKind.String ? el.GetString() : el.ValueKind == JsonValueKind.Null ? "" : el.ToString();
            if (t == typeof(bool)) return el.ValueKind == JsonValueKind.True || (el.ValueKind == JsonValueKind.Number && el.GetDouble() != 0);
            if (t.IsEnum) return el.ValueKind == JsonValueKind.String ? Enum.Parse(t, el.GetString()) : Enum.ToObject(t, Long(el));
            if (t == typeof(float)) return el.ValueKind == JsonValueKind.Number ? el.GetSingle() : 0f;
            if (t == typeof(double)) return el.ValueKind == JsonValueKind.Number ? el.GetDouble() : 0d;
            if (t == typeof(char)) return (char)Long(el);
            if (t.IsPrimitive) return Convert.ChangeType(Long(el), t);
            if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                var items = new List<object>();
                if (el.ValueKind == JsonValueKind.Array) foreach (var e in el.EnumerateArray()) items.Add(ReadValue(et, e, null, depth + 1));
                if (t.IsArray)
                {
                    var a = Array.CreateInstance(et, items.Count);
                    for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
                    return a;
                }
                var l = (IList)Activator.CreateInstance(t);
                foreach (var i in items) l.Add(i);
                return l;
            }
            var obj = existing ?? Serialization.NewInstance(t);
            if (el.ValueKind == JsonValueKind.Object) ReadInto(obj, el, depth + 1);
            return obj;
        }

        static long Long(JsonElement el)
        {
            if (el.ValueKind != JsonValueKind.Number) return 0;
            return el.TryGetInt64(out long l) ? l : (long)el.GetDouble();
        }
    }
}
