/*
 * Gathers static helpers: XML round-tripping of objects through DataContractSerializer, a
 * pipe-separated text form for integer lists, and typed key-value storage on a Save slot that
 * holds separate string, int, float and bool dictionaries. Set picks the dictionary by the value's
 * runtime type, and each getter reads only its own dictionary, falling back to the caller's
 * default.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.Serialization;
using System.Collections.Generic;
using Zalmera;

namespace Zalmera
{
    public class Utils
    {
        #region Save load
        /// Serializer

        public static string Serialize(object obj)
        {
            using (var memoryStream = new MemoryStream())
            using (var reader = new StreamReader(memoryStream))
            {
                var serializer = new DataContractSerializer(obj.GetType());
                serializer.WriteObject(memoryStream, obj);
                // Rewinding is needed because WriteObject leaves the position at the end, where
                // ReadToEnd would return an empty string.
                memoryStream.Position = 0;
                return reader.ReadToEnd();
            }
        }

        public static T Deserialize<T>(string xmlString)
        {
            // Empty or whitespace-only input yields default(T), which is null for reference types;
            // a null string throws on Trim.
            if (xmlString.Trim().Length == 0)
            {
                return default(T);
            }

            using (Stream stream = new MemoryStream())
            {
                // The text is written as UTF-8 bytes, the encoding DataContractSerializer writes
                // by default in Serialize.
                byte[] data = System.Text.Encoding.UTF8.GetBytes(xmlString);
                stream.Write(data, 0, data.Length);
                stream.Position = 0;

                var deserializer = new DataContractSerializer(typeof(T));

                return (T)deserializer.ReadObject(stream);
            }
        }
        #endregion

        #region Decoding - Encoding
        public static string ConvertIntListToString(List<int> list)
        {
            string stringList = string.Empty;

            for (int i = 0; i < list.Count; ++i)
            {
                // Every value is followed by a separator, so [3, 7] becomes "3|7|" and an empty
                // list becomes an empty string.
                stringList += list[i] + "|";
            }

            return stringList;
        }

        public static List<int> ConvertStringToIntList(string str)
        {
            List<int> list = new List<int>();
            string[] parts = str.Split('|');

            // Skips the last part, which is the empty piece after the trailing separator: "3|7|"
            // splits into "3", "7" and "" and yields [3, 7]. Text without the trailing separator,
            // such as "3|7", yields only [3]. Non-numeric parts throw FormatException.
            for (int i = 0; i < parts.Length - 1; ++i)
            {
                list.Add(int.Parse(parts[i]));
            }

            return list;
        }
        #endregion

        public static void Set(Save slot, string key, object val)
        {
            // Values of any other type, and null, match no branch and are dropped without error.
            if (val is string)
            {
                // Each branch adds the key or overwrites its value; the same key can hold separate
                // entries in each of the four dictionaries.
                if (!slot.stringDictionary.ContainsKey(key))
                {
                    slot.stringDictionary.Add(key, (string)val);
                }
                else
                {
                    slot.stringDictionary[key] = (string)val;
                }
            }
            else if (val is int)
            {
                if (!slot.intDictionary.ContainsKey(key))
                {
                    slot.intDictionary.Add(key, (int)val);
                }
                else
                {
                    slot.intDictionary[key] = (int)val;
                }
            }
            else if (val is float)
            {
                if (!slot.floatDictionary.ContainsKey(key))
                {
                    slot.floatDictionary.Add(key, (float)val);
                }
                else
                {
                    slot.floatDictionary[key] = (float)val;
                }
            }
            else if (val is bool)
            {
                if (!slot.boolDictionary.ContainsKey(key))
                {
                    slot.boolDictionary.Add(key, (bool)val);
                }
                else
                {
                    slot.boolDictionary[key] = (bool)val;
                }
            }

        }

        public static bool GetBool(Save slot, string key, bool defaultVal)
        {
            if (slot.boolDictionary.ContainsKey(key))
            {
                return slot.boolDictionary[key];
            }
            else
            {
                return defaultVal;
            }
        }

        public static int GetInt(Save slot, string key, int defaultVal)
        {
            if (slot.intDictionary.ContainsKey(key))
            {
                return slot.intDictionary[key];
            }
            else
            {
                return defaultVal;
            }
        }

        /// <summary>
        /// The type must match the Set call: after Set(slot, "x", 5), GetFloat(slot, "x", 1f)
        /// returns 1f because the value sits in the int dictionary.
        /// </summary>
        public static float GetFloat(Save slot, string key, float defaultVal)
        {
            if (slot.floatDictionary.ContainsKey(key))
            {
                return slot.floatDictionary[key];
            }
            else
            {
                return defaultVal;
            }
        }

        public static string GetString(Save slot, string key, string defaultVal)
        {

            if (slot.stringDictionary.ContainsKey(key))
            {
                return slot.stringDictionary[key];
            }
            else
            {
                return defaultVal;
            }

        }
    }
}
