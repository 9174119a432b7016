// Stand-in for the Parse SDK: the JSON wire format between the client and the Parse server
// stand-in (Parse's REST encoding of dates and pointers) and the SDK's value conversions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json.Linq;

namespace Parse
{
    internal static class ParseWire
    {
        const string TimeFormat = "yyyy-MM-dd'T'HH:mm:ss.fff'Z'";

        internal static bool IsReservedKey(string key)
        {
            return key == "objectId" || key == "createdAt" || key == "updatedAt" || key == "__type" || key == "className";
        }

        internal static string EncodeTime(DateTime time)
        {
            return time.ToUniversalTime().ToString(TimeFormat, CultureInfo.InvariantCulture);
        }

        internal static DateTime? DecodeTime(JToken token)
        {
            if (token == null || token.Type != JTokenType.String)
            {
                return null;
            }
            return DateTime.Parse((string)token, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
        }

        // Encodes each value; a value that the wire can't carry is kept as the error that the
        // request's task faults with.
        internal static JObject EncodeAll(IEnumerable<KeyValuePair<string, object>> values, out Exception early)
        {
            JObject encoded = new JObject();
            early = null;
            try
            {
                foreach (KeyValuePair<string, object> pair in values)
                {
                    encoded[pair.Key] = Encode(pair.Value);
                }
            }
            catch (Exception e)
            {
                early = e;
            }
            return encoded;
        }

        internal static JToken Encode(object value)
        {
            if (value == null)
            {
                return JValue.CreateNull();
            }
            if (value is string || value is bool)
            {
                return new JValue(value);
            }
            if (value is DateTime)
            {
                return new JObject { { "__type", "Date" }, { "iso", EncodeTime((DateTime)value) } };
            }
            ParseObject parseObject = value as ParseObject;
            if (parseObject != null)
            {
                // An unsaved object in a field fails the whole save here; the SDK saves such
                // objects first and then points at them.
                if (parseObject.ObjectId == null)
                {
                    throw new ParseException(ParseException.ErrorCode.MissingObjectId, "A pointer to an unsaved " + parseObject.ClassName + " cannot be saved.");
                }
                return new JObject { { "__type", "Pointer" }, { "className", parseObject.ClassName }, { "objectId", parseObject.ObjectId } };
            }
            if (value is float)
            {
                // Through its shortest text, so that 0.1f is stored as 0.1.
                return new JValue(double.Parse(((float)value).ToString("R", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture));
            }
            if (value is double || value is decimal)
            {
                return new JValue(Convert.ToDouble(value, CultureInfo.InvariantCulture));
            }
            if (value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint || value is long)
            {
                return new JValue(Convert.ToInt64(value, CultureInfo.InvariantCulture));
            }
            IDictionary dictionary = value as IDictionary;
            if (dictionary != null)
            {
                JObject result = new JObject();
                foreach (DictionaryEntry entry in dictionary)
                {
                    result[Convert.ToString(entry.Key, CultureInfo.InvariantCulture)] = Encode(entry.Value);
                }
                return result;
            }
            IEnumerable list = value as IEnumerable;
            if (list != null)
            {
                JArray result = new JArray();
                foreach (object item in list)
                {
                    result.Add(Encode(item));
                }
                return result;
            }
            throw new ArgumentException("A Parse field cannot hold a " + value.GetType().Name + ".");
        }

        // Whole numbers become long, others double, arrays List<object>, objects Dictionary<string, object>.
        internal static object Decode(JToken token)
        {
            if (token == null)
            {
                return null;
            }
            switch (token.Type)
            {
                case JTokenType.Integer:
                    return (long)token;
                case JTokenType.Float:
                    return (double)token;
                case JTokenType.String:
                    return (string)token;
                case JTokenType.Boolean:
                    return (bool)token;
                case JTokenType.Array:
                    List<object> list = new List<object>();
                    foreach (JToken item in (JArray)token)
                    {
                        list.Add(Decode(item));
                    }
                    return list;
                case JTokenType.Object:
                    return DecodeObject((JObject)token);
                default:
                    return null;
            }
        }

        static object DecodeObject(JObject token)
        {
            string type = (string)token["__type"];
            if (type == "Date")
            {
                return DecodeTime(token["iso"]).Value;
            }
            if (type == "Pointer" || type == "Object")
            {
                string className = (string)token["className"];
                ParseObject result = ParseObject.CreateEmpty(className, null);
                result.SetFromServer(type == "Object" ? token : new JObject { { "objectId", token["objectId"] } });
                return result;
            }
            // Other __type values, such as Bytes, GeoPoint or File, come back as plain
            // dictionaries here; the SDK decodes each to its own type.
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            foreach (JProperty property in token.Properties())
            {
                dictionary[property.Name] = Decode(property.Value);
            }
            return dictionary;
        }

        // Converts a decoded value to the type a caller asks for (long to int, List<object> to IList<string>...).
        internal static object ConvertTo(object value, Type type)
        {
            if (value == null)
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            if (type.IsInstanceOfType(value))
            {
                return value;
            }
            Type underlying = Nullable.GetUnderlyingType(type);
            if (underlying != null)
            {
                return ConvertTo(value, underlying);
            }
            if (type.IsGenericType)
            {
                Type[] arguments = type.GetGenericArguments();
                IList list = value as IList;
                if (list != null && arguments.Length == 1)
                {
                    IList result = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(arguments[0]));
                    if (type.IsAssignableFrom(result.GetType()))
                    {
                        foreach (object item in list)
                        {
                            result.Add(ConvertTo(item, arguments[0]));
                        }
                        return result;
                    }
                }
                IDictionary dictionary = value as IDictionary;
                if (dictionary != null && arguments.Length == 2 && arguments[0] == typeof(string))
                {
                    IDictionary result = (IDictionary)Activator.CreateInstance(typeof(Dictionary<,>).MakeGenericType(arguments));
                    if (type.IsAssignableFrom(result.GetType()))
                    {
                        foreach (DictionaryEntry entry in dictionary)
                        {
                            result[entry.Key] = ConvertTo(entry.Value, arguments[1]);
                        }
                        return result;
                    }
                }
            }
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type) && !type.IsEnum)
            {
                return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            }
            throw new InvalidCastException("A " + value.GetType().Name + " value cannot be read as " + type.Name + ".");
        }
    }
}
