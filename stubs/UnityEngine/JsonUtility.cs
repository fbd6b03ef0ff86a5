// Stand-in for Unity's JsonUtility: Unity's serialization rules, read and written with System.Text.Json.
using System.Buffers;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// The fields written and read are those Unity serializes: public or [SerializeField], not
    /// static, readonly, const or [NonSerialized], base class fields first, in declaration order.
    /// Their types: bool, integers, float, double, string, enums (as numbers), [Serializable]
    /// classes and structs, and one-dimensional arrays or Lists of those. Other fields and all
    /// properties are skipped. Reading keeps the value of every field whose key is missing and
    /// ignores unknown keys. Writing never writes null: a null string is "", a null array or List
    /// is [] and a null nested object is an object of its defaults.
    /// </summary>
    public static class JsonUtility
    {
        // Unity stops serializing nested objects below this depth.
        const int MaxDepth = 10;

        enum Kind { Unsupported, String, Bool, Integer, Float, Double, Enum, Object, Array, List }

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
            public ConstructorInfo ctor;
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
                WriteObject(writer, obj, GetContract(obj.GetType()), 0);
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
                throw new System.ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");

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
                    throw new System.ArgumentException("JSON must represent an object type.");
                Contract contract = GetContract(type);
                object result = CreateInstance(type, contract);
                ReadObject(document.RootElement, result, contract, 0);
                return result;
            }
        }

        #region Writing

        static void WriteObject(Utf8JsonWriter writer, object obj, Contract contract, int depth)
        {
            writer.WriteStartObject();
            foreach (FieldPlan plan in contract.fields)
            {
                if (depth >= MaxDepth && (plan.kind == Kind.Object || plan.elementKind == Kind.Object))
                    continue;
                writer.WritePropertyName(plan.name);
                object value = plan.field.GetValue(obj);
                if (plan.kind == Kind.Array || plan.kind == Kind.List)
                {
                    writer.WriteStartArray();
                    if (value != null)
                    {
                        foreach (object element in (IEnumerable)value)
                            WriteValue(writer, element, plan.elementType, plan.elementKind, depth + 1);
                    }
                    writer.WriteEndArray();
                }
                else
                {
                    WriteValue(writer, value, plan.field.FieldType, plan.kind, depth + 1);
                }
            }
            writer.WriteEndObject();
        }

        static void WriteValue(Utf8JsonWriter writer, object value, System.Type type, Kind kind, int depth)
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
                    if (value is ulong)
                        writer.WriteNumberValue((ulong)value);
                    else
                        writer.WriteNumberValue(System.Convert.ToInt64(value, CultureInfo.InvariantCulture));
                    break;
                case Kind.Float:
                    writer.WriteRawValue(FormatNumber(((float)value).ToString("R", CultureInfo.InvariantCulture)));
                    break;
                case Kind.Double:
                    writer.WriteRawValue(FormatNumber(((double)value).ToString("R", CultureInfo.InvariantCulture)));
                    break;
                case Kind.Object:
                    Contract contract = GetContract(type);
                    WriteObject(writer, value ?? CreateInstance(type, contract), contract, depth);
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

        static void ReadObject(JsonElement element, object target, Contract contract, int depth)
        {
            foreach (JsonProperty property in element.EnumerateObject())
            {
                FieldPlan plan;
                if (!contract.byName.TryGetValue(property.Name, out plan))
                    continue;
                object current = plan.kind == Kind.Object ? plan.field.GetValue(target) : null;
                object value = ReadValue(property.Value, plan.field.FieldType, plan.kind, plan, current, depth + 1);
                if (value != null || !plan.field.FieldType.IsValueType)
                    plan.field.SetValue(target, value);
            }
        }

        // Gives the value to store, or the current one when the JSON value is null.
        static object ReadValue(JsonElement element, System.Type type, Kind kind, FieldPlan plan, object current, int depth)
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
                        object number;
                        long l;
                        ulong u;
                        if (element.TryGetInt64(out l))
                            number = l;
                        else if (element.TryGetUInt64(out u))
                            number = u;
                        else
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
                case Kind.Double:
                    if (element.ValueKind == JsonValueKind.Number)
                        return element.GetDouble();
                    break;
                case Kind.Object:
                    if (element.ValueKind == JsonValueKind.Object)
                    {
                        if (depth > MaxDepth)
                            return current;
                        Contract contract = GetContract(type);
                        object target = current ?? CreateInstance(type, contract);
                        ReadObject(element, target, contract, depth);
                        return target;
                    }
                    break;
                case Kind.Array:
                case Kind.List:
                    if (element.ValueKind == JsonValueKind.Array)
                    {
                        List<object> items = new List<object>();
                        foreach (JsonElement item in element.EnumerateArray())
                        {
                            object value = ReadValue(item, plan.elementType, plan.elementKind, null, null, depth);
                            if (value == null && plan.elementType.IsValueType)
                                value = System.Activator.CreateInstance(plan.elementType);
                            items.Add(value);
                        }
                        if (kind == Kind.Array)
                        {
                            System.Array array = System.Array.CreateInstance(plan.elementType, items.Count);
                            for (int i = 0; i < items.Count; i++)
                                array.SetValue(items[i], i);
                            return array;
                        }
                        IList list = (IList)System.Activator.CreateInstance(type);
                        foreach (object item in items)
                            list.Add(item);
                        return list;
                    }
                    break;
            }
            throw new System.ArgumentException("JSON value " + element.GetRawText() + " cannot be read into a field of type " + type.Name + ".");
        }

        #endregion

        #region Contracts

        static object CreateInstance(System.Type type, Contract contract)
        {
            if (type.IsValueType)
                return System.Activator.CreateInstance(type);
            // Without a parameterless constructor the object is made blank, so field initializers do not run.
            if (contract.ctor == null)
                return RuntimeHelpers.GetUninitializedObject(type);
            return contract.ctor.Invoke(null);
        }

        static Contract GetContract(System.Type type)
        {
            return s_Contracts.GetOrAdd(type, BuildContract);
        }

        static Contract BuildContract(System.Type type)
        {
            List<System.Type> chain = new List<System.Type>();
            for (System.Type t = type; t != null && t != typeof(object) && t != typeof(System.ValueType); t = t.BaseType)
            {
                // The engine stand-in's own classes (Object, Component, MonoBehaviour...) have no serialized fields.
                if (t.IsClass && t.Namespace != null && t.Namespace.StartsWith("UnityEngine"))
                    break;
                chain.Insert(0, t);
            }

            List<FieldPlan> fields = new List<FieldPlan>();
            Dictionary<string, FieldPlan> byName = new Dictionary<string, FieldPlan>();
            foreach (System.Type t in chain)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsInitOnly || field.IsDefined(typeof(System.NonSerializedAttribute), false))
                        continue;
                    if (!field.IsPublic && !field.IsDefined(typeof(SerializeField), false))
                        continue;
                    FieldPlan plan = new FieldPlan { field = field, name = JsonEncodedText.Encode(field.Name, JavaScriptEncoder.UnsafeRelaxedJsonEscaping) };
                    plan.kind = GetKind(field.FieldType);
                    if (plan.kind == Kind.Array || plan.kind == Kind.List)
                    {
                        plan.elementType = plan.kind == Kind.Array ? field.FieldType.GetElementType() : field.FieldType.GetGenericArguments()[0];
                        plan.elementKind = GetKind(plan.elementType);
                        if (plan.elementKind == Kind.Unsupported || plan.elementKind == Kind.Array || plan.elementKind == Kind.List)
                            continue;
                    }
                    else if (plan.kind == Kind.Unsupported)
                    {
                        continue;
                    }
                    fields.Add(plan);
                    byName[field.Name] = plan;
                }
            }

            return new Contract
            {
                fields = fields.ToArray(),
                byName = byName,
                ctor = type.IsValueType ? null : type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null)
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
            if (type == typeof(double))
                return Kind.Double;
            if (type.IsEnum)
                return Kind.Enum;
            if (type == typeof(int) || type == typeof(long) || type == typeof(short) || type == typeof(sbyte)
                || type == typeof(uint) || type == typeof(ulong) || type == typeof(ushort) || type == typeof(byte))
                return Kind.Integer;
            if (type.IsArray)
                return type.GetArrayRank() == 1 ? Kind.Array : Kind.Unsupported;
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                return Kind.List;
            // A nested object must be a [Serializable] class or struct of the scripts (or a math struct of the stand-in).
            if (!type.IsDefined(typeof(System.SerializableAttribute), false) || type.IsAbstract || type.IsPrimitive || type.IsPointer)
                return Kind.Unsupported;
            if (type.Namespace != null && (type.Namespace == "System" || type.Namespace.StartsWith("System.")))
                return Kind.Unsupported;
            if (typeof(System.Delegate).IsAssignableFrom(type))
                return Kind.Unsupported;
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
