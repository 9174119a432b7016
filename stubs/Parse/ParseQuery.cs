// Stand-in for the Parse SDK: queries and cloud function calls, answered by the in-process
// Parse server stand-in.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Parse
{
    // Each Where/Order/Include call returns a new query; the old one is left as it was.
    public class ParseQuery<T> where T : ParseObject
    {
        readonly string className;
        Dictionary<string, object> where = new Dictionary<string, object>();
        List<string> includes = new List<string>();
        string orderKey;

        public ParseQuery() : this(ParseObject.ClassNameOf(typeof(T)))
        {
        }

        public ParseQuery(string className)
        {
            if (string.IsNullOrEmpty(className))
            {
                throw new ArgumentException("A query needs a class name.", "className");
            }
            this.className = className;
        }

        public ParseQuery<T> WhereEqualTo(string key, object value)
        {
            ParseQuery<T> query = Copy();
            query.where[key] = value;
            return query;
        }

        public ParseQuery<T> OrderBy(string key)
        {
            ParseQuery<T> query = Copy();
            query.orderKey = key;
            return query;
        }

        // Pointers in this field come back as whole objects rather than ObjectId only.
        public ParseQuery<T> Include(string key)
        {
            ParseQuery<T> query = Copy();
            if (!query.includes.Contains(key))
            {
                query.includes.Add(key);
            }
            return query;
        }

        public Task<IEnumerable<T>> FindAsync()
        {
            // No row limit applies here; the Parse server returns at most 100 rows to a query that
            // sets no limit.
            return Run(int.MaxValue, results => (IEnumerable<T>)results);
        }

        public Task<T> FirstOrDefaultAsync()
        {
            return Run(1, results => results.Count > 0 ? results[0] : null);
        }

        Task<TResult> Run<TResult>(int limit, Func<List<T>, TResult> answer)
        {
            string path = ParseServer.DataPath();
            Exception early;
            JObject constraints = ParseWire.EncodeAll(where, out early);

            return ParseServer.Run(path, early, server =>
            {
                List<T> results = new List<T>();
                foreach (JObject row in server.Find(className, constraints, orderKey, includes, limit))
                {
                    ParseObject result = ParseObject.CreateEmpty(className, typeof(T));
                    result.SetFromServer(row);
                    results.Add((T)result);
                }
                return answer(results);
            });
        }

        ParseQuery<T> Copy()
        {
            ParseQuery<T> query = (ParseQuery<T>)MemberwiseClone();
            query.where = new Dictionary<string, object>(where);
            query.includes = new List<string>(includes);
            return query;
        }
    }

    public static class ParseCloud
    {
        public static Task<T> CallFunctionAsync<T>(string name, IDictionary<string, object> parameters)
        {
            string path = ParseServer.DataPath();
            JObject encoded = new JObject();
            Exception early = null;
            try
            {
                if (parameters != null)
                {
                    foreach (KeyValuePair<string, object> pair in parameters)
                    {
                        encoded[pair.Key] = ParseWire.Encode(pair.Value);
                    }
                }
            }
            catch (Exception e)
            {
                early = e;
            }

            return ParseServer.Run(path, early, server =>
            {
                return (T)ParseWire.ConvertTo(ParseWire.Decode(server.CallFunction(name, encoded)), typeof(T));
            });
        }
    }
}
