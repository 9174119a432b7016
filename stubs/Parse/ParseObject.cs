// Stand-in for the Parse SDK: ParseObject and the attributes that map subclasses and their
// properties to Parse classes and fields. Saves go to the in-process Parse server stand-in.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Parse
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class ParseClassNameAttribute : Attribute
    {
        public ParseClassNameAttribute(string className)
        {
            ClassName = className;
        }

        public string ClassName { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ParseFieldNameAttribute : Attribute
    {
        public ParseFieldNameAttribute(string fieldName)
        {
            FieldName = fieldName;
        }

        public string FieldName { get; private set; }
    }

    public class ParseObject
    {
        static readonly Dictionary<string, Type> subclasses = new Dictionary<string, Type>();
        static readonly ConcurrentDictionary<Tuple<Type, string>, string> fieldNames = new ConcurrentDictionary<Tuple<Type, string>, string>();

        readonly object sync = new object();
        readonly Dictionary<string, object> data = new Dictionary<string, object>();
        readonly HashSet<string> dirty = new HashSet<string>();

        public ParseObject(string className)
        {
            if (string.IsNullOrEmpty(className))
            {
                throw new ArgumentException("A ParseObject needs a class name.", "className");
            }
            ClassName = className;
        }

        // Subclasses take their class name from [ParseClassName].
        protected ParseObject()
        {
            ClassName = ClassNameOf(GetType());
        }

        public string ClassName { get; private set; }
        /// <summary>
        /// Here only a save or a server row sets this. The SDK's ObjectId also has a public setter,
        /// which lets code point an object at an existing row.
        /// </summary>
        public string ObjectId { get; private set; }
        public DateTime? CreatedAt { get; private set; }
        public DateTime? UpdatedAt { get; private set; }

        public object this[string key]
        {
            get
            {
                lock (sync)
                {
                    object value;
                    if (!data.TryGetValue(key, out value))
                    {
                        throw new KeyNotFoundException("The key '" + key + "' is not in this " + ClassName + " object.");
                    }
                    return value;
                }
            }
            // This accepts any value. The SDK's setter throws ArgumentException for a value of a
            // type Parse cannot store, but here nothing checks the value until SaveAsync encodes
            // it.
            set
            {
                lock (sync)
                {
                    data[key] = value;
                    dirty.Add(key);
                }
            }
        }

        // A missing field reads as the default of T, as a property of a subclass should.
        protected T GetProperty<T>([CallerMemberName] string propertyName = null)
        {
            object value;
            lock (sync)
            {
                data.TryGetValue(FieldNameOf(propertyName), out value);
            }
            return (T)ParseWire.ConvertTo(value, typeof(T));
        }

        protected void SetProperty<T>(T value, [CallerMemberName] string propertyName = null)
        {
            this[FieldNameOf(propertyName)] = value;
        }

        // Sends the fields changed since the last save; a new object gets its ObjectId.
        public Task SaveAsync()
        {
            string path = ParseServer.DataPath();
            string objectId;
            Dictionary<string, object> sent = new Dictionary<string, object>();
            lock (sync)
            {
                objectId = ObjectId;
                foreach (string key in dirty)
                {
                    sent[key] = data[key];
                }
            }

            Exception early;
            JObject fields = ParseWire.EncodeAll(sent, out early);

            return ParseServer.Run(path, early, server =>
            {
                JObject row = objectId == null ? server.Create(ClassName, fields) : server.Update(ClassName, objectId, fields);
                ApplySaved(row, sent);
                return true;
            });
        }

        public static ParseQuery<ParseObject> GetQuery(string className)
        {
            return new ParseQuery<ParseObject>(className);
        }

        public static void RegisterSubclass<T>() where T : ParseObject, new()
        {
            lock (subclasses)
            {
                subclasses[ClassNameOf(typeof(T))] = typeof(T);
            }
        }

        internal static string ClassNameOf(Type type)
        {
            ParseClassNameAttribute attribute = type.GetCustomAttribute<ParseClassNameAttribute>();
            if (attribute == null || string.IsNullOrEmpty(attribute.ClassName))
            {
                throw new InvalidOperationException(type.Name + " has no [ParseClassName] attribute.");
            }
            return attribute.ClassName;
        }

        // An empty object of the class: the registered subclass, else the given type, else ParseObject.
        internal static ParseObject CreateEmpty(string className, Type preferred)
        {
            Type type;
            lock (subclasses)
            {
                subclasses.TryGetValue(className, out type);
            }
            if (type == null && preferred != null && preferred != typeof(ParseObject))
            {
                type = preferred;
            }
            return type == null ? new ParseObject(className) : (ParseObject)Activator.CreateInstance(type, true);
        }

        // Fills a fresh object from a server row; a pointer row carries the objectId only.
        internal void SetFromServer(JObject row)
        {
            lock (sync)
            {
                ObjectId = (string)row["objectId"];
                CreatedAt = ParseWire.DecodeTime(row["createdAt"]);
                UpdatedAt = ParseWire.DecodeTime(row["updatedAt"]);
                foreach (JProperty field in row.Properties())
                {
                    if (!ParseWire.IsReservedKey(field.Name))
                    {
                        data[field.Name] = ParseWire.Decode(field.Value);
                    }
                }
            }
        }

        // After a save the sent fields hold what the server stored, unless set again meanwhile.
        void ApplySaved(JObject row, Dictionary<string, object> sent)
        {
            lock (sync)
            {
                ObjectId = (string)row["objectId"];
                CreatedAt = ParseWire.DecodeTime(row["createdAt"]);
                UpdatedAt = ParseWire.DecodeTime(row["updatedAt"]);
                foreach (KeyValuePair<string, object> pair in sent)
                {
                    object current;
                    if (data.TryGetValue(pair.Key, out current) && ReferenceEquals(current, pair.Value))
                    {
                        if (!(current is ParseObject))
                        {
                            data[pair.Key] = ParseWire.Decode(row[pair.Key]);
                        }
                        dirty.Remove(pair.Key);
                    }
                }
            }
        }

        string FieldNameOf(string propertyName)
        {
            return fieldNames.GetOrAdd(Tuple.Create(GetType(), propertyName), key =>
            {
                PropertyInfo property = key.Item1.GetProperty(key.Item2, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                ParseFieldNameAttribute attribute = property == null ? null : property.GetCustomAttribute<ParseFieldNameAttribute>();
                return attribute == null ? key.Item2 : attribute.FieldName;
            });
        }
    }
}
