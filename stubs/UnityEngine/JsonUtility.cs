// Stand-in for Unity's JsonUtility: Unity's serialization rules, read and written with System.Text.Json.
using System.Buffers;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// The fields written and read are those Serialization.Fields gives (Unity's rule, shared with
    /// Instantiate), of the types the message classes have: bool, integers, float, string, enums
    /// (as numbers), [Serializable] classes and structs, and one-dimensional arrays of those. Other
    /// fields and all properties are skipped. Reading keeps the value of every field whose key is
    /// missing and ignores unknown keys. Writing never writes null: a null string is "", a null
    /// array is [] and a null nested object is an object of its defaults.
    /// </summary>
    public static class JsonUtility
    {
        enum Kind { Unsupported, String, Bool, Integer, Float, Enum, Object, Array }

        sealed class FieldPlan
        {
            public FieldInfo field;
            public JsonEncodedText name;
            public Kind kind;
            public System.Type elementType;
            public Kind elementKind;
        }

        sealed class Contract
        {
            public FieldPlan[] fields;
            public Dictionary<string, FieldPlan> byName;
        }

        static readonly ConcurrentDictionary<System.Type, Contract> s_Contracts = new ConcurrentDictionary<System.Type, Contract>();
        static readonly ConcurrentDictionary<System.Type, Kind> s_Kinds = new ConcurrentDictionary<System.Type, Kind>();

        static readonly JsonWriterOptions s_WriterOptions = new JsonWriterOptions
        {
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
            Indented = false
        };

        public static string ToJson(object obj)
        {
            if (obj == null)
                return "";
            ArrayBufferWriter<byte> buffer = new ArrayBufferWriter<byte>();
            using (Utf8JsonWriter writer = new Utf8JsonWriter(buffer, s_WriterOptions))
            {
                WriteObject(writer, obj, GetContract(obj.GetType()));
            }
            return Encoding.UTF8.GetString(buffer.WrittenSpan);
        }

        public static T FromJson<T>(string json)
        {
            return (T)FromJson(json, typeof(T));
        }

        static object FromJson(string json, System.Type type)
        {
            if (string.IsNullOrEmpty(json))
                return null;
            if (type.IsAbstract || IsEngineObject(type))
                throw new System.ArgumentException("FromJson: cannot make a " + type.Name + " from JSON");

            JsonDocument document;
            try
            {
                document = JsonDocument.Parse(json);
            }
            catch (JsonException e)
            {
                throw new System.ArgumentException("JSON parse error: " + e.Message);
            }
            using (document)
            {
                if (document.RootElement.ValueKind != JsonValueKind.Object)
                    throw new System.ArgumentException("FromJson: the JSON is not an object");
                Contract contract = GetContract(type);
                object result = CreateInstance(type);
                ReadObject(document.RootElement, result, contract);
                return result;
            }
        }

        #region Writing

        static void WriteObject(Utf8JsonWriter writer, object obj, Contract contract)
        {
            writer.WriteStartObject();
            foreach (FieldPlan plan in contract.fields)
            {
                writer.WritePropertyName(plan.name);
                object value = plan.field.GetValue(obj);
                if (plan.kind == Kind.Array)
                {
                    writer.WriteStartArray();
                    if (value != null)
                    {
                        foreach (object element in (IEnumerable)value)
                            WriteValue(writer, element, plan.elementType, plan.elementKind);
                    }
                    writer.WriteEndArray();
                }
                else
                {
                    WriteValue(writer, value, plan.field.FieldType, plan.kind);
                }
            }
            writer.WriteEndObject();
        }

        static void WriteValue(Utf8JsonWriter writer, object value, System.Type type, Kind kind)
        {
            switch (kind)
            {
                case Kind.String:
                    writer.WriteStringValue((string)value ?? "");
                    break;
                case Kind.Bool:
                    writer.WriteBooleanValue((bool)value);
                    break;
                case Kind.Integer:
                case Kind.Enum:
                    writer.WriteNumberValue(System.Convert.ToInt64(value, CultureInfo.InvariantCulture));
                    break;
                case Kind.Float:
                    writer.WriteRawValue(FormatNumber(((float)value).ToString("R", CultureInfo.InvariantCulture)));
                    break;
                case Kind.Object:
                    WriteObject(writer, value ?? CreateInstance(type), GetContract(type));
                    break;
            }
        }

        // Unity writes a whole float with ".0", as 5000.0.
        static string FormatNumber(string text)
        {
            foreach (char c in text)
            {
                if ((c < '0' || c > '9') && c != '-')
                    return text;
            }
            return text + ".0";
        }

        #endregion

        #region Reading

        static void ReadObject(JsonElement element, object target, Contract contract)
        {
            foreach (JsonProperty property in element.EnumerateObject())
            {
                FieldPlan plan;
                if (!contract.byName.TryGetValue(property.Name, out plan))
                    continue;
                object current = plan.kind == Kind.Object ? plan.field.GetValue(target) : null;
                object value = ReadValue(property.Value, plan.field.FieldType, plan.kind, plan, current);
                if (value != null || !plan.field.FieldType.IsValueType)
                    plan.field.SetValue(target, value);
            }
        }

        // Gives the value to store, or the current one when the JSON value is null.
        static object ReadValue(JsonElement element, System.Type type, Kind kind, FieldPlan plan, object current)
        {
            if (element.ValueKind == JsonValueKind.Null)
                return kind == Kind.String ? null : current;

            switch (kind)
            {
                case Kind.String:
                    if (element.ValueKind == JsonValueKind.String)
                        return element.GetString();
                    if (element.ValueKind == JsonValueKind.Number || element.ValueKind == JsonValueKind.True || element.ValueKind == JsonValueKind.False)
                        return element.GetRawText();
                    break;
                case Kind.Bool:
                    if (element.ValueKind == JsonValueKind.True || element.ValueKind == JsonValueKind.False)
                        return element.GetBoolean();
                    if (element.ValueKind == JsonValueKind.Number)
                        return element.GetDouble() != 0.0;
                    break;
                case Kind.Integer:
                case Kind.Enum:
                    if (element.ValueKind == JsonValueKind.Number)
                    {
                        long number;
                        if (!element.TryGetInt64(out number))
                            number = (long)element.GetDouble();
                        if (kind == Kind.Enum)
                            return System.Enum.ToObject(type, number);
                        return System.Convert.ChangeType(number, type, CultureInfo.InvariantCulture);
                    }
                    break;
                case Kind.Float:
                    if (element.ValueKind == JsonValueKind.Number)
                        return (float)element.GetDouble();
                    break;
                case Kind.Object:
                    if (element.ValueKind == JsonValueKind.Object)
                    {
                        object target = current ?? CreateInstance(type);
                        ReadObject(element, target, GetContract(type));
                        return target;
                    }
                    break;
                case Kind.Array:
                    if (element.ValueKind == JsonValueKind.Array)
                    {
                        List<object> items = new List<object>();
                        foreach (JsonElement item in element.EnumerateArray())
                        {
                            object value = ReadValue(item, plan.elementType, plan.elementKind, null, null);
                            if (value == null && plan.elementType.IsValueType)
                                value = System.Activator.CreateInstance(plan.elementType);
                            items.Add(value);
                        }
                        System.Array array = System.Array.CreateInstance(plan.elementType, items.Count);
                        for (int i = 0; i < items.Count; i++)
                            array.SetValue(items[i], i);
                        return array;
                    }
                    break;
            }
            throw new System.ArgumentException("JSON value " + element.GetRawText() + " cannot be read into a field of type " + type.Name + ".");
        }

        #endregion

        #region Contracts

        // The classes read from JSON, and those nested in a message, all have a parameterless constructor.
        static object CreateInstance(System.Type type)
        {
            return System.Activator.CreateInstance(type, true);
        }

        static Contract GetContract(System.Type type)
        {
            return s_Contracts.GetOrAdd(type, BuildContract);
        }

        static Contract BuildContract(System.Type type)
        {
            List<FieldPlan> fields = new List<FieldPlan>();
            Dictionary<string, FieldPlan> byName = new Dictionary<string, FieldPlan>();
            foreach (FieldInfo field in Serialization.Fields(type))
            {
                FieldPlan plan = new FieldPlan { field = field, name = JsonEncodedText.Encode(field.Name, JavaScriptEncoder.UnsafeRelaxedJsonEscaping) };
                plan.kind = GetKind(field.FieldType);
                if (plan.kind == Kind.Array)
                {
                    plan.elementType = field.FieldType.GetElementType();
                    plan.elementKind = GetKind(plan.elementType);
                    if (plan.elementKind == Kind.Unsupported || plan.elementKind == Kind.Array)
                        continue;
                }
                else if (plan.kind == Kind.Unsupported)
                {
                    continue;
                }
                fields.Add(plan);
                byName[field.Name] = plan;
            }

            return new Contract
            {
                fields = fields.ToArray(),
                byName = byName
            };
        }

        static Kind GetKind(System.Type type)
        {
            return s_Kinds.GetOrAdd(type, ClassifyType);
        }

        static Kind ClassifyType(System.Type type)
        {
            if (type == typeof(string))
                return Kind.String;
            if (type == typeof(bool))
                return Kind.Bool;
            if (type == typeof(float))
                return Kind.Float;
            if (type.IsEnum)
                return Kind.Enum;
            // Double, ulong and char fall through to the later checks and end as Unsupported, so
            // fields of those types are skipped. Unity's JsonUtility serializes all three.
            if (type == typeof(int) || type == typeof(long) || type == typeof(short) || type == typeof(sbyte)
                || type == typeof(uint) || type == typeof(ushort) || type == typeof(byte))
                return Kind.Integer;
            // Only arrays count as lists here. A List<T> field fails the namespace check below and
            // is skipped, while Unity serializes List<T> like an array.
            if (type.IsArray)
                return type.GetArrayRank() == 1 ? Kind.Array : Kind.Unsupported;
            // A nested object must be a [Serializable] class or struct of the scripts (or a math struct of the stand-in).
            if (!type.IsDefined(typeof(System.SerializableAttribute), false) || type.IsAbstract || type.IsPrimitive || type.IsPointer)
                return Kind.Unsupported;
            if (type.Namespace != null && (type.Namespace == "System" || type.Namespace.StartsWith("System.")))
                return Kind.Unsupported;
            if (typeof(System.Delegate).IsAssignableFrom(type))
                return Kind.Unsupported;
            // Fields referring to a UnityEngine.Object are skipped entirely. Unity's JsonUtility
            // writes such a reference as an object holding its instanceID.
            if (IsEngineObject(type))
                return Kind.Unsupported;
            return Kind.Object;
        }

        static bool IsEngineObject(System.Type type)
        {
            for (System.Type t = type; t != null; t = t.BaseType)
            {
                if (t.FullName == "UnityEngine.Object")
                    return true;
            }
            return false;
        }

        #endregion
    }
}
