// Part of the Unity engine stand-in: JsonUtility over the fields Unity serializes (public or [SerializeField], [Serializable] types).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Reads and writes JSON through System.Text.Json, walking instance fields base type first and
    /// taking those that are public or marked SerializeField, not readonly or NonSerialized, and of
    /// a supported type; nested objects, one-level arrays and lists go through the same steps.
    /// </summary>
    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            return (T)FromJson(json, typeof(T));
        }

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json))
            {
                return null;
            }
            object target = Create(type);
            // Malformed text throws System.Text.Json's JsonException here, where Unity throws
            // ArgumentException.
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                if (doc.RootElement.ValueKind != JsonValueKind.Object)
                {
                    throw new ArgumentException("JSON must represent an object type.");
                }
                Fill(target, doc.RootElement);
            }
            return target;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                Fill(objectToOverwrite, doc.RootElement);
            }
        }

        public static string ToJson(object obj)
        {
            return ToJson(obj, false);
        }

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null)
            {
                return "";
            }
            MemoryStream ms = new MemoryStream();
            JsonWriterOptions options = new JsonWriterOptions { Indented = prettyPrint, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
            using (Utf8JsonWriter w = new Utf8JsonWriter(ms, options))
            {
                WriteObject(w, obj);
            }
            return System.Text.Encoding.UTF8.GetString(ms.ToArray());
        }

        private static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            List<Type> chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
            {
                chain.Insert(0, t);
            }
            foreach (Type t in chain)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
                    {
                        continue;
                    }
                    if (IsSupported(f.FieldType))
                    {
                        yield return f;
                    }
                }
            }
        }

        private static bool IsSupported(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string))
            {
                return true;
            }
            Type element = ElementType(t);
            if (element != null)
            {
                return ElementType(element) == null && IsSupported(element);
            }
            return !t.IsAbstract && !t.IsInterface && t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !t.IsGenericType;
        }

        private static Type ElementType(Type t)
        {
            if (t.IsArray && t.GetArrayRank() == 1)
            {
                return t.GetElementType();
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return t.GetGenericArguments()[0];
            }
            return null;
        }

        private static object Create(Type type)
        {
            if (type == typeof(string))
            {
                return "";
            }
            if (type.IsValueType)
            {
                return Activator.CreateInstance(type);
            }
            return Activator.CreateInstance(type, true);
        }

        private static void Fill(object target, JsonElement obj)
        {
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                JsonElement value;
                if (!obj.TryGetProperty(f.Name, out value))
                {
                    continue;
                }
                object v;
                if (TryRead(f.FieldType, value, f.GetValue(target), out v))
                {
                    f.SetValue(target, v);
                }
            }
        }

        private static bool TryRead(Type type, JsonElement e, object current, out object result)
        {
            result = null;
            try
            {
                if (type == typeof(string))
                {
                    if (e.ValueKind == JsonValueKind.Null)
                    {
                        result = null;
                        return true;
                    }
                    result = e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
                    return true;
                }
                if (type == typeof(bool))
                {
                    if (e.ValueKind == JsonValueKind.True || e.ValueKind == JsonValueKind.False)
                    {
                        result = e.GetBoolean();
                        return true;
                    }
                    return false;
                }
                if (type.IsPrimitive || type.IsEnum)
                {
                    string text = e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
                    if (type.IsEnum)
                    {
                        long n;
                        result = long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out n) ? Enum.ToObject(type, n) : Enum.Parse(type, text, true);
                        return true;
                    }
                    if (e.ValueKind != JsonValueKind.Number && e.ValueKind != JsonValueKind.String)
                    {
                        return false;
                    }
                    if (type == typeof(float) || type == typeof(double))
                    {
                        result = Convert.ChangeType(double.Parse(text, CultureInfo.InvariantCulture), type, CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        result = Convert.ChangeType(decimal.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture), type, CultureInfo.InvariantCulture);
                    }
                    return true;
                }
                Type element = ElementType(type);
                if (element != null)
                {
                    if (e.ValueKind != JsonValueKind.Array)
                    {
                        return false;
                    }
                    IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
                    foreach (JsonElement item in e.EnumerateArray())
                    {
                        object v;
                        list.Add(TryRead(element, item, null, out v) ? v : Create(element));
                    }
                    if (type.IsArray)
                    {
                        Array a = Array.CreateInstance(element, list.Count);
                        list.CopyTo(a, 0);
                        result = a;
                    }
                    else
                    {
                        result = list;
                    }
                    return true;
                }
                if (e.ValueKind != JsonValueKind.Object)
                {
                    return false;
                }
                object nested = current ?? Create(type);
                Fill(nested, e);
                result = nested;
                return true;
            }
            catch (Exception ex) when (ex is FormatException || ex is OverflowException || ex is ArgumentException || ex is InvalidCastException)
            {
                return false;
            }
        }

        private static void WriteObject(Utf8JsonWriter w, object obj)
        {
            w.WriteStartObject();
            foreach (FieldInfo f in SerializedFields(obj.GetType()))
            {
                w.WritePropertyName(f.Name);
                WriteValue(w, f.FieldType, f.GetValue(obj));
            }
            w.WriteEndObject();
        }

        private static void WriteValue(Utf8JsonWriter w, Type type, object value)
        {
            if (type == typeof(string))
            {
                w.WriteStringValue((string)value ?? "");
            }
            else if (type == typeof(bool))
            {
                w.WriteBooleanValue((bool)value);
            }
            else if (type.IsEnum)
            {
                w.WriteNumberValue(Convert.ToInt64(value, CultureInfo.InvariantCulture));
            }
            else if (type == typeof(float))
            {
                w.WriteNumberValue((float)value);
            }
            else if (type == typeof(double))
            {
                w.WriteNumberValue((double)value);
            }
            else if (type.IsPrimitive)
            {
                w.WriteRawValue(Convert.ToString(value, CultureInfo.InvariantCulture));
            }
            else if (ElementType(type) != null)
            {
                w.WriteStartArray();
                if (value != null)
                {
                    foreach (object item in (IEnumerable)value)
                    {
                        WriteValue(w, ElementType(type), item);
                    }
                }
                w.WriteEndArray();
            }
            else
            {
                WriteObject(w, value ?? Create(type));
            }
        }
    }
}
