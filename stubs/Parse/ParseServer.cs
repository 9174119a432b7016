// Stand-in for the Parse server, run in-process. Its tables live in a plain JSON file,
// { "ClassName": [ { "objectId", "createdAt", "updatedAt", field: value... } ] }, at
// $PARSE_SERVER_DATA or else parse-server.json in Application.persistentDataPath. The file is
// read at every call and written after every change, so rows can be seeded by editing it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Parse
{
    internal sealed class ParseServer
    {
        const string Letters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        const string IdCharacters = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

        static readonly object gate = new object();
        static volatile string knownFolder;

        readonly JObject root;
        bool changed;

        ParseServer(JObject root)
        {
            this.root = root;
        }

        // Read on the calling thread; the folder seen last serves if the engine refuses the
        // property off the main thread.
        internal static string DataPath()
        {
            string path = Environment.GetEnvironmentVariable("PARSE_SERVER_DATA");
            if (!string.IsNullOrEmpty(path))
            {
                return path;
            }
            try
            {
                string folder = UnityEngine.Application.persistentDataPath;
                if (!string.IsNullOrEmpty(folder))
                {
                    knownFolder = folder;
                }
            }
            catch (Exception)
            {
            }
            return knownFolder == null ? null : Path.Combine(knownFolder, "parse-server.json");
        }

        // One request: on a background task, under the lock, faulting only with ParseException.
        internal static int inFlight;

        internal static Task<T> Run<T>(string path, Exception early, Func<ParseServer, T> work)
        {
            System.Threading.Interlocked.Increment(ref inFlight);
            return Task.Run(() =>
            {
                try
                {
                    if (ParseClient.ServerUnreachable)
                    {
                        throw new ParseException(ParseException.ErrorCode.ConnectionFailed, "The Parse server cannot be reached.");
                    }
                    if (early != null)
                    {
                        throw early;
                    }
                    if (path == null)
                    {
                        throw new ParseException(ParseException.ErrorCode.InternalServerError, "The Parse server has no data file: set PARSE_SERVER_DATA.");
                    }
                    lock (gate)
                    {
                        ParseServer server = new ParseServer(Load(path));
                        T result = work(server);
                        if (server.changed)
                        {
                            Store(path, server.root);
                        }
                        return result;
                    }
                }
                catch (ParseException)
                {
                    throw;
                }
                catch (Exception e)
                {
                    throw new ParseException(ParseException.ErrorCode.OtherCause, e.Message, e);
                }
                finally
                {
                    System.Threading.Interlocked.Decrement(ref inFlight);
                }
            });
        }

        static JObject Load(string path)
        {
            if (!File.Exists(path))
            {
                return new JObject();
            }
            JToken token;
            try
            {
                using (JsonTextReader reader = new JsonTextReader(new StringReader(File.ReadAllText(path))))
                {
                    reader.DateParseHandling = DateParseHandling.None;
                    reader.FloatParseHandling = FloatParseHandling.Double;
                    token = reader.Read() ? JToken.ReadFrom(reader) : new JObject();
                }
            }
            catch (JsonException e)
            {
                throw new ParseException(ParseException.ErrorCode.InternalServerError, "The Parse server data file " + path + " is not valid JSON: " + e.Message, e);
            }
            JObject root = token as JObject;
            if (root == null || root.Properties().Any(table => !(table.Value is JArray) || table.Value.Any(row => !(row is JObject))))
            {
                throw new ParseException(ParseException.ErrorCode.InternalServerError, "The Parse server data file " + path + " must hold { \"ClassName\": [ {row}, ... ] }.");
            }
            return root;
        }

        static void Store(string path, JObject root)
        {
            string folder = Path.GetDirectoryName(Path.GetFullPath(path));
            Directory.CreateDirectory(folder);
            string temporary = path + ".tmp";
            File.WriteAllText(temporary, root.ToString(Formatting.Indented));
            File.Move(temporary, path, true);
        }

        JArray Table(string className)
        {
            JArray table = root[className] as JArray;
            if (table == null)
            {
                table = new JArray();
                root[className] = table;
            }
            // Rows seeded by hand may lack an objectId: give them one.
            foreach (JObject row in table)
            {
                if (row["objectId"] == null || row["objectId"].Type != JTokenType.String)
                {
                    row["objectId"] = NewId(table);
                    changed = true;
                }
            }
            return table;
        }

        internal List<JObject> Find(string className, JObject constraints, string orderKey, List<string> includes, int limit)
        {
            IEnumerable<JObject> rows = Table(className).Cast<JObject>()
                .Where(row => constraints.Properties().All(constraint => Matches(row[constraint.Name], constraint.Value)));
            if (orderKey != null)
            {
                rows = rows.OrderBy(row => row[orderKey], Comparer<JToken>.Create(Compare));
            }

            List<JObject> results = new List<JObject>();
            foreach (JObject row in rows.Take(limit))
            {
                JObject result = (JObject)row.DeepClone();
                // Only top-level keys are followed here; the Parse server also includes through
                // dotted paths such as "post.author".
                foreach (string key in includes)
                {
                    JObject pointer = result[key] as JObject;
                    if (pointer != null && (string)pointer["__type"] == "Pointer")
                    {
                        JObject target = FindById((string)pointer["className"], (string)pointer["objectId"]);
                        if (target != null)
                        {
                            JObject full = (JObject)target.DeepClone();
                            full["__type"] = "Object";
                            full["className"] = pointer["className"];
                            result[key] = full;
                        }
                    }
                }
                results.Add(result);
            }
            return results;
        }

        internal JObject Create(string className, JObject fields)
        {
            JArray table = Table(className);
            string now = ParseWire.EncodeTime(DateTime.UtcNow);
            JObject row = new JObject { { "objectId", NewId(table) }, { "createdAt", now }, { "updatedAt", now } };
            foreach (JProperty field in fields.Properties())
            {
                row[field.Name] = field.Value.DeepClone();
            }
            table.Add(row);
            changed = true;
            return (JObject)row.DeepClone();
        }

        internal JObject Update(string className, string objectId, JObject fields)
        {
            JObject row = FindById(className, objectId);
            if (row == null)
            {
                throw new ParseException(ParseException.ErrorCode.ObjectNotFound, "No " + className + " object has the id " + objectId + ".");
            }
            foreach (JProperty field in fields.Properties())
            {
                row[field.Name] = field.Value.DeepClone();
            }
            row["updatedAt"] = ParseWire.EncodeTime(DateTime.UtcNow);
            changed = true;
            return (JObject)row.DeepClone();
        }

        JObject FindById(string className, string objectId)
        {
            return Table(className).Cast<JObject>().FirstOrDefault(row => (string)row["objectId"] == objectId);
        }

        // The cloud code functions of the game's server.
        internal JToken CallFunction(string name, JObject parameters)
        {
            switch (name)
            {
                case "GenerateStickerCode":
                    return GenerateStickerCode((string)parameters["PlayerId"], (string)parameters["StickerId"]);
                case "GetStickersForCode":
                    return GetStickersForCode((string)parameters["StickerCode"]);
                default:
                    throw new ParseException(ParseException.ErrorCode.ScriptFailed, "Invalid function: \"" + name + "\"");
            }
        }

        // The code of the player's unredeemed Gallery row for the sticker, or a new row's code.
        JToken GenerateStickerCode(string playerId, string stickerId)
        {
            if (string.IsNullOrEmpty(playerId) || string.IsNullOrEmpty(stickerId))
            {
                throw new ParseException(ParseException.ErrorCode.ScriptFailed, "GenerateStickerCode needs PlayerId and StickerId.");
            }
            JArray gallery = Table("Gallery");
            foreach (JObject row in gallery)
            {
                string code = (string)row["StickerCode"];
                if ((string)row["PlayerId"] == playerId && (string)row["StickerId"] == stickerId && !string.IsNullOrEmpty(code))
                {
                    return code;
                }
            }

            string newCode;
            do
            {
                newCode = RandomText(Letters, 8);
            }
            while (gallery.Any(row => (string)row["StickerCode"] == newCode));
            Create("Gallery", new JObject { { "PlayerId", playerId }, { "StickerId", stickerId }, { "StickerCode", newCode } });
            return newCode;
        }

        // Redeems a code: the sticker of its row, which is deleted; "" when no row has the code.
        JToken GetStickersForCode(string code)
        {
            JArray gallery = Table("Gallery");
            foreach (JObject row in gallery)
            {
                if (!string.IsNullOrEmpty(code) && (string)row["StickerCode"] == code)
                {
                    string stickerId = (string)row["StickerId"] ?? string.Empty;
                    row.Remove();
                    changed = true;
                    return stickerId;
                }
            }
            return string.Empty;
        }

        // Equality as the server's database sees it: 1 equals 1.0, a missing field equals null.
        static bool Matches(JToken actual, JToken expected)
        {
            if (actual == null || actual.Type == JTokenType.Null)
            {
                return expected.Type == JTokenType.Null;
            }
            if (IsNumber(actual) && IsNumber(expected))
            {
                return (double)actual == (double)expected;
            }
            // An array field never equals a single value here; the Parse server's equality also
            // matches an array that holds the value.
            return JToken.DeepEquals(actual, expected);
        }

        // Missing and null first, then booleans, numbers, strings, dates and the rest.
        static int Compare(JToken a, JToken b)
        {
            int rank = Rank(a).CompareTo(Rank(b));
            if (rank != 0)
            {
                return rank;
            }
            switch (Rank(a))
            {
                case 1:
                    return ((bool)a).CompareTo((bool)b);
                case 2:
                    return ((double)a).CompareTo((double)b);
                case 3:
                    return string.CompareOrdinal((string)a, (string)b);
                case 4:
                    return string.CompareOrdinal((string)a["iso"], (string)b["iso"]);
                default:
                    return 0;
            }
        }

        static int Rank(JToken token)
        {
            if (token == null || token.Type == JTokenType.Null)
            {
                return 0;
            }
            if (token.Type == JTokenType.Boolean)
            {
                return 1;
            }
            if (IsNumber(token))
            {
                return 2;
            }
            if (token.Type == JTokenType.String)
            {
                return 3;
            }
            return token.Type == JTokenType.Object && (string)token["__type"] == "Date" ? 4 : 5;
        }

        static bool IsNumber(JToken token)
        {
            return token.Type == JTokenType.Integer || token.Type == JTokenType.Float;
        }

        static string NewId(JArray table)
        {
            string id;
            do
            {
                id = RandomText(IdCharacters, 10);
            }
            while (table.Any(row => (string)row["objectId"] == id));
            return id;
        }

        static string RandomText(string characters, int length)
        {
            char[] text = new char[length];
            for (int i = 0; i < length; i++)
            {
                text[i] = characters[RandomNumberGenerator.GetInt32(characters.Length)];
            }
            return new string(text);
        }
    }
}
